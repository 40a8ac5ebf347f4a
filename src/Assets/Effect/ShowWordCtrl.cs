using UnityEngine;

/// <summary>
/// Shows one word texture from TextureArray for lifeTime seconds (2 by default), then destroys
/// itself. On Start its sound plays or stops according to ButtonCtrl.SoundState.
/// </summary>
public class ShowWordCtrl : MonoBehaviour {
	
	public Texture[] TextureArray;
	
	public float lifeTime = 2;
	public int textureIndex;
	
	void Start () {
		
		// Indexes below 2 use the BossWord quad and hide Word and the Caution center, left and
		// right parts; from 2 upward the Word quad is used and Caution is left untouched.
		if(textureIndex < 2)
		{
			transform.FindChild("BossWord").renderer.enabled = true;
			transform.FindChild("BossWord").renderer.material.mainTexture = TextureArray[textureIndex];
			transform.FindChild("Word").renderer.enabled = false;
			transform.FindChild("Caution").FindChild("Center").renderer.enabled = false;
			transform.FindChild("Caution").FindChild("Left").renderer.enabled = false;
			transform.FindChild("Caution").FindChild("Right").renderer.enabled = false;
		}
		else
		{
			transform.FindChild("BossWord").renderer.enabled = false;
			transform.FindChild("Word").renderer.enabled = true;
			transform.FindChild("Word").renderer.material.mainTexture = TextureArray[textureIndex];	
		}
		
		if(ButtonCtrl.SoundState)
		{
			transform.GetComponent<AudioSource>().Play();
		}
		else
		{
			transform.GetComponent<AudioSource>().Stop();
		}
	}
	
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
