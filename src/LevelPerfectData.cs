/*
 * Start loads the saved TotalStar. RefreshScore recounts it from every entry in Stars, passes it
 * to the hosting page's JavaScript stats call, and saves it back to PlayerPrefs. PerfectDataWorld
 * is a fixed per-level table read by other scripts.
 */
using UnityEngine;

public class LevelPerfectData : MonoBehaviour {

	public int TotalStar;
	/// <summary>
	/// Indexed [world][category][level]: 3 worlds with 3 categories of 16 levels each, all zero
	/// until filled elsewhere.
	/// </summary>
	public int [][][]Stars = new int[3][][]{new int[3][]{new int[16],new int[16],new int[16]}, 
											new int[3][]{new int[16],new int[16],new int[16]},
											new int[3][]{new int[16],new int[16],new int[16]}};
	 
	/// <summary>
	/// Same shape as Stars; GUIWorldAcornCounter reads category index 2 as the acorn maximum of
	/// each level.
	/// </summary>
	public int [][][]PerfectDataWorld = new int[3][][]{new int [3][]{new int[]{6,6,6,6,6,6,6,7,4,6,9,5,6,10,6,6}, 
																	   new int[]{8,8,8,8,8,8,8,9,5,8,12,6,8,14,8,8},
																	   new int[]{10,10,10,10,10,10,10,12,6,10,15,8,10,18,10,10}},
													   new int [3][]{new int[]{9,6,8,5,4,6,2,6,9,6,4,4,6,6,6,6},
																     new int[]{13,8,11,6,5,8,3,8,13,8,5,5,8,8,8,8},
																	 new int[]{16,10,13,8,6,10,4,10,16,10,6,6,10,10,10,10}},
													   new int [3][]{new int[]{9,1,4,6,7,9,6,9,1,4,9,6,4,9,4,4},
																	 new int[]{12,2,5,7,9,13,8,12,2,5,12,8,5,12,5,5},
																	 new int[]{15,3,6,9,12,16,10,15,3,6,15,10,6,15,6,6}}};
	
	// Use this for initialization
	void Start () {
		TotalStar = PlayerPrefs.GetInt ("TotalStar");
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void RefreshScore(){

		// Reset first so that repeated calls recount the total instead of accumulating it.
		TotalStar = 0;
		foreach (int[][] world in Stars) {
				foreach (int[] category in world) {
						foreach (int stars in category) {
								TotalStar += stars;
						}
				}
		}

		// Application.ExternalCall invokes the named JavaScript function in the hosting web page,
		// passing the stat name and the total.
		Application.ExternalCall ("kongregate.stats.submit", "TotalStar", TotalStar);

		PlayerPrefs.SetInt ("TotalStar", TotalStar);
		PlayerPrefs.Save ();

	}

}
