/*
 * Once Link becomes null, including when it is destroyed, fades out the alpha of every child
 * GUITexture and GUIText each frame. It destroys this object once both kinds have reached zero.
 */
using UnityEngine;

public class LinkedDestroy : MonoBehaviour {

	public GameObject Link;
	public float DiminutionFactor = 1f;

	private bool OkText;
	private bool OkTexture;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Link == null) {
		
				GUITexture[] Textures = this.GetComponentsInChildren<GUITexture> ();
					
					foreach (GUITexture texture in Textures) {
							if (texture.color.a > 0f) {
									// DiminutionFactor is in seconds: the default of 1 takes a
									// texture from alpha 1 to 0 in about one second, and texts
									// fade twice as fast.
									texture.color = new Color (texture.color.r, texture.color.g, texture.color.b, texture.color.a - Time.deltaTime / DiminutionFactor);
							}
							if (texture.color.a <= 0f) {
									// Both flags turn true as soon as any single element reaches
									// zero, and they stay true. With no child of a kind, its flag
									// is never set and the object is never destroyed.
									OkTexture = true;
							}
					}
		
				GUIText[] Texts = this.GetComponentsInChildren<GUIText> ();
		
					foreach (GUIText text in Texts) {
							if (text.material.color.a > 0f) {
									text.material.color = new Color (text.material.color.r, text.material.color.g, text.material.color.b, text.material.color.a - 2 * Time.deltaTime / DiminutionFactor);
							}
							if (text.material.color.a <= 0f) {
									OkText = true;
							}
					}

				if (OkTexture && OkText) {

						Destroy (this.gameObject);
				
				}

		}
	}
}
