using UnityEngine;

public class Help_Main : MonoBehaviour
{
    public GameObject[] Loading;
    public GameObject[] Element;
    private GameObject tmp;
    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("DebugAddTime", 0);
        tmp = (GameObject)Instantiate(Element[0]);
        tmp.transform.position = transform.position;
        tmp.transform.parent = transform;
        tmp.transform.localScale = Vector3.one;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Back()
    {
        GameObject tmp = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language")]);
        //渐变场景
        Ganeral_Event ae = tmp.GetComponentInChildren<Ganeral_Event>();
        ae.SceneName = "GUI_1";
    }

    public void Abount()
    {
        Destroy(tmp);
        tmp = (GameObject)Instantiate(Element[0]);
        tmp.transform.position = transform.position;
        tmp.transform.parent = transform;
        tmp.transform.localScale = Vector3.one;
    }

    public void SuperKill()
    {
        Destroy(tmp);
        tmp = (GameObject)Instantiate(Element[1]);

        tmp.transform.parent = transform;
        tmp.transform.localScale = Vector3.one;
        tmp.transform.position = transform.position;
    }

    public void Items()
    {
        Destroy(tmp);
        tmp = (GameObject)Instantiate(Element[2]);
        tmp.transform.position = transform.position;
        tmp.transform.parent = transform;
        tmp.transform.localScale = Vector3.one;
    }
}
