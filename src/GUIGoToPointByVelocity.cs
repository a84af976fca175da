using UnityEngine;

/// <summary>
/// On each "Menu" page; Active marks the page now shown.
/// </summary>
public class GUIGoToPointByVelocity : MonoBehaviour {

	public bool Active;

}
