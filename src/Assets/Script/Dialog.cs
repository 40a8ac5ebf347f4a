/*
 * Sets up a dialog: it plays its sound only when GameSound is 0, shows Text and removes one button
 * variant. OK and OnCancel both send the dialog to Target through ObjectMove with AutoDestroy set,
 * then pass a named message to ScriptWithMethodToInvoke.
 */
using UnityEngine;

public class Dialog : MonoBehaviour {
	public enum DialogMode { PERFORMANCE = 1 }	//只有一个按钮的对话框
	
	public				GameObject	ScriptWithMethodToInvoke;//所属的脚本
	public				string		Metoth_Cancel; //返回方法
	public				string		Metoth_Ok;		//开始方法
	public				GameObject[] BtnMode;	//按钮物体
	public				int		Mode;
	public				string	Text;
	
	public	Vector3	Target = new	Vector3	(0,5,-5);	//本物体的目标移动位置
	
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt("GameSound") == 0) {
			transform.GetComponent<AudioSource>().Play();
		}else {
			transform.GetComponent<AudioSource>().Stop();
		}
		GetComponentInChildren<TextMesh>().text = Text;//设置显示文本
		
		
		// Mode indexes BtnMode, and the object at that index is destroyed, so the other entries
		// are the buttons left on screen.
		DestroyImmediate( BtnMode[Mode],true);//根据该物体的参数，是否等着或者只有一个按钮
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OK(){	//点击“开始”事件
		
		GetComponent<ObjectMove>().AddTarger(Target);
		GetComponent<ObjectMove>().AutoDestroy = true;
		
		if (ScriptWithMethodToInvoke&& Metoth_Ok!=null){
			// SendMessage calls the method with this name on every script on that object.
			ScriptWithMethodToInvoke.SendMessage(Metoth_Ok);
		}
	}
	
	public void OnCancel(){	//点击“False“事件
		
		GetComponent<ObjectMove>().AddTarger(Target);
		GetComponent<ObjectMove>().AutoDestroy = true;
		
		if (ScriptWithMethodToInvoke && Metoth_Cancel!=null) {
			ScriptWithMethodToInvoke.SendMessage(Metoth_Cancel);
		}
	}
}
