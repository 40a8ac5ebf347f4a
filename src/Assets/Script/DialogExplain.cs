/*
 * Shows Text in its child TextMesh, then destroys itself on the next mouse press.
 */
using UnityEngine;

public class DialogExplain : MonoBehaviour {
	public				string	Text;

	void Start () {
		GetComponentInChildren<TextMesh>().text = Text;//设置显示文本
	}

	void Update () {
		if (Input.GetMouseButtonDown(0))
			Destroy(gameObject);//再点一下屏幕，关闭说明
	}
}
