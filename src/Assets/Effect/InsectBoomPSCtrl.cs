using UnityEngine;

/// <summary>
/// Short insect burst effect. On Start it plays or stops its AudioSource, if it has one, according
/// to ButtonCtrl.SoundState, and it destroys itself once lifeTime (0.5 seconds by default) has run
/// out.
/// </summary>
public class InsectBoomPSCtrl : MonoBehaviour {
	
	public float lifeTime = 0.5f;
	
	// Use this for initialization
	void Start () {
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
	
	// Update is called once per frame
	void Update () {
		
		lifeTime -= Time.deltaTime;
		
		if(lifeTime <= 0)
		{
			KillMe();
		}
	}
	
	private void KillMe()
	{
		Destroy(gameObject);
	}
}
