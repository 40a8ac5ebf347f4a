using UnityEngine;

public class CloseAD : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Locks the main menu when this object starts; this script never unlocks it.
		MainMenu.clickable = false;//广告界面，菜单锁定
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
