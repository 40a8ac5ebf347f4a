/*
 * Switches the textures of the Top, Left and Right child objects depending on the game mode.
 */
using UnityEngine;

public class TargetCtrl : MonoBehaviour {

	public Texture[] texture ;
	private DiamondCore Diamond_core ;
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Monster mode uses texture 0 for Top and texture 1 for both sides, and shifts them; the other
	/// mode uses textures 2 and 3.
	/// </summary>
	public void SetTargetPic(bool isMonsterMode){
		if(isMonsterMode)
		{
			transform.FindChild("Top").transform.renderer.material.mainTexture = texture[0];
			transform.FindChild("Left").transform.renderer.material.mainTexture = texture[1];
			transform.FindChild("Right").transform.renderer.material.mainTexture = texture[1];
			// Translate moves relative to the current position, so each monster-mode call shifts
			// the children again.
			transform.FindChild("Top").transform.Translate(0 , -0.2F, 0);
			transform.FindChild("Left").transform.Translate(-0.5F , 0, 0);
			transform.FindChild("Right").transform.Translate(0.5F , 0, 0);
		}else{
			transform.FindChild("Top").transform.renderer.material.mainTexture = texture[2];
			transform.FindChild("Left").transform.renderer.material.mainTexture = texture[3];
			transform.FindChild("Right").transform.renderer.material.mainTexture = texture[3];
		}
	}
}
