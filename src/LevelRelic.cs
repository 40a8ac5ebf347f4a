using UnityEngine;



public class LevelRelic : MonoBehaviour {
	
   public Texture[] RelicTreasure;

	// Use this for initialization
	void Start () {
        int Level = PlayerPrefs.GetInt("Level", 1);
        int chip    =   PlayerPrefs.GetInt("chip", 1);
        
        // Only chip 8 shows a relic. RelicTreasure is indexed by Level-1, so it needs one texture
        // per level; Level defaults to 1.
        if(chip==8)
        { 
        renderer.material.mainTexture = RelicTreasure[Level-1];
        renderer.enabled=true;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
}
