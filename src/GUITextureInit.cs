/*
 * Sets this object's GUITexture to the GuiTexture of the SceneParam on the object named "Code", or
 * clears it when no "Code"-tagged object exists. It does this at Start and again in Refresh
 * whenever the loaded scene's name changes.
 */
using UnityEngine;

public class GUITextureInit : MonoBehaviour {

	public string LastSceneNameOnRefresh;

	// Use this for initialization
	void Start () {
		LastSceneNameOnRefresh = Application.loadedLevelName;
		if (GameObject.FindGameObjectWithTag ("Code") != null) {
			this.GetComponent<GUITexture> ().texture = GameObject.Find ("Code").GetComponent<SceneParam>().GuiTexture;
		} else {
			this.GetComponent<GUITexture> ().texture =null;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Comparing against the stored name runs Refresh once per scene change rather than every
		// frame.
		if (Application.loadedLevelName != LastSceneNameOnRefresh) {
			Refresh();
			LastSceneNameOnRefresh = Application.loadedLevelName;
		}
	}

	public void Refresh(){
		if (GameObject.FindGameObjectWithTag ("Code") != null) {
			this.GetComponent<GUITexture> ().texture = GameObject.Find ("Code").GetComponent<SceneParam>().GuiTexture;
		} else {
			this.GetComponent<GUITexture> ().texture =null;
		}
	}

}
