using UnityEngine;

/// <summary>
/// On the object tagged "GUI": tells whether the cursor lies on one of its GUI textures.
/// </summary>
public class UniqueSurvivor : MonoBehaviour {

	public bool CursorOnGui;

	// Update is called once per frame
	void Update () {
		CursorOnGui = false;
		foreach (GUITexture message in this.GetComponentsInChildren<GUITexture> ()) {
			if (message.HitTest (Input.mousePosition)) {
				CursorOnGui = true;
			}
		}
	}

}
