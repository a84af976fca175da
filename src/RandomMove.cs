/*
 * Makes this rigidbody wander. Every TimeVelocityUpdate seconds it adds a random velocity step,
 * flipping any axis that would carry it further past its Min/Max bound. Every TimeVelocityReset
 * seconds it zeroes the velocity. Start swaps the particle prefab for a spawned instance parented
 * to this object.
 */
using UnityEngine;

public class RandomMove : MonoBehaviour {

	public GameObject particle;
	private float Timer;
	private float TimerUpdate;
	
	public float XMax;
	public float XMin;
	public float YMax;
	public float YMin;
	public float ZMax;
	public float ZMin;

	public float speed;
		
	/// <summary>
	/// With the defaults, the velocity is nudged every 0.3 seconds and zeroed every 5 seconds.
	/// </summary>
	public float TimeVelocityReset = 5f;
	public float TimeVelocityUpdate = 0.3f;

	// Use this for initialization
	void Start () {
	
		TimerUpdate = Time.time;
		Timer = Time.time;

		// After this line, particle refers to the spawned instance, not the prefab.
		particle = Instantiate (particle, this.transform.position, Quaternion.Euler (Vector3.zero)) as GameObject;

		particle.transform.parent = this.transform;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	
		if (Time.time - Timer > TimeVelocityReset) {

			Timer = Time.time;

			// Reset total velocity to zero.
			this.rigidbody.velocity = Vector3.zero;
		}

		if (Time.time - TimerUpdate > TimeVelocityUpdate) {
		
			TimerUpdate = Time.time;

			// Each component lies in [-1, 1]. For example, X = 0.5 with TimeVelocityUpdate 0.3 and
			// speed 2 adds 0.3 to the x velocity.
			float X = Random.Range(-1f,1f);
			float Y = Random.Range(-1f,1f);
			float Z = Random.Range(-1f,1f);
			
			// Cannot exceed a limit

			if ((this.transform.position.x > XMax && X > 0) ||
			    (this.transform.position.x < XMin && X < 0)) {
				// Outside the bound, the push is reversed to point back into range; inside the
				// bounds the value is kept.
				X = -X;
			}

			if ((this.transform.position.y > YMax && Y > 0) ||
				(this.transform.position.y < YMin && Y < 0)) {
				Y = -Y;
			}

			if ((this.transform.position.z > ZMax && Z > 0) ||
				(this.transform.position.z < ZMin && Z < 0)) {
				Z = -Z;
			}
			
			// Update velocity of the rigidbody
			this.rigidbody.velocity += new Vector3(X * TimeVelocityUpdate * speed, 
			                                       Y * TimeVelocityUpdate * speed, 
			                                       Z * TimeVelocityUpdate * speed);
		}
}
}
