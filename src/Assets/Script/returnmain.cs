using UnityEngine;

public class returnmain : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    public void ReturnMainMenu()
    {
        // Loads the scene with build index 0.
        Application.LoadLevel(0);

    }
}
