/*
 * Drives a collection screen where each handler spawns a prefab: a localized explanation dialog, a
 * date dialog, a photo, or a loading object that returns to a saved scene. The Language pref picks
 * both the loading prefab and the text row. Loading therefore needs one entry per language, and
 * StringTable.CollectionExplain needs one row per language.
 */
using UnityEngine;

public class Collection_main : MonoBehaviour
{
    public GameObject[] Loading;
    public GameObject DialogExplain;
    public GameObject[] DefferenceDialog;
    public GameObject[] Relic;
    public GameObject GameDateDialog;
    public GameObject PhotoPrefab;
    private Vector3[] Position = new Vector3[]
{
new Vector3(-1.6f,-0.98f,-2),
new Vector3(2.73f,-0.11f,-2),
new Vector3(-2.94f,0.08f,-2),
new Vector3(1.6f,0.39f,-2),
new Vector3(1.75f,-2.05f,-2),
new Vector3(-2.5f,-1.4f,-2),
new Vector3(-1.23f,0.37f,-2)

};
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The return scene read from the BackTo pref is handed to the loading object through its
    /// Ganeral_Event SceneName. OnReward does exactly the same.
    /// </summary>
    public void Back()
    {
        string scene = PlayerPrefs.GetString("BackTo");
        GameObject go = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language")]);
        go.GetComponentInChildren<Ganeral_Event>().SceneName = scene;
    }
    public void OnReward()
    {
        string scene = PlayerPrefs.GetString("BackTo");
        GameObject go = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language")]);
        go.GetComponentInChildren<Ganeral_Event>().SceneName = scene;
    }

    /// <summary>
    /// Each of these handlers passes ShowDialog a CollectionExplain column, no font change, a local
    /// offset and a dialog prefab. The column and the DefferenceDialog index are chosen separately;
    /// for example, column 0 goes with dialog 4.
    /// </summary>
    void ResourceOfHope()
    {
        ShowDialog(0, 0, new Vector3(-1.118565f, -1.086522f, -2), DefferenceDialog[4]);
    }

    void RomanticOfRoad()
    {
        ShowDialog(1, 0, new Vector3(2.81f, .14f, -2), DefferenceDialog[0]);
    }

    void MysteryCrystal()
    {
        ShowDialog(2, 0, new Vector3(-2.648382f, 0.17f, -2), DefferenceDialog[2]);

    }

    void SighOfWarrior()
    {
        ShowDialog(6, 0, new Vector3(-1.424229f, 0.77f, -2), DefferenceDialog[3]);
    }

    void IntelligenceDiamond()
    {
        ShowDialog(5, 0, new Vector3(-2.54f, -1, -2), DefferenceDialog[5]);
    }


    void SufferingHeat()
    {
        ShowDialog(3, 0, new Vector3(3.423068f, -1.520587f, -2), DefferenceDialog[1]);

    }


    void Titanice()
    {
        ShowDialog(4, 0, new Vector3(1.873603f, -1.479633f, -2), DefferenceDialog[6]);
    }

    /// <summary>
    /// The Position parameter hides the field of the same name. A zero vector places the dialog at
    /// the mouse cursor, shifted 2 units along +z and then one unit along its own back axis. Any
    /// other value is treated as a point local to this object. Setting localScale after parenting
    /// makes the scale one relative to this object, and FontSize is subtracted from the text's
    /// character size.
    /// </summary>
    public void ShowDialog(int Number, float FontSize, Vector3 Position, GameObject Dialog)
    {
        if (Position == Vector3.zero)
        {
            Camera c = Camera.mainCamera;
            GameObject go = (GameObject)Instantiate(Dialog);
            go.transform.parent = this.transform;
            go.transform.position = c.ScreenToWorldPoint(Input.mousePosition) - Vector3.back * 2;
            go.transform.Translate(Vector3.back);
            go.transform.localScale = Vector3.one;
            int language = PlayerPrefs.GetInt("Language");
            go.GetComponent<DialogExplain>().Text = StringTable.CollectionExplain[language, Number];
            go.GetComponentInChildren<TextMesh>().characterSize -= FontSize;
        }
        else
        {
            Camera c = Camera.mainCamera;
            GameObject go = (GameObject)Instantiate(Dialog);
            go.transform.parent = this.transform;
            go.transform.position = transform.TransformPoint(Position);
            go.transform.Translate(Vector3.back);
            go.transform.localScale = Vector3.one;
            int language = PlayerPrefs.GetInt("Language");
            go.GetComponent<DialogExplain>().Text = StringTable.CollectionExplain[language, Number];
            go.GetComponentInChildren<TextMesh>().characterSize -= FontSize;
        } 
    }

    void GameDate()
    {
        Instantiate(GameDateDialog);
    }


    void Photo()
    {
        Instantiate(PhotoPrefab);
    }

}
