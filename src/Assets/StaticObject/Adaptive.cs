/*
 * Scales this object to the screen against an 854 by 480 layout and sets the main camera's
 * orthographic size to screen height over 200.
 */
using UnityEngine;

public class Adaptive : MonoBehaviour {
	
	void Start () {
		transform.localScale = new Vector3(Screen.width/854.0f,Screen.height/480.0f,1);
		
		Camera.mainCamera.orthographicSize = Screen.height / 200.0f;
	}
	
	void Update () {
	
	}
}
