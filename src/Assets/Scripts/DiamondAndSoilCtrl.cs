/*
 * Drives one board cell's child renderers (Diamond, Hide, Rare and three Soil layers) from a
 * single texture array laid out by level. Each level has six slots starting at 6*levelIndex-6: the
 * soil base, the green soil, then four textures used by SetTexture types 9 to 13. Shared slots sit
 * at 42+type, at 50 for the coin, at 50+levelIndex for Hide and at 57+type for Rare. SetAll resets
 * a cell, SetTexture picks what it holds, and haveClearGreen decides whether Soil1 follows the
 * soil base.
 */
using UnityEngine;

public class DiamondAndSoilCtrl : MonoBehaviour {
	public Texture[] TextureArray;
	public int levelIndex;
	
	/// <summary>
	/// Latches true on the first ClearGreen. Once it is set, showing the soil also re-textures
	/// Soil1 to the base, and SetAll skips ClearGreen.
	/// </summary>
	private bool haveClearGreen;
	private Vector3 clearedScale = new Vector3(73.3f,400,0.1f);
	private Quaternion clearedRotation = Quaternion.Euler(0,-180,270);
	private Vector3 greenScale = new Vector3(400,73.3f,0.1f);
	private Quaternion greenRotation = Quaternion.Euler(0,-180,0);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetAll(int type)
	{
		foreach(var item in this.GetComponentsInChildren<DiamondEffectCtrl>())
		{
			if(item)
			{
				item.KillMe();
			}
		}
		
		SetTexture(0);
		if(!haveClearGreen)
		{
			ClearGreen();
		}
		
		this.SetRare(0);
		this.SetHide(0);
	}
	
	public void SetRare(int type)
	{
		if(type == 0)
		{
			transform.FindChild("Rare").renderer.enabled = false;
		}
		else{
			transform.FindChild("Rare").renderer.material.SetTexture("_MainTex",TextureArray[57+type]);
			transform.FindChild("Rare").renderer.enabled = true;
		}
	}
	
	public void SetHide(int type)
	{
		if(type == 0)
		{
			transform.FindChild("Hide").renderer.enabled = false;
		}
		else{
			transform.FindChild("Hide").renderer.enabled = true;
			transform.FindChild("Hide").renderer.material.SetTexture("_MainTex", TextureArray[50+levelIndex]);
			transform.FindChild("Diamond").renderer.material.SetTexture("_MainTex", TextureArray[42+type]);
			SetSoilRenderer(true);
		}
	}
	
	public void SetCoin()
	{
		transform.FindChild("Diamond").renderer.material.SetTexture("_MainTex", TextureArray[50]);
		SetSoilRenderer(false);
	}
	
	public void SetColor(Color color)
	{
		transform.FindChild("Diamond").renderer.material.color = color;
		transform.FindChild("Hide").renderer.material.color = color;
	}
	
	public void SetGreen()
	{
		transform.FindChild("Soil1").renderer.material.SetTexture("_MainTex", TextureArray[6*levelIndex-5]);
		transform.FindChild("Soil1").transform.localScale = greenScale;
		transform.FindChild("Soil1").transform.rotation = greenRotation;
	}
	
	private void ClearGreen()
	{
		haveClearGreen = true;
		transform.FindChild("Soil1").renderer.material.SetTexture("_MainTex", TextureArray[6*levelIndex-6]);
		transform.FindChild("Soil1").transform.localScale = clearedScale;
		transform.FindChild("Soil1").transform.rotation = clearedRotation;
	}
	
	public void InitSoil1()
	{
		transform.FindChild("Soil1").renderer.material.SetTexture("_MainTex", TextureArray[6*levelIndex-6]);
	}
	
	public void SetSoilRenderer(bool enabled)
	{
		transform.FindChild("Soil1").renderer.enabled = enabled;
		transform.FindChild("Soil2").renderer.enabled = enabled;
		transform.FindChild("Soil3").renderer.enabled = enabled;
		
		if(enabled)
		{
		// Before ClearGreen runs, Soil1 keeps whatever texture it had, such as the green one from
		// SetGreen.
		if(haveClearGreen)
		{
		transform.FindChild("Soil1").renderer.material.SetTexture("_MainTex", TextureArray[6*levelIndex-6]);
		}
		transform.FindChild("Soil2").renderer.material.SetTexture("_MainTex", TextureArray[6*levelIndex-6]);
		transform.FindChild("Soil3").renderer.material.SetTexture("_MainTex", TextureArray[6*levelIndex-6]);
		}
	}
	
	public void SetTexture(long type)
	{
		// Types 0 to 8 show a shared texture with no soil; from 9 up the texture comes from the
		// level's block and the soil is shown.
		if(type < 9)
		{
			transform.FindChild("Diamond").renderer.material.SetTexture("_MainTex", TextureArray[42+type]);
			SetSoilRenderer(false);
		}
		else{
			SetSoilRenderer(true);
			// Types 9 to 12 map to base+2 through base+5. With levelIndex 2 (base 6), type 9 gives
			// slot 8, and type 13 reuses type 12's slot 11.
			if(type == 13) type = 12;
			transform.FindChild("Diamond").renderer.material.SetTexture("_MainTex", TextureArray[6*levelIndex-6+type+2-9]);
		}
	}
}
