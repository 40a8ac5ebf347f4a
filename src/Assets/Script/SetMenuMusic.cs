/*
 * Plays or stops the object named MenuMusic according to the GameMusic pref, where 0 or unset
 * means play. Other scripts set the static StateHaveChange so the next Update reapplies it.
 */
using UnityEngine;

public class SetMenuMusic : MonoBehaviour {
    public static bool StateHaveChange = false;
	void Start () 
    {
        SetMusic();
        StateHaveChange = false;

    }
	
	void Update () 
    {
        if (StateHaveChange == true)
        {
            SetMusic();
            StateHaveChange = false;
        }
	}
    void SetMusic()
    {
        if (PlayerPrefs.GetInt("GameMusic",0)== 0)
        {
            GameObject.Find("MenuMusic").GetComponent<AudioSource>().Play();
        }
        else
        {
            GameObject.Find("MenuMusic").GetComponent<AudioSource>().Stop();
        }
    }
}
