/*
 * Runs one timed explosion effect. An optional delayTime countdown comes first, then lifeTime
 * counts down while the child PackedSprite animation and the sound play. When 0.2 seconds or less
 * remain, GoOnPlay restores the directional light and clears the Bejeweled playing flag chosen by
 * type. At zero the object destroys itself. setDirectionalLight can change the scene light
 * beforehand, and GoOnPlay then sets it back to 1.
 */
using UnityEngine;

public class ExplodeCtrl : MonoBehaviour {
	
	public float lifeTime = 1;
	private float DirectionalLightIntensity = 1;
	
	public float delayTime = 0;
	
	/// <summary>
	/// type selects which Bejeweled flag GoOnPlay clears; Start copies it into typeLocal.
	/// </summary>
	public int type = 0;
	private int typeLocal;
	private bool haveChangeDirectionalLight = false;
	private Light DirectionalLight;
	
	private bool needDelayPlaySound = false;
	
	private bool isPlaying;
	
	private bool haveGoOn = false;
	
	void Start () {
		
		typeLocal = type;
		
		// With no delay the sound plays at once; otherwise Update plays it on the first frame
		// after the delay while more than 0.2 seconds of life remain.
		if(delayTime <= 0)
		{
			needDelayPlaySound = false;
		}
		else
		{
			needDelayPlaySound = true;
		}
		
		if(!needDelayPlaySound)
		{
			PlaySound();
		}
	}
	
	void Update () {
		
		if(delayTime > 0)
		{
			delayTime -= Time.deltaTime;
		}
		else
		{
			lifeTime -= Time.deltaTime;
			
			// Example: lifeTime 1 gives about 0.8 seconds of animation before GoOnPlay starts
			// being called each frame; its haveGoOn guard lets it act only once.
			if(lifeTime <= 0.2f)
			{
				GoOnPlay();
				
				if(lifeTime <= 0)
				{
					KillMe();
				}
			}
			else
			{
				if(needDelayPlaySound)
				{
					PlaySound();
					needDelayPlaySound = false;
				}
					
				if(!isPlaying)
				{
					GetComponentInChildren<PackedSprite>().PlayAnim("Animation");
					isPlaying = true;
				}
			}
		}
	}
	
	private void PlaySound()
	{
		if(ButtonCtrl.SoundState)
		{
			if(transform.GetComponent<AudioSource>())
			{
				transform.GetComponent<AudioSource>().Play();
			}
		}
		else
		{
			if(transform.GetComponent<AudioSource>())
			{
				transform.GetComponent<AudioSource>().Stop();
			}
		}
	}
	
	public void setDirectionalLight(float intensity)
	{
		// The light is looked up by name on each call, and haveChangeDirectionalLight marks it to
		// be reset in GoOnPlay.
		DirectionalLight = GameObject.Find("Directional light").GetComponent<Light>();
		DirectionalLight.intensity = intensity;
		haveChangeDirectionalLight = true;
	}
	
	private void KillMe()
	{
		Destroy(gameObject);
	}
	
	private void GoOnPlay()
	{
		if(!haveGoOn)
		{
			haveGoOn = true;
			Bejeweled.firstTime = Time.time;
			if(haveChangeDirectionalLight)
			{
				DirectionalLight.intensity = DirectionalLightIntensity;
				haveChangeDirectionalLight = false;
			}
				
			// typeLocal values outside 1 to 8 clear no flag.
			switch(typeLocal)
			{
			case 1:
					Bejeweled.FirePlaying = false;
					break;
			case 2:
					Bejeweled.ThunderPlaying = false;
					break;
			case 3:
					Bejeweled.SuperEnergyPlaying = false;
					break;
			case 4:
					Bejeweled.SuperStarPlaying = false;
					break;
			case 5:
					Bejeweled.clearFlag = false;
					break;
			case 6:
					Bejeweled.MysteriousPlaying = false;
					break;
			case 7:
					// Types 7 and 8 reset the light by name even if setDirectionalLight was never
					// called.
					GameObject.Find("Directional light").GetComponent<Light>().intensity = DirectionalLightIntensity;
					break;
			case 8:
					Bejeweled.BigPlaying = false;
					GameObject.Find("Directional light").GetComponent<Light>().intensity = DirectionalLightIntensity;
					break;
				}
		}
	}
	
}
