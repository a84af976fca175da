/*
 * Marks which of three page-indicator children is selected. It finds the first "Menu"-tagged
 * object whose GUIGoToPointByVelocity is Active, then by that menu's name gives the matching
 * "GUIPage" child the Select texture and the other two NoSelect. It runs at Start, and Refresh is
 * public.
 */
using UnityEngine;

public class RefreshPages : MonoBehaviour {
	
	public Texture Select;
	public Texture NoSelect;
	
	// Use this for initialization
	void Start () {

		Refresh ();
		
	}
	
	public void Refresh(){

		GameObject ActivePageObject = null;

		GameObject[] Menus;

		Menus = GameObject.FindGameObjectsWithTag("Menu");

		// The first active menu wins; at least one must be active, otherwise ActivePageObject
		// stays null and reading its name throws.
		foreach (GameObject menu in Menus) {
				if(menu.GetComponent<GUIGoToPointByVelocity>().Active){
					ActivePageObject = menu;
					break;
				}
		}

		switch(ActivePageObject.name){
		
		case"GUIMainMenu1":
			GameplayTools.FindChildByName(this.transform,"GUIPage1").GetComponent<GUITexture>().texture = Select;
			GameplayTools.FindChildByName(this.transform,"GUIPage2").GetComponent<GUITexture>().texture = NoSelect;
			GameplayTools.FindChildByName(this.transform,"GUIPage3").GetComponent<GUITexture>().texture = NoSelect;
			break;
			
			
		case"GUIMainMenu2":
			GameplayTools.FindChildByName(this.transform,"GUIPage2").GetComponent<GUITexture>().texture = Select;
			GameplayTools.FindChildByName(this.transform,"GUIPage1").GetComponent<GUITexture>().texture = NoSelect;
			GameplayTools.FindChildByName(this.transform,"GUIPage3").GetComponent<GUITexture>().texture = NoSelect;
			break;
			
			
		case"GUIMainMenu3":
			GameplayTools.FindChildByName(this.transform,"GUIPage3").GetComponent<GUITexture>().texture = Select;
			GameplayTools.FindChildByName(this.transform,"GUIPage1").GetComponent<GUITexture>().texture = NoSelect;
			GameplayTools.FindChildByName(this.transform,"GUIPage2").GetComponent<GUITexture>().texture = NoSelect;
			break;
			
		// An unrecognized name selects page 1 but leaves pages 2 and 3 unchanged.
		default:
			GameplayTools.FindChildByName(this.transform,"GUIPage1").GetComponent<GUITexture>().texture = Select;
			break;
		
		}

	}
	
}
