using UnityEngine;

public class HelpExplainColor : MonoBehaviour
{

    public Color color;
    public GameObject[] word;
    // Use this for initialization
    void Start()
    {
        // Every entry in word needs a renderer; all of them get the same colour.
        for (int i = 0; i < word.Length; i++)
            word[i].renderer.material.color = color;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
