using UnityEngine;

public class LevelName : MonoBehaviour {
	int Language;
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Language reads 0 when unset. CurrentLevel is the second index into StringTable.LevelName.
	/// </summary>
	public void SetLevel(int CurrentLevel)
	{
		Language = PlayerPrefs.GetInt("Language");
		GetComponent<TextMesh>().text = StringTable.LevelName[Language,CurrentLevel];
		
	}
}
