/*
 * Acts as a progress bar: every frame it reads a percentage stored under Name and scales the x
 * axis to it.
 */
using UnityEngine;

public class PrecentCtrol : MonoBehaviour {
	public string Name;
	
	void Start () {
		
	}
	
	void Update () {
		SetPercent(PlayerPrefs.GetInt(Name,0) / 100.0f);
	}
	
	private float mPercent;
	public void SetPercent(float Percent) {
		// 设定一次百分比后,只有更改百分比的时候
		// 才会重新计算创意的缩放
		if(mPercent ==  Percent) {
			return ;
		}
		
		// The scale is capped at 1, so a stored 150 draws full width.
		mPercent = Percent > 1f ?  1f : Percent;
		transform.localScale = new Vector3(mPercent,1f,1f);
		return ;
	}
}
