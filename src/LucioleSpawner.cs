/*
 * Spawns up to LucioleNb "Luciole" prefabs at this position, one every SpawnSpeed seconds. It
 * gives each one's RandomMove the particle prefab that matches FireFlyColor.
 */
using UnityEngine;

public class LucioleSpawner : MonoBehaviour {

	/// <summary>
	/// Selects which particle resource each spawned firefly gets.
	/// </summary>
	public enum FireFlyColorType{Green, Yellow, Blue};

	public int LucioleNb;
	public float SpawnSpeed;
	public FireFlyColorType FireFlyColor;

	private float Timer;
	private int CurrentNb;

	// Use this for initialization
	void Start () {
		Timer = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// For example, with SpawnSpeed 0.5 and LucioleNb 4, spawns happen about 0.5, 1, 1.5 and 2
		// seconds after Start, and then stop for good.
		if (Time.time - Timer > SpawnSpeed && CurrentNb < LucioleNb) {

			CurrentNb++;
			Timer = Time.time;

				// Only the branch that matches the enum value runs, so each tick spawns one
				// firefly.
				if (FireFlyColor == FireFlyColorType.Green) {
						GameObject Firefly = Instantiate (Resources.Load ("Luciole"), this.transform.position, Quaternion.Euler (Vector3.zero)) as GameObject;
						Firefly.GetComponent<RandomMove> ().particle = Resources.Load ("CFXM_LucioleVerte") as GameObject;
				}

				if (FireFlyColor == FireFlyColorType.Yellow) {
						GameObject Firefly = Instantiate (Resources.Load ("Luciole"), this.transform.position, Quaternion.Euler (Vector3.zero)) as GameObject;
						Firefly.GetComponent<RandomMove> ().particle = Resources.Load ("CFXM_LucioleJaune") as GameObject;
				}

				if (FireFlyColor == FireFlyColorType.Blue) {
						GameObject Firefly = Instantiate (Resources.Load ("Luciole"), this.transform.position, Quaternion.Euler (Vector3.zero)) as GameObject;
						Firefly.GetComponent<RandomMove> ().particle = Resources.Load ("CFXM_LucioleBleue") as GameObject;
				}
		}

		
	}
}
