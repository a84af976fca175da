using UnityEngine;

/// <summary>
/// What a click on its object does: the object is removed, and the Hand forgets it first.
/// </summary>
public class ActionOnClick : MonoBehaviour {

	public void Action () {
		GameObject.FindGameObjectWithTag ("Hand").GetComponent<Hand> ().ResetPointing ();
		Destroy (this.gameObject);
	}

}
