using UnityEngine;

public class DigitTimeControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetTimePercent(float timePercent)
    {
        // The int cast truncates toward zero, so 99.9 shows "99%".
        renderer.GetComponent<TextMesh>().text  = (int)timePercent + "%";
    }
}
