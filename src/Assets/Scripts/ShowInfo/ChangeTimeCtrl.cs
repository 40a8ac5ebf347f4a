/*
 * Shows a time change as a symbol plus one or two digits from one texture array: slots 0 to 9 hold
 * the digits and symbol+10 gives the symbol.
 */
using UnityEngine;

public class ChangeTimeCtrl : MonoBehaviour {
	public Texture[] TextureArray;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	public void SetTime(int symbol,int number)
	{
		if(number>=10)
		{
		transform.FindChild("Time2").renderer.material.mainTexture = TextureArray[number/10];
		transform.FindChild("Time3").renderer.material.mainTexture = TextureArray[number%10];
		}
		else{
			// A one-digit value puts the digit in Time2, slot 12 in Time3 and hides Time4. By
			// contrast, 25 gives Time2 slot 2 and Time3 slot 5.
			transform.FindChild("Time2").renderer.material.mainTexture = TextureArray[number%10];
			transform.FindChild("Time3").renderer.material.mainTexture = TextureArray[12];
			transform.FindChild("Time4").renderer.enabled = false;
		}
		
		transform.FindChild("Time1").renderer.material.mainTexture = TextureArray[symbol+10];
	}
	
	private void KillMe(){
		Destroy(gameObject);
	}
	
}
