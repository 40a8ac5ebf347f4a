using UnityEngine;

public class ChallengeScoreCtrl : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Destroys only this object. Unlike RelicCtrl, it sets no Bejeweled flag.
	/// </summary>
	void KillMe(){
		Destroy(gameObject);
	}
}
