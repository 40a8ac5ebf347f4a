/*
 * Handles a rating prompt. Start tints two word objects, and each button handler queues the child
 * ObjectMove five units upward with AutoDestroy set. RateNow stores 2 under EvaluationShow and
 * opens the rating page through AndroidPlugin. RateNo stores 3, and RateNext leaves the pref
 * untouched.
 */
using UnityEngine;

public class Evaluation : MonoBehaviour {
    public Color color1;
    public Color color2;
    public GameObject word1;
    public GameObject word2;
	// Use this for initialization
	void Start () {
        word1.renderer.material.color = color1;
        word2.renderer.material.color = color2;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void RateNow()
    {
        ObjectMove move = this.GetComponentInChildren<ObjectMove>();
        Vector3 position = move.transform.position;
        move.AddTarger(position+Vector3.up*5);
        move.AutoDestroy = true;
        PlayerPrefs.SetInt("EvaluationShow", 2);

        AndroidPlugin.Rate("com.example.treasurebeauty2.languagepack.china");
    }
    public void RateNo()
    {
        ObjectMove move = this.GetComponentInChildren<ObjectMove>();
        Vector3 position = move.transform.position;
        move.AddTarger(position+Vector3.up*5);
        move.AutoDestroy = true;
        PlayerPrefs.SetInt("EvaluationShow", 3);
    }    

    public void RateNext()
    {
        ObjectMove move = this.GetComponentInChildren<ObjectMove>();
        Vector3 position = move.transform.position;
        move.AddTarger(position + Vector3.up * 5);
        move.AutoDestroy = true;
    }


}
