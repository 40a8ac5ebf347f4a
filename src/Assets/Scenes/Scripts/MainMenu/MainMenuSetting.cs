using UnityEngine;

public class MainMenuSetting : MonoBehaviour {

    public GameObject SettingBtn;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Private, so they can only be reached by name, through SendMessage or an animation event.
    /// </summary>
    void EnableSettingBtn()
    {
        SettingBtn.GetComponent<UIButton>().controlIsEnabled = true;
    }

    void DisableSettingBtn()
    {
        SettingBtn.GetComponent<UIButton>().controlIsEnabled = false;
    }
}
