using UnityEngine;

public class NatureFire : MonoBehaviour {
	private Color mColor = new Color();
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//使自然光随机变化
		if (Random.Range(0,255) == 0) {//随机变化目标颜色值
			// Integer Range gives 0 to 254, so the target grey never reaches full white.
			int rgb =Random.Range(0,255);
			mColor.r = rgb/255f;
			mColor.g = rgb/255f;
			mColor.b = rgb/255f;
		}
		// Moves 0.1% towards the target each frame; once equal, it fades towards black.
		Color nextColor = Color.Lerp(GetComponent<Light>().color,mColor,0.001f);
		if (mColor != nextColor){	//变化到目标颜色
			GetComponent<Light>().color = nextColor;
		}else{//变化黑体色
			GetComponent<Light>().color = Color.Lerp(mColor,Color.black,0.001f);
		}
	}
}
