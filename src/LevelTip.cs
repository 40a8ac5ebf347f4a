using UnityEngine;

public class LevelTip : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetLevel(int CurrentLevel)
	{
		// Language reads 0 when unset. CurrentLevel is the second index into StringTable.LevelTip.
		GetComponent<TextMesh>().text = StringTable.LevelTip[PlayerPrefs.GetInt("Language"),CurrentLevel];
		
	}
}
