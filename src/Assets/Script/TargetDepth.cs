/*
 * Draws a number with one digit texture on each child named Score_0, Score_1 and so on, where
 * Score_0 is the units place.
 */
using UnityEngine;

public class TargetDepth : MonoBehaviour {
	public	Texture[] Number;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetScore(long mScore){//显示目标深度
		
		// Up to ten children are reset to Number[0], so places above the number show zero.
		for (int j = 0; j < 10; j++) {
			Transform mTransform;
			mTransform = transform.FindChild("Score_"+j);
			if (mTransform) {
				mTransform.renderer.material.mainTexture = Number[0];
			}
		}
		
		string digits = mScore.ToString();
		int strLength = digits.Length - 1;
		int index = 0;
		foreach (char ch  in digits) {
			// Subtracting 48 turns a character from '0' to '9' into 0–9. For 305, 3 goes to
			// Score_2 and 5 to Score_0.
			int digit = ch - 48;
			Transform mTransform = transform.FindChild("Score_"+(strLength - index));
			if (mTransform) {
				mTransform.renderer.material.mainTexture = Number[digit];
			}
			index++;
		}
	}
}
