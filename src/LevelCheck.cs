/*
 * Labels each child GUIText with the level number and shrinks it. It then disables the level's
 * ClicOnGUITexture and switches the labels to DisabledFont when the saved progress is too low or
 * the world is locked.
 */
using UnityEngine;

public class LevelCheck : MonoBehaviour {

	public int Level;
	public int World;

	public Font DisabledFont;

	// Use this for initialization
	void Start () {

		GUIText[] Texts = this.GetComponentsInChildren<GUIText> ();
		
		foreach (GUIText text in Texts) {

			text.text = Level.ToString ();
			text.gameObject.transform.localScale *= 0.9f;

		}

		// For example, level 5 of world 2 needs "World2" to be at least 4 and "WorldUnlocked2" to
		// be nonzero; world 1 skips the unlock check.
		if (PlayerPrefs.GetInt ("World" + World) < Level-1
		    || (World != 1 && PlayerPrefs.GetInt ("WorldUnlocked"+World) == 0)) {
						this.gameObject.GetComponent<ClicOnGUITexture> ().Disable = true;
			foreach (GUIText text in Texts) {
					text.font = DisabledFont;			
			}
						
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}	

}
