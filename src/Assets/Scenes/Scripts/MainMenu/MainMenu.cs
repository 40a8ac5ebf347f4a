/*
 * Drives the main menu: it routes buttons to scenes through fading loaders, toggles the sound and
 * music prefs, opens the settings, language and mode panels, and can show a rating dialog. While a
 * panel or transition is active it turns off every button in AllButton and turns them back on when
 * the panel closes. Static fields keep the settings panel state and the dialog flag across menu
 * reloads, and a language change replaces this menu with the prefab built for the other language.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public GameObject CollectionPrefab;
    public GameObject ShopPrefab;
    public GameObject HelpPrefab;
    public GameObject[] Loading;
    public GameObject Ganeral_load;
    bool Flag;
    int language;//0为English,1为中文
    Camera camera;

    public GameObject[] Evaluation;
    public GameObject[] EvaluationAddCoin;
    public GameObject[] AllButton;
    public GameObject[] MainMenuSetting;
    /// <summary>
    /// Static, so the settings panel's open state survives the menu being rebuilt or the scene
    /// reloaded.
    /// </summary>
    static bool isSettingShow = false;

    public GameObject LanguageSetting;
    public GameObject ModeSelect;
    public GameObject[] mainMenu;
    public int CurrentLanguage;
    public GameObject SoilExplode;
    /// <summary>
    /// Static, so the rating dialog check runs at most once while the app runs.
    /// </summary>
    static bool firstShow = true;
    /// <summary>
    /// Public static flag for other scripts; false while the rating dialog is up.
    /// </summary>
    public static bool clickable = true;
    int evaluationPeriod = 0;
    /// <summary>
    /// Counts EnableButton calls; the buttons come back only on even counts.
    /// </summary>
    int State = 0;
    // Use this for initialization
    void Start()
    {
        camera = Camera.mainCamera;
        language = PlayerPrefs.GetInt("Language");
        PlayerPrefs.SetString("BackTo", "GUI_1");
        clickable = true;
        // On first launch EvaluationShow moves from 0 to 1, which makes the dialog eligible.
        if (PlayerPrefs.GetInt("EvaluationShow", 0) == 0)
        {
            PlayerPrefs.SetInt("EvaluationShow", 1);
        }
        // Example: a stored period of 20 plus a game time of 12 gives 32, which reaches 30 and
        // shows the dialog.
        evaluationPeriod = PlayerPrefs.GetInt("EvaluationShowTimePeriod") + AndroidPlugin.GetGameTime();
        EvaluationDialog();

        // Puts the settings panel at its open position when it was open before the menu reloaded.
        if (isSettingShow)
        {
            Transform setting = gameObject.transform.FindChild("SettingDetail");
            setting.localPosition = new Vector3(3.779163f,-0.1696606f,-0.1f);
        }
    }

    void EvaluationDialog()
    {
        if (firstShow)
        {
            int evaluationShow = PlayerPrefs.GetInt("EvaluationShow");
            if (evaluationShow == 1)
            {
                if (evaluationPeriod >= 30)
                {
                    clickable = false;
                    // The dialog is a child that moves in with ObjectMove and sends EnableButton
                    // each time it reaches a target.
                    GameObject tmp = (GameObject)Instantiate(Evaluation[PlayerPrefs.GetInt("Language")]);
                    tmp.GetComponent<ObjectMove>().AddTarger(new Vector3(0f, 1.7f, -5f));
                    tmp.transform.parent = transform;
                    tmp.GetComponent<ObjectMove>().ScriptWithMethodToInvoke = gameObject;
                    tmp.GetComponent<ObjectMove>().methodInvoke = "EnableButton";
                    DisableButton();
                }
            }
            else if (evaluationShow == 2)
            {
                //第1次调用默认为开始第一轮，则设置标识为第二轮，经过时间周期
                PlayerPrefs.SetInt("EvaluationShow", 3);
            }
            firstShow = false;
        }
    }

    void EnableButton()
    {
        State++;
        // ObjectMove reports every target reached, so the dialog's arrival gives an odd count and
        // leaves the buttons off; the second report turns them back on.
        if (State % 2 == 0)
        {
            for (int i = 0; i < AllButton.Length; i++)
            {
                AllButton[i].GetComponent<UIButton>().controlIsEnabled = true;
            }
            clickable = true;
        }
    }

    void DisableButton()
    {
        for (int i = 0; i < AllButton.Length; i++)
        {
            AllButton[i].GetComponent<UIButton>().controlIsEnabled = false;
        }

    }


    /// <summary>
    /// Re-enables the buttons at once, without the State count, for panels that close with a single
    /// call.
    /// </summary>
    void EnableButton1()
    {
        for (int i = 0; i < AllButton.Length; i++)
        {
            AllButton[i].GetComponent<UIButton>().controlIsEnabled = true;
        }
        clickable = true;
    }

    /// <summary>
    /// Passes AndroidPlugin.Go2RunRunBear one package id when language is 0 and another otherwise.
    /// </summary>
    void LinkAd()
    {
        if (language == 0)
        {
            AndroidPlugin.Go2RunRunBear("com.jb.spikeBear");
        }
        else
        {
            AndroidPlugin.Go2RunRunBear("com.jb.spikeBear.china");
        }
    }


    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// ChallengeMode is cleared before the fade to level select; IsExit_Main and GameBouns read it
    /// to choose where to return.
    /// </summary>
    public void Play()
    {
        SetSound("Sound02");
        //进入级别选择
        PlayerPrefs.SetInt("ChallengeMode", 0);
        GameObject tmp = (GameObject)Instantiate(Ganeral_load);
        //渐变场景
        Ganeral_Event ge = tmp.GetComponentInChildren<Ganeral_Event>();
        ge.SceneName = "levelSelect";
        DisableButton();
    }

    public void Collection()
    {
        SetSound("Sound02");
        PlayerPrefs.SetString("BackTo", "GUI_1");
        GameObject tmp = (GameObject)Instantiate(Ganeral_load);
        //渐变场景
        Ganeral_Event ge = tmp.GetComponentInChildren<Ganeral_Event>();
        ge.SceneName = "Reward";
        DisableButton();

    }


    public void Challenge()
    {
        // Mode selection reuses the language panel's show clip; Cancal hides it and re-enables the
        // buttons.
        ModeSelect.animation.Play("MainMenuLanguageShow");
        DisableButton();
    }

    public void OnHelp()
    {
        SetSound("Sound02");
        GameObject tmp = (GameObject)Instantiate(Ganeral_load);
        //渐变场景
        Ganeral_Event ge = tmp.GetComponentInChildren<Ganeral_Event>();
        ge.SceneName = "Help";
        DisableButton();
    }

    public void OnShop()
    {
        SetSound("Sound02");
        PlayerPrefs.SetString("BackTo", "GUI_1");
        GameObject tmp = (GameObject)Instantiate(Ganeral_load);
        //渐变场景
        Ganeral_Event ge = tmp.GetComponentInChildren<Ganeral_Event>();
        ge.SceneName = "Shop";
        DisableButton();
    }

    public void OnSetting()
    {
        SetSound("Sound02");
        GameObject tmp = (GameObject)Instantiate(Ganeral_load);
        //渐变场景
        Ganeral_Event ge = tmp.GetComponentInChildren<Ganeral_Event>();
        ge.SceneName = "Setting";
        DisableButton();
    }

    /// <summary>
    /// GameSound 0 means sound is on: the named child of the Sound object plays, otherwise it is
    /// stopped.
    /// </summary>
    void SetSound(string str)
    {
        //声音
        if (PlayerPrefs.GetInt("GameSound") == 0)
            GameObject.Find("Sound").transform.FindChild(str).GetComponent<AudioSource>().Play();
        else
            GameObject.Find("Sound").transform.FindChild(str).GetComponent<AudioSource>().Stop();
    }

    public void ClickSetting()
    {
        PlaySound();
        // Only EnableButton and EnableButton1 in this class turn AllButton[5] back on, and the
        // index needs at least six entries.
        AllButton[5].GetComponent<UIButton>().controlIsEnabled = false;
        if (isSettingShow)
        {
            MainMenuSetting[0].animation.Play("MainMenuSettingRotateCW");
            MainMenuSetting[1].animation.Play("MainMenuSettingDown");
            isSettingShow = false;
        }
        else
        {
            MainMenuSetting[0].animation.Play("MainMenuSettingRotateCCW");
            MainMenuSetting[1].animation.Play("MainMenuSettingUp");
            isSettingShow = true;
        }
        SetSoilExplode();
    }

    void PlaySound()
    {
        if (PlayerPrefs.GetInt("GameSound") == 0)
        {
            if (transform.GetComponent<AudioSource>())
                transform.GetComponent<AudioSource>().Play();
        }
        else
        {
            if (transform.GetComponent<AudioSource>())
                transform.GetComponent<AudioSource>().Stop();
        }
    }

    public void SetSoilExplode()
    {
        // Four soil bursts go around the setting button, 0.5 to each side and 0.3 above or 0.6
        // below, offset 0.2 in z, each scaled to 0.08 with lifeTime 1.
        Vector3 position = transform.FindChild("Setting/SettingBtn").position;


        Vector3 lifeTimePrefab = new Vector3(0.08f, 0.08f, 0.08f);
        Vector3[] tmpExplodeTransform = new Vector3[4];
        tmpExplodeTransform[0] = new Vector3(position.x - 0.5f, position.y + 0.3f, position.z - 0.2f);
        tmpExplodeTransform[1] = new Vector3(position.x + 0.5f, position.y + 0.3f, position.z - 0.2f);
        tmpExplodeTransform[2] = new Vector3(position.x - 0.5f, position.y - 0.6f, position.z - 0.2f);
        tmpExplodeTransform[3] = new Vector3(position.x + 0.5f, position.y - 0.6f, position.z - 0.2f);
        GameObject[] tmpC = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            tmpC[i] = (GameObject)Instantiate(SoilExplode, tmpExplodeTransform[i], Quaternion.identity);
            tmpC[i].transform.localScale = lifeTimePrefab;
            tmpC[i].GetComponent<ExplodeCtrl>().lifeTime = 1;
        }

    }

    public void SetSound()
    {
        int getSound = PlayerPrefs.GetInt("GameSound", 0);
        // Flips the pref: any positive value becomes 0 and 0 becomes 1, where 0 means on.
        getSound = getSound > 0 ? 0 : 1;
        PlayerPrefs.SetInt("GameSound", getSound);
        Tool.State[0] = getSound;
        // The click plays after the flip, so it is heard when sound is turned on and stopped when
        // it is turned off.
        SetSound("Sound26");
        ButtonCtrl.LoadMusicAndSoundState();
    }

    public void SetMusic()
    {
        int getMusic = PlayerPrefs.GetInt("GameMusic", 0);
        getMusic = getMusic > 0 ? 0 : 1;
        PlayerPrefs.SetInt("GameMusic", getMusic);
        // Mirrors the new value in Tool.State[1] and raises SetMenuMusic.StateHaveChange.
        Tool.State[1] = getMusic;
        SetMenuMusic.StateHaveChange = true;
        SetSound("Sound26");
    }

    public void SetLanguage()
    {
        LanguageSetting.animation.Play("MainMenuLanguageShow");
        Transform tBg = transform.FindChild("TransparentBg");
        // A scale of 2000 stretches TransparentBg behind the panel; the language buttons shrink it
        // back to 0.
        tBg.localScale = new Vector3(2000f, 2000f, 2000f);
        DisableButton();
    }

    public void Language_China()
    {
        PlayerPrefs.SetInt("Language", 1);
        // Only a menu built for English (CurrentLanguage 0) is replaced; mainMenu[1] takes its
        // place, and the settings panel position is copied across.
        if (CurrentLanguage == 0)
        {
            GameObject menu = (GameObject)Instantiate(mainMenu[1]);
            menu.transform.position = transform.position;
            Vector3 settingPosition = gameObject.transform.FindChild("SettingDetail").position;
            // Destroy waits for the end of the frame, so the lines after it still run on the old
            // menu.
            Destroy(gameObject);
            Transform setting = menu.transform.FindChild("SettingDetail");
            setting.localPosition = settingPosition;
            // The new menu's Start sees this flag and puts SettingDetail at the open position.
            isSettingShow = true;
        }
        LanguageSetting.animation.Play("MainMenuLanguageHidden");
        Transform tBg = transform.FindChild("TransparentBg");
        tBg.localScale = new Vector3(0f, 0f, 0f);
        EnableButton1();
    }

    public void Language_English()
    {
        PlayerPrefs.SetInt("Language", 0);
        // Mirror of Language_China: a menu built for Chinese (CurrentLanguage 1) is swapped for
        // mainMenu[0].
        if (CurrentLanguage == 1)
        {
            GameObject menu = (GameObject)Instantiate(mainMenu[0]);
            menu.transform.position = transform.position;
            Vector3 settingPosition = gameObject.transform.FindChild("SettingDetail").position;
            Destroy(gameObject);
            Transform setting = menu.transform.FindChild("SettingDetail");
            setting.localPosition = settingPosition;
            isSettingShow = true;
        }
        LanguageSetting.animation.Play("MainMenuLanguageHidden");
        Transform tBg = transform.FindChild("TransparentBg");
        tBg.localScale = new Vector3(0f, 0f, 0f);
        EnableButton1();
    }

    void Cancal()
    {
        ModeSelect.animation.Play("MainMenuLanguageHidden");
        EnableButton1();
    }

    void MiningExploration()
    {
        // Challenge modes set ChallengeMode 1 and LevelMode 1 here or 2 in MonsterAtaack, then
        // fade straight into PlayScene through the language-indexed loader.
        PlayerPrefs.SetInt("ChallengeMode", 1);
        PlayerPrefs.SetInt("LevelMode", 1);
        GameObject tmp = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language")]);
        //渐变场景
        AnimationEvent ae = tmp.GetComponentInChildren<AnimationEvent>();
        ae.SceneName = "PlayScene";
        DisableButton();
    }
    void MonsterAtaack()
    {
        PlayerPrefs.SetInt("ChallengeMode", 1);
        PlayerPrefs.SetInt("LevelMode", 2);
        GameObject tmp = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language")]);
        //渐变场景
        AnimationEvent ae = tmp.GetComponentInChildren<AnimationEvent>();
        ae.SceneName = "PlayScene";
        DisableButton();
    }
}
