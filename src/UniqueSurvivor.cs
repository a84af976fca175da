using UnityEngine;

/// <summary>
/// On the object tagged "GUI": tells whether the cursor lies on one of its GUI textures.
/// </summary>
public class UniqueSurvivor : MonoBehaviour {

	public bool CursorOnGui;

	// Update is called once per frame
	void Update () {
		CursorOnGui = false;
		foreach (GUITexture texture in this.GetComponentsInChildren<GUITexture> ()) {
			if (texture.HitTest (Input.mousePosition)) {
				CursorOnGui = true;
			}
		}
	}

}
