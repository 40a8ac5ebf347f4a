using UnityEngine;

public class DialogExplain : MonoBehaviour {
	public				string	Text;

	void Start () {
		GetComponentInChildren<TextMesh>().text = Text;//设置显示文本
	}
}
