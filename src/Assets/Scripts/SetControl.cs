/*
 * Settings screen with four on/off toggles, language switching and a return to the main menu.
 * Index i of M_State, ObjectUI and the PlayerPrefs keys always refer to the same setting: 0 music,
 * 1 sound, 2 reminder, 3 share. Start loads the stored values, with missing keys read as 0.
 * Changing the language writes Language, slides the language panel away, and if the language
 * really changed, spawns the other language's Setting prefab at this position and destroys this
 * one.
 */
using UnityEngine;

public class SetControl : MonoBehaviour {
	
	public int CurrentLanguage = 0;				// 当前语言 0=English 1=简体中文
	public GameObject[] Setting;				// 设置界面
	public GameObject[] Loading;				// 读取界面
	public GameObject[] ObjectUI;
	
	private int[] M_State;
	
	void Start () {
		// ObjectUI needs at least four entries, matching this order.
		M_State = new int[]{PlayerPrefs.GetInt("GameMusic",0),PlayerPrefs.GetInt("GameSound",0),
							PlayerPrefs.GetInt("Reminder",0),PlayerPrefs.GetInt("Share",0)};
		for(int i = 0;i<M_State.Length;i++)
			ObjectUI[i].GetComponent<UIRadioBtn>().SetState(M_State[i]);
	}
	
	void Update () {
		
	}
	
	// 音乐开关从事件
	public void MusicState() {
		int state = M_State[0];
		// Any positive value becomes 0 and 0 becomes 1. The new value is written to the button,
		// PlayerPrefs and M_State together.
		state = state > 0 ? 0 : 1 ;
		ObjectUI[0].GetComponent<UIRadioBtn>().SetState(state);
		PlayerPrefs.SetInt("GameMusic",state);
		print("State=" + state);
		M_State[0] = state;
		// Only the music toggle raises SetMenuMusic.StateHaveChange.
		SetMenuMusic.StateHaveChange = true;
		SetSound("Sound26");
	}
	
	// 音效开关从事件
	public void SoundState() {
		int state = M_State[1];
		state = state > 0 ? 0 : 1 ;
		ObjectUI[1].GetComponent<UIRadioBtn>().SetState(state);
		PlayerPrefs.SetInt("GameSound",state);
		M_State[1] = state;
		SetSound("Sound26");
	}
	
	// 提醒设定
	public void Reminder() {
		int state = M_State[2];
		state = state > 0 ? 0 : 1 ;
		ObjectUI[2].GetComponent<UIRadioBtn>().SetState(state);
		PlayerPrefs.SetInt("Reminder",state);
		M_State[2] = state;
		SetSound("Sound26");
	}
	
	// 开启语言设定
	public void Language() {
		// Opening the language panel moves its ObjectMove target to y 0, and both language choices
		// move it back to y 7.
		Transform targer = transform.FindChild("Language_bg").GetComponentInChildren<ObjectMove>().transform;
		targer.GetComponentInChildren<ObjectMove>().AddTarger(new Vector3(targer.position.x,0f,targer.position.z));
	}
	
	// 转换中文
	public void Language_China() {
		PlayerPrefs.SetInt("Language",1);
		Transform targer = transform.FindChild("Language_bg").GetComponentInChildren<ObjectMove>().transform;
		targer.GetComponentInChildren<ObjectMove>().AddTarger(new Vector3(targer.position.x,7.0f,targer.position.z));
		
		SetSound("Sound26");
		
		// CurrentLanguage is this prefab's own language, so the page is rebuilt only when the
		// choice differs from it.
		if(CurrentLanguage == 0) {
			GameObject SetPage = (GameObject)Instantiate(Setting[1]);
			SetPage.transform.position = transform.position;
			Destroy(this.gameObject);
		}
	}
	
	// 转换英文
	public void Language_English() {
		PlayerPrefs.SetInt("Language",0);
		Transform targer = transform.FindChild("Language_bg").GetComponentInChildren<ObjectMove>().transform;
		targer.GetComponentInChildren<ObjectMove>().AddTarger(new Vector3(targer.position.x,7.0f,targer.position.z));
		
		SetSound("Sound26");
		
		if(CurrentLanguage == 1) {
			GameObject SetPage = (GameObject)Instantiate(Setting[0]);
			SetPage.transform.position = transform.position;
			Destroy(this.gameObject);
		}
	}
	
	// 是否分享游戏数据到微信朋友圈
	public void ShareState() {
		int state = M_State[3];
		state = state > 0 ? 0 : 1 ;
		ObjectUI[3].GetComponent<UIRadioBtn>().SetState(state);
		M_State[3] = state;
		PlayerPrefs.SetInt("Share",state);
		SetSound("Sound26");
	}
	
	// 返回主菜单
	public void Back() {
		GameObject tGameObject = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language")]);
		tGameObject.GetComponentInChildren<Ganeral_Event>().SceneName = "GUI_1";
	}
	
	// 设置游戏音效
	private void SetSound(string str) {
		// GameSound is read at call time, so SoundState's click follows the value it has just
		// written.
		if(PlayerPrefs.GetInt("GameSound") == 0)
			GameObject.Find("Sound").transform.FindChild(str).GetComponent<AudioSource>().Play ();
		else
			GameObject.Find("Sound").transform.FindChild(str).GetComponent<AudioSource>().Stop ();
	}
}
