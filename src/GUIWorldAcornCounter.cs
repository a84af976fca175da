/*
 * Sums the acorns saved in PlayerPrefs for every level of CurrentWorld and shows that sum against
 * the Manager's LevelPerfectData maximum as "saved/max" in this GUIText, once at Start.
 */
using UnityEngine;

public class GUIWorldAcornCounter : MonoBehaviour {

	public int LevelPerWorld;
	public int WorldNb;
	public int CurrentWorld;
	
	void Start () {
		int AcornNb = 0;
		for (int i = 1; i <= LevelPerWorld; ++i) {
			// Keys are plain concatenations, e.g. world 2, level 3 gives "World23Acorn"; a missing
			// key adds 0.
			AcornNb += PlayerPrefs.GetInt ("World" +
							CurrentWorld.ToString () + i.ToString () + "Acorn");
		}
				
		int MaxAcornNb = 0;
		for (int i = 1; i <= LevelPerWorld; ++i) {
			// World and level are 1-based, hence the -1s; category index 2 holds the acorn maxima.
			MaxAcornNb += GameObject.FindGameObjectWithTag ("Manager").
							GetComponent<LevelPerfectData> ().PerfectDataWorld [CurrentWorld - 1] [2] [i - 1];
		}
		this.GetComponent<GUIText> ().text = AcornNb.ToString () + "/" + MaxAcornNb.ToString ();
	}
	
	// Update is called once per frame
	void Update () {
	}

}
