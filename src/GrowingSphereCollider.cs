/*
 * Grows this SphereCollider from almost nothing back to its authored radius, which Start stores
 * before shrinking it.
 */
using UnityEngine;

public class GrowingSphereCollider : MonoBehaviour {
	
	public float radius;
	public float SpeedDiminutionFactor;

	// Use this for initialization
	void Start () {
		
		radius = this.GetComponent<SphereCollider> ().radius;
		
		this.GetComponent<SphereCollider> ().radius = 0.0001f;
		
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		if (this.GetComponent<SphereCollider> ().radius < radius) {
				// With a factor of 2, each second adds half the radius, so full size comes after
				// about 2 seconds; a factor of 0 jumps straight to full size instead of dividing
				// by zero.
				if (SpeedDiminutionFactor != 0) {
						this.GetComponent<SphereCollider> ().radius += (radius * Time.deltaTime) / SpeedDiminutionFactor;
				} else {
						this.GetComponent<SphereCollider> ().radius = radius;
				}
		}
	}
}
