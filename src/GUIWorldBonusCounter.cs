/*
 * Sums the bonuses saved in PlayerPrefs for each level of CurrentWorld and shows them as "saved /
 * max" in this GUIText, once at Start.
 */
using UnityEngine;

public class GUIWorldBonusCounter :MonoBehaviour {

	public int LevelPerWorld;
	public int WorldNb;
	public int CurrentWorld;

	void Start () {
		int BonusNb = 0;
		for (int i = 1; i <= LevelPerWorld; ++i) {
			BonusNb += PlayerPrefs.GetInt ("World"+
									CurrentWorld.ToString()+i.ToString()+"Bonus");
		}
		
		// Three bonuses per level, so 16 levels give 48.
		int MaxBonusNb = LevelPerWorld * 3;
		
		this.GetComponent<GUIText> ().text = BonusNb.ToString () + " / " + MaxBonusNb.ToString ();
	}

	// Update is called once per frame
	void Update () {
	}
}
