using UnityEngine;

public class MouseCtrl : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
		// Sound is started or stopped once, at spawn. Later changes to SoundState are not
		// followed.
		if(ButtonCtrl.SoundState){
			transform.GetComponent<AudioSource>().Play();
		}else{
			transform.GetComponent<AudioSource>().Stop();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void KillMe(){
		Destroy(gameObject);
	}
}
