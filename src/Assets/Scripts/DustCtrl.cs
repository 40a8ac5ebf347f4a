/*
 * Shows a dust tile with four edge pieces, textured from a four-slot block for each level; a zero
 * value hides all five renderers.
 */
using UnityEngine;

public class DustCtrl : MonoBehaviour {
	
	public Texture[] TextureArray;
	public int levelIndex;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void SetTexture(int num)
	{
		// A nonzero num only swaps textures and never re-enables the renderers, so a hidden tile
		// needs SetEnable(true).
		if(num == 0)
		{
			SetEnable(false);
		}
		else{
		// Slot 4*(levelIndex-1) is the edge texture and num is an offset from it, so level 2 with
		// num 3 gives dust slot 7 and edge slot 4.
		transform.FindChild("Dust").renderer.material.SetTexture("_MainTex", TextureArray[4*(levelIndex-1)+num]);
		transform.FindChild("Edge1").renderer.material.SetTexture("_MainTex", TextureArray[4*(levelIndex-1)]);
		transform.FindChild("Edge2").renderer.material.SetTexture("_MainTex", TextureArray[4*(levelIndex-1)]);
		transform.FindChild("Edge3").renderer.material.SetTexture("_MainTex", TextureArray[4*(levelIndex-1)]);
		transform.FindChild("Edge4").renderer.material.SetTexture("_MainTex", TextureArray[4*(levelIndex-1)]);
		}
	}
	
	public void SetEnable(bool enabled)
	{
		transform.FindChild("Dust").renderer.enabled = enabled;
		transform.FindChild("Edge1").renderer.enabled = enabled;
		transform.FindChild("Edge2").renderer.enabled = enabled;
		transform.FindChild("Edge3").renderer.enabled = enabled;
		transform.FindChild("Edge4").renderer.enabled = enabled;
	}
}
