using UnityEngine;

/// <summary>
/// The scene's settings, on the object tagged and named "Code".
/// </summary>
public class SceneParam : MonoBehaviour {

	public Texture GuiTexture;

}
