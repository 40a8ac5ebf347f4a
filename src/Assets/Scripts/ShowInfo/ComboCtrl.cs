/*
 * Shows a combo count when spawned. It plays the sound, draws one or two digits, and for counts
 * above 1 plays a start animation, adding a total-combo text when showTextFlag is set.
 * PlayEndCombo picks the end animation by lastComboFlag.
 */
using UnityEngine;

public class ComboCtrl : MonoBehaviour {
	
	public Texture[] texture;
	public int num = 1;
	public bool lastComboFlag;
	public bool showTextFlag;
	public Texture[] textTexture;

	
	// Use this for initialization
	void Start () {
		
		if(ButtonCtrl.SoundState){
			transform.GetComponent<AudioSource>().Play();
		}else{
			transform.GetComponent<AudioSource>().Stop();
		}
		
		if(num>9){
			transform.FindChild("Num").renderer.material.mainTexture = texture[num/10];
			transform.FindChild("Num1").renderer.material.mainTexture = texture[num%10];
			transform.FindChild("Num1").renderer.enabled = true;
		}else{
			transform.FindChild("Num").renderer.material.mainTexture = texture[num];
			transform.FindChild("Num1").renderer.enabled = false;
		}
		if(num>1){
			if(showTextFlag){
			// Clamps num into 5..10 to index textTexture 0..5, overwriting num. A count of 12
			// shows digits 1 and 2 with text slot 5, and a count of 3 uses text slot 0.
			if(num < 5) num = 5;
			if(num > 10) num = 10;
			transform.FindChild("Text").renderer.material.mainTexture = textTexture[num-5];
			transform.FindChild("Text").renderer.enabled = showTextFlag;
			GetComponent<Animation>().Play ("TotalComboStartAnimation");
			}else{
			GetComponent<Animation>().Play ("ComboStartAnimation");	
			}	
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void PlayEndCombo(){
		if(lastComboFlag){
			GetComponent<Animation>().Play ("ComboEndAnimation1");
		}else{
			GetComponent<Animation>().Play ("ComboEndAnimation0");
		}
	}
	
	void KillMe(){
		Destroy(gameObject);
	}
	
}
