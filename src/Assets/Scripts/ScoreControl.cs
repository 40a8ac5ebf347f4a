/*
 * Draws a number stored in PlayerPrefs under Name as digit textures on children Score_0 (ones)
 * upward. Update redraws only when the static GlobeScore differs from the last value seen, so
 * writers change GlobeScore to force a refresh.
 */
using UnityEngine;

public class ScoreControl : MonoBehaviour {
	public Texture[] Number;
	public string Name;
	
	private long Score = -1;
	private long S;
	
	public static long GlobeScore = 0L;
	
	void Start () {
		for(int i = 0;i < 10;i++) {
			Transform digit = transform.FindChild("Score_"+i);
			if(digit) {
				digit.renderer.material.SetTexture("_MainTex",Number[0]);
			}
		}
		
		if(Name == "GameScore") {
			// Each game score display resets the stored score to 0 when it starts.
			PlayerPrefs.SetInt("GameScore",0);
		}
	}
	
	void Update () {
		if(GlobeScore != Score) {
			SetScore(PlayerPrefs.GetInt(Name));
			Score = GlobeScore;
		}
	}
	
	// 使分数为怪物开启,怪物模式已开启状态隐藏
	public void HideDepthScore()
	{
		if (Name == "GameDepth" && Bejeweled.Diamond_core.isMonsterMode) {
			transform.FindChild ("Score_0").renderer.enabled = false;
			transform.FindChild ("Score_1").renderer.enabled = false;
			transform.FindChild ("Score_2").renderer.enabled = false;
		}
	}
	
	public void SetScore(long mScore) {
		// All digits are blanked to Number[0] first, so a shorter number leaves no old digits
		// behind.
		for(int i = 0;i < 10;i++) {
			Transform digit = transform.FindChild("Score_"+i);
			if(digit) {
				digit.renderer.material.SetTexture("_MainTex",Number[0]);
			}
		}
		
		Score = mScore;
		string tScore = mScore.ToString();
		int tIndex = tScore.Length - 1;
		int charIndex = 0;
		foreach(char t in tScore.ToCharArray()) {
			Transform digit = transform.FindChild("Score_"+(tIndex-charIndex));
			if(digit) {
				// t-48 turns an ASCII digit into a texture index. For 305, '3' goes to Score_2,
				// '0' to Score_1 and '5' to Score_0.
				digit.renderer.material.SetTexture("_MainTex",Number[t-48]);
			}
			charIndex ++;
		}
	}
}
