/*
 * Plays a sound on spawn. Once the object reaches the power end position, it grants time, shows
 * the amount with a ChangeTimeCtrl and explodes.
 */
using UnityEngine;

public class PowergemsCtrl2 : MonoBehaviour {
	public GameObject PowergemsExplodePrefab3;
	public GameObject ChangeTiemPrefab;
	
	public int TimeNum;
	
	/// <summary>
	/// Copied once when the component is created, so later changes to Bejeweled.powerEndPosition
	/// are not followed.
	/// </summary>
	private Vector3 EndPosion = Bejeweled.powerEndPosition;
	// Use this for initialization
	void Start () {
			SetSound("Sound06");
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.transform.position == EndPosion)
		{
			KillMe();	
		}
	}
	
	void ChangePic()
	{
		transform.FindChild("Power1").renderer.enabled = false;
		transform.FindChild("Power2").renderer.enabled = true;
	}
	
	
	void KillMe() {
		if(TimeNum != 0)
		{
		// A TimeNum below 30 grants 3 and anything else grants 1. A TimeNum of 0 skips both the
		// grant and the display.
		Bejeweled.Diamond_core.SetAddTime(TimeNum < 30 ? 3 : 1);
		GameObject ChangeTime = (GameObject)Instantiate(ChangeTiemPrefab);
		ChangeTime.GetComponent<ChangeTimeCtrl>().SetTime(0,TimeNum);
		}
		
		Instantiate(PowergemsExplodePrefab3,transform.position,Quaternion.identity);
		Destroy(gameObject);
	}
	
	void SetSound(string str)
	{
		if(ButtonCtrl.SoundState){
			GameObject.Find("Sound").transform.FindChild(str).GetComponent<AudioSource>().Play();
		}else{
			GameObject.Find("Sound").transform.FindChild(str).GetComponent<AudioSource>().Stop();
		}
	}
}
