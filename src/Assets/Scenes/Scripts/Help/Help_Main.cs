/*
 * Shows one help page at a time under this object and leaves for the menu scene through a fading
 * loader. Start and each page button destroy the current page and instantiate Element[0], [1] or
 * [2] as a child at this object's position with unit local scale, so page is the only state these
 * methods share.
 */
using UnityEngine;

public class Help_Main : MonoBehaviour
{
    public GameObject[] Loading;
    public GameObject[] Element;
    private GameObject page;
    // Use this for initialization
    void Start()
    {
        // Clears the DebugAddTime pref each time the help scene opens.
        PlayerPrefs.SetInt("DebugAddTime", 0);
        page = (GameObject)Instantiate(Element[0]);
        page.transform.position = transform.position;
        page.transform.parent = transform;
        page.transform.localScale = Vector3.one;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Back()
    {
        // The loader prefab is picked by the Language pref, so Loading needs an entry for every
        // language index in use.
        GameObject tmp = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language")]);
        //渐变场景
        Ganeral_Event ae = tmp.GetComponentInChildren<Ganeral_Event>();
        ae.SceneName = "GUI_1";
    }

    public void Abount()
    {
        Destroy(page);
        page = (GameObject)Instantiate(Element[0]);
        page.transform.position = transform.position;
        page.transform.parent = transform;
        page.transform.localScale = Vector3.one;
    }

    public void SuperKill()
    {
        Destroy(page);
        page = (GameObject)Instantiate(Element[1]);

        page.transform.parent = transform;
        page.transform.localScale = Vector3.one;
        page.transform.position = transform.position;
    }

    public void Items()
    {
        Destroy(page);
        page = (GameObject)Instantiate(Element[2]);
        page.transform.position = transform.position;
        page.transform.parent = transform;
        page.transform.localScale = Vector3.one;
    }
}
