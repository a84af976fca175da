using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	public bool loading_on;
	public Texture2D Loading_Screen;
	public bool load;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// The load flag limits this to one loading screen per load.
		if (loading_on && !load) {
				Instantiate (Resources.Load ("GUILoading"), new Vector3 (0.4f, 0.5f, 10f), Quaternion.Euler (Vector3.zero));
				load = true;
		}

		// Both flags reset as soon as no level is loading, ready for the next load.
		if (!Application.isLoadingLevel) {
			loading_on = false;
			load = false;
		}
	
	}
}
