using UnityEngine;

/// <summary>
/// A level button; Disable is set when its level is locked.
/// </summary>
public class ClicOnGUITexture : MonoBehaviour {

	public bool Disable;

}
