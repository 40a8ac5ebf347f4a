/*
 * Hides the object by scaling it to zero when Language differs from the saved language.
 */
using UnityEngine;

public class TransformBack : MonoBehaviour {
	
	public	int	Language;	//判断语音模式,不为此语音类型是删除该物体
	
	
	void Start () {
		if (Language != PlayerPrefs.GetInt("Language")) {
			transform.localScale *=0;
		}
	}
	

	void Update () {
	
	}
}
