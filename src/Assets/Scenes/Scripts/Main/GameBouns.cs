/*
 * Handles the buttons of the end-of-stage panel. Each exit spawns a fading loader picked by the
 * Language pref, sets its target scene and destroys the panel, while Replay and the plain
 * next-stage path load PlayScene directly. It shows the ad banner through OnDialog and hides it on
 * leaving or when destroyed. Progress is read from prefs: Level, chip, the per-stage GameGrade
 * keys and MysticalLevel.
 */
using UnityEngine;

public class GameBouns : MonoBehaviour
{

    public GameObject[] Loading;
    // Use this for initialization
    void Start()
    {
        // Resets the scene's directional light to intensity 1.
        GameObject.Find("Directional light").GetComponent<Light>().intensity = 1f;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// True only when all eight stages of the current level have grade 3 or more and that level's
    /// MysticalLevel is at least 1; for level 2 it reads GameGrade21 to GameGrade28 and
    /// MysticalLevel2.
    /// </summary>
    bool isGrade()
    {
        int level = PlayerPrefs.GetInt("Level", 1);
        for (int i = 0; i < 8; i++)
        {
            int grade = PlayerPrefs.GetInt("GameGrade" + ((level * 10) + i + 1));
            if (grade < 3)
            {
                return false;
            }
        }
        int mystical = PlayerPrefs.GetInt("MysticalLevel" + level);
        if (mystical < 1)
        {
            return false;
        }

        return true;
    }

    public void BackTitle()
    {        
        GameObject tmp = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language")]);
        //渐变场景
        AnimationEvent ae = tmp.GetComponentInChildren<AnimationEvent>();
        ae.SceneName = "GUI_1";
        Destroy(gameObject);
    }

    public void Replay()
    {
        Application.LoadLevel("PlayScene");
    }

    void Continue()
    {
        // BackTo is set to PlayScene before going to the shop, where MainMenu sets it to GUI_1 for
        // its own shop button.
        PlayerPrefs.SetString("BackTo", "PlayScene");
        GameObject tmp = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language")]);
        //渐变场景
        AnimationEvent ae = tmp.GetComponentInChildren<AnimationEvent>();
        ae.SceneName = "Shop";
        Destroy(gameObject);
        AndroidPlugin.ShowHideAdBanner(false, false);
    }

    public void NextStage()
    {
        int level = PlayerPrefs.GetInt("Level", 1);
        int chip = PlayerPrefs.GetInt("chip", 1);
        int MaxLevel = PlayerPrefs.GetInt("MaxLevel", 11);
        // A fully graded level ends the run at level select instead of moving on.
        if (isGrade())
        {
            GameObject tmp = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language")]);
            //渐变场景
            AnimationEvent ae = tmp.GetComponentInChildren<AnimationEvent>();
            ae.SceneName = "levelSelect";
            Destroy(gameObject);
            AndroidPlugin.ShowHideAdBanner(false, false);//隐藏AdView
            return;
        }
        // From chip 7, 7+1 = 8 sends the player to level select; from chip 3 the pref becomes 4
        // and PlayScene reloads.
        if (chip + 1 >= 8)
        {
            GameObject tmp = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language")]);
            //渐变场景
            AnimationEvent ae = tmp.GetComponentInChildren<AnimationEvent>();
            ae.SceneName = "levelSelect";
            Destroy(gameObject);
            AndroidPlugin.ShowHideAdBanner(false, false);//隐藏AdView
            return;
        }
        PlayerPrefs.SetInt("chip", chip + 1);
        Application.LoadLevel("PlayScene");
        AndroidPlugin.ShowHideAdBanner(false, false);//隐藏AdView
    }

    public void BackMenu()
    {
        GameObject tmp = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language")]);
        //渐变场景
        AnimationEvent ae = tmp.GetComponentInChildren<AnimationEvent>();
        // Normal mode returns to level select, challenge mode to the main menu scene.
        if (PlayerPrefs.GetInt("ChallengeMode") == 0)
            ae.SceneName = "levelSelect";
        else
            ae.SceneName = "GUI_1";
        Destroy(gameObject);
        AndroidPlugin.ShowHideAdBanner(false, false);//隐藏AdView
    }

    public void OnDialog()
    {

        AndroidPlugin.ShowHideAdBanner(true, false);//显示AdView
    }

    public void OnDestroy()
    {
        AndroidPlugin.ShowHideAdBanner(false, false);//隐藏AdView
    }

    void Shop()
    {
        PlayerPrefs.SetString("BackTo", "PlayScene");
        GameObject tmp = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language")]);
        //渐变场景
        AnimationEvent ae = tmp.GetComponentInChildren<AnimationEvent>();
        ae.SceneName = "Shop";
        Destroy(gameObject);
        AndroidPlugin.ShowHideAdBanner(false, false);//隐藏AdView
    }

}
