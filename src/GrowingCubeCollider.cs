using UnityEngine;

public class GrowingCubeCollider : MonoBehaviour {

	public	Vector3 size;
	public float SpeedDiminutionFactor;

	// Use this for initialization
	void Start () {

		// The authored size is kept as the target before the collider collapses to a near-zero
		// box.
		size = this.GetComponent<BoxCollider> ().size;

		this.GetComponent<BoxCollider> ().size = new Vector3 (0.0001f, 0.0001f, 0.0001f);

	}
	
	// Update is called once per frame
	void FixedUpdate () {
	
		if (this.GetComponent<BoxCollider>().size.y < size.y) {

			// Grows by size divided by SpeedDiminutionFactor per second, so a factor of 2 reaches
			// full size in about two seconds; a factor of zero is not guarded.
			this.GetComponent<BoxCollider>().size += (size * Time.deltaTime) / SpeedDiminutionFactor;

		}
	}
}
