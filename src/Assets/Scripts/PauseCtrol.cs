/*
 * Drives the in-game pause menu: it toggles music and sound, buys three consumable items with
 * coins, opens the exit prompt, and resumes or restarts play. The purchase flow runs through the
 * private index field. JumpGem, MagicGem or PowerFlask sets it, PopDialog opens a dialog whose OK
 * method name is Buy, and Buy reads index to pick the item. While a dialog is open, DisableAllBtn
 * freezes the menu buttons. EnableAllBtn comes back as the dialog's cancel method or at the start
 * of Buy. Methods such as Buy, EnableAllBtn and OnGlodCharge are handed to dialogs as strings, so
 * they must keep those exact names.
 */
using UnityEngine;

public class PauseCtrol : MonoBehaviour {
	#region 成员变量
	private const int Count = 5;
	public GameObject[] Loading;				// 读取界面
	public int CurrentLanguage = 0;				// 当前语言 0=English 1=简体中文
	public GameObject[] Pause;					// 暂停界面
	public GameObject[] AllButton;				// 所有按键
	public GameObject[] mDialog;				// 对话框
	public GameObject[] IsExit;					// 退出确认界面
	private GameObject Sound;
	
	/// <summary>
	/// Chooses the item in Buy and the Gear.EquipIndex and Gear.EquipMAxCount slot in PopDialog: 0
	/// is the jump gem, 1 the magic gem, 2 the power flask.
	/// </summary>
	private int index;							// 当前按下的索引值
	
	/// <summary>
	/// OnOK sends methodInvoke_OK to this object, and BackToGame sends methodInvoke_Cancel. A null
	/// name or a missing target skips the call.
	/// </summary>
	public GameObject ScriptWithMethodToInvoke;
	public string methodInvoke_OK;
	public string methodInvoke_Cancel;
	#endregion
	
	#region 函数体
	void Start () {
		if(ButtonCtrl.SoundState)
			transform.GetComponent<AudioSource>().Play ();
		else
			transform.GetComponent<AudioSource>().Stop ();
	}
	
	void Update () {
		
	}
	
	// 音乐开关从事件
	public void MusicBtn() {
		// The toggle maps any positive stored value to 0, and 0 (also a missing key, which GetInt
		// reads as 0) to 1. Tool.State[1] keeps a copy for other scripts.
		int State = PlayerPrefs.GetInt("GameMusic");
		State = State > 0 ? 0 : 1;
		PlayerPrefs.SetInt("GameMusic",State);
		Tool.State[1] = State;
		ButtonCtrl.StateHaveChange = true;
		SetSound("Sound26");
	}
	
	// 音效开关从事件
	public void SoundBtn() {
		int State = PlayerPrefs.GetInt("GameSound");
		State = State > 0 ? 0 : 1;
		PlayerPrefs.SetInt("GameSound",State);
		Tool.State[0] = State;
		// The click sound is chosen from ButtonCtrl.SoundState as it stands before
		// ButtonCtrl.LoadMusicAndSoundState runs on the next line.
		SetSound("Sound26");
		ButtonCtrl.LoadMusicAndSoundState();
	}
	
	// 返回到标题界面
	public void BackToTitle() {
		// The stored Language value is used directly as an array index, so IsExit needs one prefab
		// per language value.
		GameObject Dialog = (GameObject)Instantiate(IsExit[PlayerPrefs.GetInt("Language")]);
		Dialog.GetComponent<IsExit_Main>().ScriptWithMethodToInvoke = this.gameObject;
		DisableAllBtn();
		SetSound("Sound02");
	}
	
	// 购买力量之瓶
	public void PowerFlask() {
		index = 2;
		PopDialog ();
		SetSound("Sound02");
	}
	
	// 购买跳跃玉
	public void JumpGem() {
		index = 0;
		PopDialog ();
		SetSound("Sound02");
	}
	
	// 购买魔法玉
	public void MagicGem() {
		index = 1;
		PopDialog ();
		SetSound("Sound02");
	}
	
	private void PopDialog() {
		DisableAllBtn();
		// If the count stored under this item's Gear key has reached its maximum, an information
		// dialog opens whose cancel re-enables the buttons. Otherwise a dialog opens whose OK
		// calls Buy.
		if(PlayerPrefs.GetInt(Gear.EquipIndex[index]) >= Gear.EquipMAxCount[index]) {
			GameObject dialog = (GameObject)Instantiate(mDialog[PlayerPrefs.GetInt("Language")]);
			dialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = this.gameObject;
			dialog.GetComponent<Dialog>().Mode = (int)Dialog.DialogMode.PERFORMANCE;
			dialog.GetComponent<Dialog>().Metoth_Cancel = "EnableAllBtn";
			dialog.GetComponent<Dialog>().Text = StringTable.MerchandiseUpperLimit[PlayerPrefs.GetInt("Language")];
		}
		else {
			GameObject dialog = (GameObject)Instantiate(mDialog[PlayerPrefs.GetInt("Language")]);
			dialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = this.gameObject;
			dialog.GetComponent<Dialog>().Metoth_Ok = "Buy";
		}
	}
	
	// 回到游戏界面
	public void BackToGame() {
		// The first ObjectMove among the children is the menu panel. It is sent 32 units up and
		// then removes itself.
		ObjectMove tPauseMenu = GetComponentInChildren<ObjectMove>();
		Vector3 target = tPauseMenu.transform.position;
		tPauseMenu.AddTarger(target + new Vector3(0,32f,0));
		tPauseMenu.AutoDestroy = true;
		if(ScriptWithMethodToInvoke && methodInvoke_Cancel != null) {
			ScriptWithMethodToInvoke.SendMessage(methodInvoke_Cancel);
		}
		SetSound("Sound02");
		// Every exit path here hides the ad banner, and only OnDialog shows it.
		AndroidPlugin.ShowHideAdBanner(false,false);
		ButtonCtrl.AddTimeStateHaveChange = true;
	}
	
	// 设置游戏音效
	private void SetSound(string str) {
		if(ButtonCtrl.SoundState)
			GameObject.Find("Sound").transform.FindChild(str).GetComponent<AudioSource>().Play ();
		else
			GameObject.Find("Sound").transform.FindChild(str).GetComponent<AudioSource>().Stop ();
	}
	
	// 购买
	public void Buy() {
		int language = PlayerPrefs.GetInt("Language");
		int Cion = PlayerPrefs.GetInt("Coin");
		string massage = string.Empty;
		// Buttons are re-enabled first, so they come back on every path, including the early
		// returns for low coins.
		EnableAllBtn();
		switch(index) {
		case 0:							// 跳跃玉
			// Each item allows at most 5 exchanges, counted in its own key. Example: JumpExchange
			// 3 with 2000 coins leaves 500 coins, JumpExchange becomes 4, and "xxxx" becomes 1.
			// The limit case only sets the message and then falls through to the flag and the
			// sound.
			if(PlayerPrefs.GetInt("JumpExchange") + 1 > 5) {
				massage = StringTable.ItemOver[PlayerPrefs.GetInt("Language")];
			}
			else if(Cion < 1500) {
				massage = StringTable.BackChange[language];
				GameObject dialog = (GameObject)Instantiate(mDialog[PlayerPrefs.GetInt("Language")]);
				dialog.GetComponent<Dialog>().Text = massage;
				dialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = this.gameObject;
				dialog.GetComponent<Dialog>().Metoth_Ok = "OnGlodCharge";
				return ;
			}
			else {
				PlayerPrefs.SetInt("Coin",Cion - 1500);
				PlayerPrefs.SetInt("JumpExchange",PlayerPrefs.GetInt("JumpExchange")+1);
				massage = StringTable.SuccessBuy[language].Replace("xxxx",(5 - PlayerPrefs.GetInt("JumpExchange"))+string.Empty);
			}
			break;
			
		case 1:							// 魔法玉
			if(PlayerPrefs.GetInt("MagicalJewel") + 1 > 5) {
				massage = StringTable.ItemOver[PlayerPrefs.GetInt("Language")];
			}
			else if(Cion < 1500) {
				massage = StringTable.BackChange[language];
				GameObject dialog = (GameObject)Instantiate(mDialog[PlayerPrefs.GetInt("Language")]);
				dialog.GetComponent<Dialog>().Text = massage;
				dialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = this.gameObject;
				dialog.GetComponent<Dialog>().Metoth_Ok = "OnGlodCharge";
				return ;
			}
			else {
				PlayerPrefs.SetInt("Coin",Cion - 1500);
				PlayerPrefs.SetInt("MagicalJewel",PlayerPrefs.GetInt("MagicalJewel")+1);
				massage = StringTable.SuccessBuy[PlayerPrefs.GetInt("Language")].Replace("xxxx",(5 - PlayerPrefs.GetInt("MagicalJewel"))+string.Empty);
			}
			break;
			
		case 2:							// 力量之瓶
			if(PlayerPrefs.GetInt("AddTime") + 1 > 5) {
				massage = StringTable.ItemOver[PlayerPrefs.GetInt("Language")];
			}
			else if(Cion < 2500) {
				massage = StringTable.BackChange[language];
				GameObject dialog = (GameObject)Instantiate(mDialog[PlayerPrefs.GetInt("Language")]);
				dialog.GetComponent<Dialog>().Text = massage;
				dialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = this.gameObject;
				dialog.GetComponent<Dialog>().Metoth_Ok = "OnGlodCharge";
				return ;
			}
			else {
				PlayerPrefs.SetInt("Coin",Cion - 2500);
				PlayerPrefs.SetInt("AddTime",PlayerPrefs.GetInt("AddTime")+1);
				massage = StringTable.SuccessBuy[language].Replace("xxxx",(5 - PlayerPrefs.GetInt("AddTime"))+string.Empty);
			}
			break;
			
		case 3:							// 双倍药水
			if(PlayerPrefs.GetInt("DoubleCoin") + 1 > 5) {
				massage = StringTable.ItemOver[PlayerPrefs.GetInt("Language")];
			}
			else if(Cion < 3000) {
				massage = StringTable.BackChange[language];
				GameObject dialog = (GameObject)Instantiate(mDialog[PlayerPrefs.GetInt("Language")]);
				dialog.GetComponent<Dialog>().Text = massage;
				dialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = this.gameObject;
				dialog.GetComponent<Dialog>().Metoth_Ok = "OnGlodCharge";
				return ;
			}
			else {
				PlayerPrefs.SetInt("Coin",Cion - 3000);
				PlayerPrefs.SetInt("DoubleCoin",PlayerPrefs.GetInt("DoubleCoin")+1);
				massage = StringTable.SuccessBuy[language].Replace("xxxx",(5 - PlayerPrefs.GetInt("DoubleCoin"))+string.Empty);
			}
			break;
		}
		// Reached after a purchase or after the limit case, never after the low-coin return.
		ButtonCtrl.ToolStateHaveChange = true;
		SetSound("Sound02");
	}
	
	// 再玩一次
	public void Replay() {
#region 第二关额外收费
		// Restarting while monsterGuide is 11 spends one AddTime item, and the count never drops
		// below 0.
		if(Bejeweled.Diamond_core.monsterGuide == 11) {
			int iAddTime = PlayerPrefs.GetInt("AddTime");
			if(iAddTime > 0)
				PlayerPrefs.SetInt("AddTime",iAddTime - 1);
		}
#endregion
		SetSound("Sound02");
		AndroidPlugin.ShowHideAdBanner(false,false);
		ButtonCtrl.AddTimeStateHaveChange = true;
		Application.LoadLevel("PlayScene");
	}
	
	public void OnCancel() {
		EnableAllBtn();
		SetSound("Sound02");
	}
	
	// 转到宝石兑换场景
	private void OnGlodCharge() {
		// "GUI_1" is stored as BackTo, so the exchange scene knows where to return. Shop_Main.Back
		// and Reward_Main.Back read the same key.
		GameObject tGameObject = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language")]);
		tGameObject.GetComponentInChildren<AnimationEvent>().SceneName = "GlodExchange";
		PlayerPrefs.SetString("BackTo","GUI_1");
		Destroy(gameObject);
		AndroidPlugin.ShowHideAdBanner(false,false);
	}
	
	void OnDestroy() {
		AndroidPlugin.ShowHideAdBanner(false,false);
	}
	
	public void OnOK() {
		if(ScriptWithMethodToInvoke && methodInvoke_OK != null) {
			ScriptWithMethodToInvoke.SendMessage(methodInvoke_OK);
		}
		AndroidPlugin.ShowHideAdBanner(false,false);
		// Unity carries out Destroy at the end of the frame, so the callback above and the sound
		// below still run.
		Destroy(gameObject);
		SetSound("Sound02");
	}
	
	/// <summary>
	/// Every entry in AllButton must carry a UIButton. Each one is made non-interactive and put in
	/// state 2.
	/// </summary>
	void DisableAllBtn() {
		for(int i = 0;i<AllButton.Length;i++) {
			AllButton[i].GetComponent<UIButton>().controlIsEnabled = false;
			AllButton[i].GetComponent<UIButton>().SetState(2);
		}
	}
	
	void EnableAllBtn() {
		for(int i = 0;i<AllButton.Length;i++) {
			AllButton[i].GetComponent<UIButton>().SetState(2);
			AllButton[i].GetComponent<UIButton>().controlIsEnabled = true;
		}
	}
	
	public void OnDialog() {
		// The banner shown here is hidden again by BackToGame, Replay, OnGlodCharge, OnOK and
		// OnDestroy.
		AndroidPlugin.ShowHideAdBanner(true,false);
	}
	#endregion
}
