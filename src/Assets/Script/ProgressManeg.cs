using UnityEngine;

public class ProgressManeg : MonoBehaviour {
	public Texture[] Rabbit;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Resets Level_1 to Level_7, then marks Level_(Level+1); Level is 0-based, 0 to 6.
	/// </summary>
	public void SetLevel (int  Level){
		Transform mTransform;
		
		for (int i = 0; i < 7; i++) {
			mTransform = transform.FindChild("Level_"+(i+1));
			mTransform.renderer.material.mainTexture = Rabbit[0];
		}
		
		mTransform = transform.FindChild("Level_"+(Level+1));
		mTransform.renderer.material.mainTexture = Rabbit[1];
	}
}
