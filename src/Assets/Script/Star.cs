using UnityEngine;

public class Star : MonoBehaviour {
	public	GameObject[] Stars;
	public	Texture		StarState;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void	SetGrade(int mGrade){
		// mGrade must not exceed the length of Stars; 0 lights none.
		for (int i = 0; i < mGrade; i++) {
			Stars[i].renderer.material.mainTexture = StarState;
		}
	}
}
