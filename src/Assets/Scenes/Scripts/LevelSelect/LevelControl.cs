/*
 * Shows the saved level and chip as two digit textures. In challenge mode it instead puts the
 * Score prefab under the same parent and destroys itself.
 */
using UnityEngine;

public class LevelControl : MonoBehaviour {
	
	public Texture[]Level_Image;
	public string Level,Chip;

    public GameObject Score;

	private int m_Level;
	
	// Use this for initialization
	void Start () 
	{
        if (PlayerPrefs.GetInt("ChallengeMode") > 0)
        {
            GameObject tmp = (GameObject)Instantiate(Score);
            tmp.transform.parent = transform.parent;
            Destroy(gameObject);
        }
        // Packs both prefs as level*10+chip, each defaulting to 1; level 2 and chip 3 give 23.
        SetLevel(PlayerPrefs.GetInt(Level, 1) * 10 + PlayerPrefs.GetInt(Chip, 1));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public  void SetLevel(int  mLevel)
	{
		if(m_Level==mLevel)return;
		// The digits are split back out: 23 shows Level_Image[2] and Level_Image[3].
		transform.FindChild("Level").renderer.material.SetTexture("_MainTex",Level_Image[mLevel/10%10]);
		transform.FindChild("Chip").renderer.material.SetTexture("_MainTex",Level_Image[mLevel%10]);
	}
}
