/*
 * Shows the texture of a level counted from 1, so level 1 uses Image[0].
 */
using UnityEngine;

public class LineCtrl : MonoBehaviour {
	public Texture[] Image;	//每一大关的深度线图片

	public void SetLine(int level)
	{
		renderer.material.SetTexture("_MainTex", Image[level - 1]);
	}
}
