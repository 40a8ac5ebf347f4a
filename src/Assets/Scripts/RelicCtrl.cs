/*
 * Shows a relic image for the current level, sized by per-level ratios in SetTexture and enlarged
 * to 1.3 times that by PlayAnimation. CtrlAnimation either stops the animation and sends the relic
 * flying to EndPosition, or plays or stops the sound. KillMe acts only when canBeKill is set; it
 * then sets Bejeweled.RelicAnimationFinish and destroys the object.
 */
using UnityEngine;

public class RelicCtrl : MonoBehaviour {
	public Texture[] TextureArray;
	public int levelIndex;
	public int framesPerSecond = 5;
	public bool canBeKill;
	public bool stopAnimation;
	public bool needToFly;
	public Vector3 EndPosition = new Vector3(-12.5f,-21.25f,-1);
	
	private float lifeTime = 1.5f;
	
	/// <summary>
	/// These stay zero until SetTexture runs, so calling PlayAnimation first gives the relic zero
	/// width and height.
	/// </summary>
	private float relicWide;
	private float relicHeight;
	
	
	private float LevelNum; 
	// Use this for initialization
	void Start () {
		// levelIndex is 1-based here, so level 1 uses slot 0.
		transform.FindChild("Relic").renderer.material.mainTexture = TextureArray[levelIndex-1];
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void PlayAnimation()
	{
		GetComponent<Animation>().Play();
		transform.FindChild("Relic").transform.localScale = new Vector3(relicWide*1.3f,relicHeight*1.3f,1);
		
	}
	
	private void CtrlAnimation()
	{
		if(stopAnimation)
		{
		GetComponent<Animation>().Stop();
		if(needToFly)
		{
		transform.GetComponent<Fly>().AddTarger(EndPosition);
		}
		}
		else if(ButtonCtrl.SoundState){
			transform.GetComponent<AudioSource>().Play();
		}else{
			transform.GetComponent<AudioSource>().Stop();
		}
	}
	
	public void SetTexture(int wide ,int height)
	{
		float wideRate = 1;
		float heightRate = 1;
		
		switch(levelIndex)
		{
		case 1:
			wideRate = 0.837f;
			heightRate = 1.26f;
			break;
		case 2:
			wideRate = 0.888f;
			heightRate = 0.98f;
			break;
		case 3:
			wideRate = 0.9f;
			heightRate = 0.9f;
			break;
		case 4:
			wideRate = 0.8f;
			heightRate = 0.9f;
			break;
		case 5:
			wideRate = 0.756f;
			heightRate = 1.332f;
			break;
		case 6:
			wideRate = 0.9f;
			heightRate = 0.9f;
			break;
		case 7:
			wideRate = 0.7f;
			heightRate = 0.7f;
			break;
		default:
			break;
		}
		
		// Levels outside 1 to 7 keep a ratio of 1. Level 1 at 100 by 100 gives 83.7 by 126, and
		// PlayAnimation then sets 108.81 by 163.8.
		relicWide = wide*wideRate;
		relicHeight = height*heightRate;
		
		transform.FindChild("Relic").transform.localScale = new Vector3(wide*wideRate,height*heightRate,1);
		
	}
	
	
	private void KillMe()
	{
		if(canBeKill)
		{
			Bejeweled.RelicAnimationFinish = true;
			Destroy(gameObject);
		}
	
	}
}
