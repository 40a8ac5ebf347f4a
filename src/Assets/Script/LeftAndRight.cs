/*
 * Shows Iamge[0] at start, and a SetValue message switches the texture to Iamge[Value].
 */
using UnityEngine;

public class LeftAndRight : MonoBehaviour {
	public	Texture[] Iamge;
	
	void Start () {
		renderer.material.mainTexture = Iamge[0];
	}
	
	
	void Update () {
	
	}
	void SetValue(int Value){
		print ("SetValue");
		renderer.material.mainTexture = Iamge[Value];
	}
}
