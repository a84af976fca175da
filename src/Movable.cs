/*
 * Holds drag settings (axes, instant or gradual mode, speed, acceleration and margins), but its
 * only method is an empty Start, so it does nothing by itself.
 */
using UnityEngine;

public class Movable : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;


	public enum MoveModeType{Instant, Gradual};
	public bool X;
	public bool Y;
	public MoveModeType MoveMode;
	public float MoveSpeed;
	public float MoveAcceleration;
	public float XMargin;
	public float YMargin;

	// Use this for initialization
	void Start () {

	}

}
