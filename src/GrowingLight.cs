/*
 * Fades this Light in from zero: Start stores its authored intensity and zeroes it, then each
 * frame adds Speed per second until that value is reached.
 */
using UnityEngine;

public class GrowingLight : MonoBehaviour {

	public float LightForce;
	public float Speed;

	// Use this for initialization
	void Start () {
		LightForce = this.GetComponent<Light> ().intensity;

		this.GetComponent<Light> ().intensity = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if (this.GetComponent<Light> ().intensity < LightForce) {
						this.GetComponent<Light> ().intensity += Time.deltaTime * Speed;
				} else if (this.GetComponent<Light> ().intensity > LightForce) {
			this.GetComponent<Light> ().intensity = LightForce;
				}
	}
}
