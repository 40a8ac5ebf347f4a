/*
 * Runs a yes/no exit dialog. Start colors and fills its two texts, Yes notifies an optional
 * listener and leaves through a fading loader, and No notifies the listener and slides the dialog
 * away. Callbacks are sent by name to ScriptWithMethodToInvoke, so that object needs methods with
 * those names.
 */
using UnityEngine;

public class IsExit_Main : MonoBehaviour
{

    public GameObject TitleObject;
    public GameObject RemiderObject;
    public GameObject Loading;

    public GameObject ScriptWithMethodToInvoke;
    public string methodInvoke_OK;
    public string methodInvoke_Cancel;
    public string Title, Remider;
    public Color color;


    // Use this for initialization
    void Start()
    {
        int lan = PlayerPrefs.GetInt("Language");
        TitleObject.renderer.material.color = color;
        RemiderObject.renderer.material.color = color;
        int isChanllengeMode = PlayerPrefs.GetInt("ChallengeMode");
        // In normal mode the inspector strings Title and Remider are shown; in challenge mode the
        // text comes from StringTable.IsExitTip for the stored language index.
        if (isChanllengeMode == 0)
        {
            TitleObject.GetComponent<TextMesh>().text = Title;
            RemiderObject.GetComponent<TextMesh>().text = Remider;
        }
        else
        {
            TitleObject.GetComponent<TextMesh>().text = StringTable.IsExitTip[lan, 0];
            RemiderObject.GetComponent<TextMesh>().text = StringTable.IsExitTip[lan, 1];
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Yes()
    {
        // When monsterGuide is 11, one AddTime is given back, and the count never drops below
        // zero.
        if (Bejeweled.Diamond_core.monsterGuide == 11)
        {
            int addTime = PlayerPrefs.GetInt("AddTime");
            if (addTime > 0)
            {
                PlayerPrefs.SetInt("AddTime", addTime - 1);
            }
        }
        if (ScriptWithMethodToInvoke && methodInvoke_OK != null)
        {
            ScriptWithMethodToInvoke.SendMessage(methodInvoke_OK);
        }

        // Destroy takes effect at the end of the frame, so the loader below is still created.
        Destroy(gameObject);
        //进入封面
        GameObject tmp = (GameObject)Instantiate(Loading);
        //渐变场景
        if (PlayerPrefs.GetInt("ChallengeMode") == 0)
        {
            // In normal mode the loader goes to levelSelect; the else branch sends challenge mode
            // to GUI_1.
            AnimationEvent ae = tmp.GetComponentInChildren<AnimationEvent>();
            ae.SceneName = "levelSelect";
        }
        else
        {
            AnimationEvent ae = tmp.GetComponentInChildren<AnimationEvent>();
            ae.SceneName = "GUI_1";
        }
    }

    public void No()
    {
        if (ScriptWithMethodToInvoke && methodInvoke_Cancel != null)
        {
            ScriptWithMethodToInvoke.SendMessage(methodInvoke_Cancel);
        }
        //move back
        GetComponent<ObjectMove>().AddTarger(new Vector3(11f, 18f, -2f));
        // ObjectMove destroys the dialog when it reaches the target queued above.
        GetComponent<ObjectMove>().AutoDestroy = true;
    }
}
