using UnityEngine;

public class WordColor : MonoBehaviour {
    public Color m_color = Color.white;
	// Use this for initialization
	void Start () 
    {
      
        // Applied once at start; later m_color changes are not picked up.
        renderer.material.color = m_color;
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
