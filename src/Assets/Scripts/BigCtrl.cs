/*
 * Pulses the object once StartBigCtrl is set: after delayTime it multiplies the scale by BigSize
 * and holds it for lifeTime seconds, then StopAnimation resets everything, clears
 * Bejeweled.BigPlaying and destroys the object if needForBeKill is set.
 */
using UnityEngine;

public class BigCtrl : MonoBehaviour {
	
	public float delayTime;
	public bool StartBigCtrl;
	public float lifeTime = 0.5f;
	public float BigSize = 1.3f;
	public bool needForBeKill;
	
	private bool haveStartAnimation;
	private float lifeTimeLocal;
	private float delayTimeLocal;
	// Use this for initialization
	void Start () {
		// The copies let StopAnimation restore the counted-down timers for a later replay.
		lifeTimeLocal = lifeTime;
		delayTimeLocal = delayTime;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(StartBigCtrl)
		{
			if(delayTime > 0)
			{
				delayTime-=Time.deltaTime;
			}
			else{
				if(!haveStartAnimation)
				{
					transform.localScale *= BigSize;
					haveStartAnimation = true;
				}
				lifeTime-=Time.deltaTime;
				if(lifeTime <= 0)
				{
					StopAnimation();
				}
					
			}
		}
	}
	
	private void StopAnimation()
	{
		// The pulse always ends at unit scale, whatever the scale was before it.
		transform.localScale = new Vector3(1,1,1);
		lifeTime = lifeTimeLocal;
		delayTime = delayTimeLocal;
		StartBigCtrl = false;
		haveStartAnimation = false;
		Bejeweled.BigPlaying = false;
		if(needForBeKill)
		{
			needForBeKill = false;
			KillMe();
		}
		
		
	}
	
	private void KillMe()
	{
		DestroyObject(gameObject);
	}
}
