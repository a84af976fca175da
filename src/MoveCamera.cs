/*
 * Drags this camera's rigidbody with the mouse. A press not on an object pointed by Hand arms the
 * drag, and moving past MinDrag starts it. Each drag frame then adds velocity opposite the mouse
 * motion on the enabled axes, capped per axis and damped beyond the Min/Max bounds. Releasing the
 * button lets the velocity decay to rest. Nothing runs while no "Hand"-tagged object exists.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour {

	public bool X;
	public bool Y;

	public Vector3 move;

	/// <summary>
	/// DragAcceleration scales the normalized per-frame direction; MaxSpeed caps each velocity
	/// component.
	/// </summary>
	private float DragAcceleration = 20f;
	private float MaxSpeed = 20f;

	public float MaxX;
	public float MinX;
	public float MaxY;
	public float MinY;

	/// <summary>
	/// firstdragok means the button went down off any pointed object; dragok means it has since
	/// moved far enough to count as a drag.
	/// </summary>
	public bool dragok;
	public bool firstdragok;

	/// <summary>
	/// Measured in viewport units, so 0.02 is 2% of the screen.
	/// </summary>
	public float MinDrag = 0.02f;

	private Vector3 dragOrigin;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if (GameObject.FindGameObjectWithTag ("Hand") == null) {
			return;
		}

		// On release, both flags and the pending move are cleared.
		if (Input.GetMouseButton (0) == false && firstdragok == true) {
				dragok = false;
				firstdragok = false;
				move = Vector3.zero;
		}

		// A press on a pointed object is left to Hand's click handling.
		if (Input.GetMouseButtonDown (0) && GameObject.FindGameObjectWithTag ("Hand").GetComponent<Hand> ().PointedObject == null) {
				
				dragOrigin = Input.mousePosition;
				firstdragok = true;
		}

		//Stop progressively when the mouse click is off
		if (!dragok) {
			if (rigidbody.velocity.magnitude > 0.1f) {
				// At 60 fps each frame divides the speed by about 1.17; once it falls to 0.1 or
				// below, it snaps to zero.
				rigidbody.velocity /= (1 + Time.deltaTime * 10f);
			} else if (!dragok) {
				rigidbody.velocity = Vector3.zero;
			}
		}

		// If mouse is clicked
		if (firstdragok && Input.GetMouseButton (0)) {
			
			// If mouse is dragged (True drag)
			Vector3 dragVector = Camera.main.ScreenToViewportPoint (Input.mousePosition - dragOrigin);
			// dragOrigin is not updated until the drag starts, so this measures the total motion
			// since the press.
			if (dragVector.magnitude > MinDrag) {
				dragok = true;
			}
		}
	

		if (dragok && Input.GetMouseButton (0)) {

			Vector3 direction = Camera.main.ScreenToViewportPoint (Input.mousePosition - dragOrigin);
			// After normalizing, only the direction counts; at 60 fps each frame adds about 0.33
			// along it, whatever the mouse speed.
			direction.Normalize ();
						
						// Move in function of the direction
			direction *= Time.deltaTime;

			move = new Vector3(-direction.x * DragAcceleration, -direction.y * DragAcceleration, 0);

			// Disabled axes get no movement.
			if (!Y) {
				move = new Vector3(move.x, 0, 0);
			}
			
			if (!X) {
				move = new Vector3(0, move.y, 0);
			}
			
			// If velocity have right direction (opposed to the request)
			// -> Stabilize movement
			
			if ((rigidbody.velocity.y > 0 && move.y < 0) || (rigidbody.velocity.y < 0 && move.y > 0)) {
					// A request opposite the current motion zeroes that axis first, so the camera
					// reverses at once instead of braking.
					rigidbody.velocity = new Vector3 (rigidbody.velocity.x, 0, 0);
			}
			
			if ((rigidbody.velocity.x > 0 && move.x < 0) || (rigidbody.velocity.x < 0 && move.x > 0)) {		
					rigidbody.velocity = new Vector3 (0, rigidbody.velocity.y, 0);
			}
			
			// Y Direction
			if (transform.position.y > MaxY && rigidbody.velocity.y > 0
					|| transform.position.y < MinY && rigidbody.velocity.y < 0) {
				
					// Beyond a bound and still moving outward, the velocity is decayed rather than
					// increased; moving back inward is unaffected.
					if (Mathf.Abs (rigidbody.velocity.y) > 0.1f) {
							rigidbody.velocity = new Vector3 (rigidbody.velocity.x, rigidbody.velocity.y / (1 + Time.deltaTime * 10f), 0);
					} else {
							rigidbody.velocity = new Vector3 (rigidbody.velocity.x, 0, 0);
					}
				
				} else {
				
						// The step is skipped entirely when it would push that axis past MaxSpeed.
						if (Mathf.Abs ((rigidbody.velocity + move).y) <= MaxSpeed)
								rigidbody.velocity += new Vector3 (0, move.y, 0);
				
				}

		
			
			// X Direction
			if (transform.position.x > MaxX && rigidbody.velocity.x > 0
					|| transform.position.x < MinX && rigidbody.velocity.x < 0) {
				
					if (Mathf.Abs (rigidbody.velocity.x) > 0.1f) {
							rigidbody.velocity = new Vector3 (rigidbody.velocity.x / (1 + Time.deltaTime * 10f), rigidbody.velocity.y, 0);
					} else {
							rigidbody.velocity = new Vector3 (0, rigidbody.velocity.y, 0);
					}
				
				} else {
				
						if (Mathf.Abs ((rigidbody.velocity + move).x) <= MaxSpeed)
								rigidbody.velocity += new Vector3 (move.x, 0, 0);
								
				}
			
			// Replace origin point for next update
			dragOrigin = Input.mousePosition;
		}
	}




}
