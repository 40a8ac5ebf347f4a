using UnityEngine;

/// <summary>
/// Runs on the game-over screen.
/// </summary>
public class GameVoer_main : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Loads GUI_1 at once, with no loading transition.
    /// </summary>
    public void OK()
    {
        //进入主界面
        Application.LoadLevel("GUI_1");
    }
}
