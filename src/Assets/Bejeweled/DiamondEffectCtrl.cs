/*
 * Drives one short-lived gem effect. On Start it plays or stops its attached sound according to
 * ButtonCtrl.SoundState, and insect effects also start their Animation. Update can count
 * delayKillMeTime down to trigger KillMe, which spawns InsectBoomPrefab for insects before
 * removing the object.
 */
using UnityEngine;

public class DiamondEffectCtrl : MonoBehaviour {
	
	public bool stopPlaySoundOnce = false;

	public bool needToDelayKillMe = false;
	public float delayKillMeTime = 0;
	
	public bool isInsect = false;

    public GameObject InsectBoomPrefab;
	
	void Start () {
		if(ButtonCtrl.SoundState)
		{
			if(transform.GetComponent<AudioSource>())
			{
				// A set stopPlaySoundOnce skips one playback and is then cleared, so only that
				// Start stays silent.
				if(stopPlaySoundOnce)
				{
					stopPlaySoundOnce = false;
				}
				else
				{
					transform.GetComponent<AudioSource>().Play();
				}
			}
		}
		else
		{
			if(transform.GetComponent<AudioSource>())
			{
				transform.GetComponent<AudioSource>().Stop();
			}
		}
    	
		if(isInsect)
		{
			GetComponent<Animation>().Play();
		}
	}
	
	private void PlayInsect()
	{
		PlayAnimation(true);
	}
	
	private void StopInsect()
	{
		PlayAnimation(false);
	}
	
	public void PlayInsectAniamtionLoop()
	{
		if(isInsect)
		{
			// Restarts the child sprite animation but halts the Animation component;
			// ResumeAnimation starts that component again.
			PlayAnimation(true);
			GetComponent<Animation>().Stop();
		}
	}
	
	public void ResumeAnimation()
	{
		if(isInsect)
		{
			GetComponent<Animation>().Play();
		}
	}
	
	public void PlayAnimation(bool enabled)
	{
		if(enabled)
		{
			GetComponentInChildren<PackedSprite>().PlayAnim("Animation");
		}
		else
		{
			GetComponentInChildren<PackedSprite>().PauseAnim();
		}
	}
	
	void Update () {
		if(needToDelayKillMe)
		{
			delayKillMeTime -= Time.deltaTime;
			// The countdown must drop below zero: 0.5 seconds at ten frames of 0.06 reaches -0.1
			// and KillMe runs on that frame.
			if(delayKillMeTime < 0)
			{
				KillMe();
			}
		}
	}

	public void KillMe () 
	{
		if(isInsect)
		{
			// The boom appears one unit above the insect and three units lower on z.
			Instantiate(InsectBoomPrefab, new Vector3(transform.position.x,transform.position.y + 1,transform.position.z - 3), Quaternion.identity);
		}
		needToDelayKillMe = false;
		delayKillMeTime = 0;
		// The renderer is hidden and DestroyImmediate removes the object at once rather than at
		// the end of the frame.
		GetComponentInChildren<Renderer>().enabled = false;
		DestroyImmediate(gameObject);
	}
}
