using UnityEngine;

public class fluctuate : MonoBehaviour {

	public	float Angle;//振幅
	
	private Vector3 Taget;//目标位置
	
	private int direction = -1;
	
	// Use this for initialization
	void Start () {
		Taget = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {//使此物体进行上下震荡运动
		// Angle moves 1 per frame and reverses past ±20, so the offset stays within about ±0.021
		// and depends on the frame rate.
		Vector3 offset = Vector3.up * ((Angle += direction) * 0.001f);
		if (Angle> 20 || Angle<-20) {
			direction*=-1;
		}
		transform.localPosition = Taget + offset;
	}
}
