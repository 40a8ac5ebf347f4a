using UnityEngine;

/// <summary>
/// Rare-item effect with two modes chosen by type. Type 1 simply expires after lifeTime. Any other
/// type waits until its position equals the end position, then hides its mesh, spawns a score popup
/// reading "+ Number" and a coin there, and destroys itself on the next frame.
/// </summary>
public class RareCtrl : MonoBehaviour {
	
	public GameObject CoinPrefab;
	public int type;
	
	private GameObject coinGameObject;
	private bool haveChanged = false;
	public GameObject ChallengeScorePrefab;
	public float lifeTime = 1;
	public int Number = 100;
	
	/// <summary>
	/// The field initializer copies the Vector3 once per instance, so later changes to
	/// Bejeweled.rareEndPosition do not move this target.
	/// </summary>
	private Vector3 EndPosion = Bejeweled.rareEndPosition;
	
	void Start () {
		if(ButtonCtrl.SoundState)
		{
			transform.GetComponent<AudioSource>().Play();
		}
		else
		{
			transform.GetComponent<AudioSource>().Stop();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(type == 1)
		{
			lifeTime -= Time.deltaTime;
			
			if(lifeTime <= 0)
			{
				KillMe();
			}
		}
		else
		{
			if(!haveChanged)
			{
				ChangeToCoin();
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
	
	private void ChangeToCoin()
	{
		// Vector3 == compares within a tiny tolerance, so the object must be moved essentially
		// onto the end point.
		if(gameObject.transform.position == EndPosion)
		{
			GameObject tmpChallengeScoreGameObject =(GameObject)Instantiate(ChallengeScorePrefab,EndPosion,Quaternion.identity);
			tmpChallengeScoreGameObject.transform.FindChild("Text").GetComponent<TextMesh>().text = "+ " + Number;
			
			gameObject.GetComponentInChildren<MeshRenderer>().renderer.enabled = false;
			coinGameObject =(GameObject)Instantiate(CoinPrefab,EndPosion,Quaternion.identity);
			haveChanged = true;
		}
	}
	
	private void KillMe()
	{
		Destroy(gameObject);
	}
}
