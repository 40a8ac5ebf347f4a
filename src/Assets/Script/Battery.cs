/*
 * Swaps the renderer's main texture by a fraction. A value of 0.5 or more uses Image[0], 0.25 up
 * to just below 0.5 uses Image[1], and below 0.25 uses Image[2], so Image needs three entries.
 */
using UnityEngine;

public class Battery : MonoBehaviour {
    public Texture[] Image;
    public Battery()
    {

    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetPercent(float Percent)
    {
        if (Percent >= 0.5)
        {
            renderer.material.SetTexture("_MainTex", Image[0]);
        }
        else if (Percent <= 0.5 && Percent >= 0.25)
        {
            renderer.material.SetTexture("_MainTex",Image[1]);
        }
        else if (Percent <= 0.25)
        {
            renderer.material.SetTexture("_MainTex", Image[2]);
        }
    }
}
