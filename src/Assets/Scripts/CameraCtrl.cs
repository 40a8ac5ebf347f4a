using UnityEngine;

public class CameraCtrl : MonoBehaviour {


	// Use this for initialization
	void Start () {
		float curScreenScale = (float)Screen.width / (float)Screen.height;
		// Narrower than 1.6 enlarges the view; 960x640 (1.5) gives about 18.64.
		if( curScreenScale <= 1.6F ) {
			Camera.mainCamera.orthographicSize = 16.6F * ( ( 960.0F / 570.0F ) / curScreenScale );

		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
