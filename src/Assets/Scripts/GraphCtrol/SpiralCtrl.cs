/*
 * Controls a two-sided spiral effect with a camera shake. PlaySpiral starts the attached
 * Animation. PlayAnimation starts the four sprite animations, shows the side sprites and turns on
 * the shake that Update applies, and StopAnimation undoes all of it and puts the camera back.
 * SetBoss swaps in the boss spiral sprites and hides the depth digits, and SetSound follows
 * ButtonCtrl.SoundState.
 */
using UnityEngine;

public class SpiralCtrl : MonoBehaviour {
	
	private Camera camera;
	

	/// <summary>
	/// Captured once in Start. StopAnimation snaps the camera back here, which cancels the shake's
	/// drift and any other camera move made after Start.
	/// </summary>
	private Vector3 cameraPosition;
	
	private int shakeFrame;
	
	private bool playAniamtion;
	
	// Use this for initialization
	void Start () {
		camera = Camera.mainCamera;
		
		cameraPosition = camera.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if(playAniamtion)
		{
			// Shakes on frames 0, 3, 6 and so on, one frame in three.
			if(shakeFrame++ % 3 == 0)
			{
				// Integer Random.Range excludes its max, so each jolt has x in -0.125..0.1125 and
				// y in -0.375..0.3625.
				float x = Random.Range(-10,10)/80.0f;
				
				float y = Random.Range(-30,30)/80.0f;
					
				// Translate is relative, so the offsets add up into a random walk until
				// StopAnimation restores the saved position.
				camera.transform.Translate(x,y,0);
			}
				
		}
	}
	public void PlaySpiral()
	{
		GetComponent<Animation>().Play();
	}
	
	private void PlayAnimation()
	{
		// Resetting the counter makes the first shaking frame move at once.
		shakeFrame = 0;
		playAniamtion = true;
		
		transform.FindChild("SpiralLeft").FindChild("SpiralAnimationSrc").GetComponent<PackedSprite>().DoAnim("Animation");
		transform.FindChild("SpiralRight").FindChild("SpiralAnimationSrc").GetComponent<PackedSprite>().DoAnim("Animation");
		transform.FindChild("SpiralLeft").FindChild("AnimationSrc").GetComponent<PackedSprite>().DoAnim("Animation");
		transform.FindChild("SpiralRight").FindChild("AnimationSrc").GetComponent<PackedSprite>().DoAnim("Animation");
		
		transform.FindChild("SpiralLeft").FindChild("AnimationSrc").GetComponent<PackedSprite>().renderer.enabled = true;
		transform.FindChild("SpiralRight").FindChild("AnimationSrc").GetComponent<PackedSprite>().renderer.enabled = true;
	}
	
	private void StopAnimation()
	{
		playAniamtion = false;
		
		camera.transform.position = cameraPosition;
		
		transform.FindChild("SpiralLeft").FindChild("SpiralAnimationSrc").GetComponent<PackedSprite>().StopAnim();
		transform.FindChild("SpiralRight").FindChild("SpiralAnimationSrc").GetComponent<PackedSprite>().StopAnim();
		transform.FindChild("SpiralLeft").FindChild("AnimationSrc").GetComponent<PackedSprite>().StopAnim();
		transform.FindChild("SpiralRight").FindChild("AnimationSrc").GetComponent<PackedSprite>().StopAnim();
		
		transform.FindChild("SpiralLeft").FindChild("AnimationSrc").GetComponent<PackedSprite>().renderer.enabled = false;
		transform.FindChild("SpiralRight").FindChild("AnimationSrc").GetComponent<PackedSprite>().renderer.enabled = false;
		
		// Stops the Animation that PlaySpiral started.
		GetComponent<Animation>().Stop();
	}
	
	public void SetBoss()
	{
		transform.FindChild("SpiralLeft").FindChild("SpiralAnimationSrc").GetComponent<PackedSprite>().renderer.enabled = false;
		transform.FindChild("SpiralRight").FindChild("SpiralAnimationSrc").GetComponent<PackedSprite>().renderer.enabled = false;
		
		transform.FindChild("DepthLeft").FindChild("Score_0").renderer.enabled = false;
		transform.FindChild("DepthLeft").FindChild("Score_1").renderer.enabled = false;
		transform.FindChild("DepthLeft").FindChild("Score_2").renderer.enabled = false;
		
		transform.FindChild("DepthRight").FindChild("Score_0").renderer.enabled = false;
		transform.FindChild("DepthRight").FindChild("Score_1").renderer.enabled = false;
		transform.FindChild("DepthRight").FindChild("Score_2").renderer.enabled = false;
		
		transform.FindChild("SpiralLeft").FindChild("SpiralAnimationSrcBoss").GetComponent<PackedSprite>().renderer.enabled = true;
		transform.FindChild("SpiralRight").FindChild("SpiralAnimationSrcBoss").GetComponent<PackedSprite>().renderer.enabled = true;
	}
	
		private void SetSound() {
		if(ButtonCtrl.SoundState){
			transform.GetComponent<AudioSource>().Play();
		}else{
			transform.GetComponent<AudioSource>().Stop();
		}
	}
}
