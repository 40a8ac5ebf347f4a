using UnityEngine;

public class WaveCtrl : MonoBehaviour {
	
	public float lifeTime = 1;
	
	// Use this for initialization
	void Start () {
		if(ButtonCtrl.SoundState)
		{
			// Expects an AudioSource; plays only when sound is on.
			transform.GetComponent<AudioSource>().Play();
		}
		else
		{
			transform.GetComponent<AudioSource>().Stop();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		lifeTime -= Time.deltaTime;
		
		if(lifeTime <= 0)
		{
			// Destroyed once lifeTime runs out, 1 s by default.
			KillMe();
		}
	}
	
	public void KillMe()
	{
		Destroy(gameObject);
	}
}
