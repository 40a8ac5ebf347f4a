/*
 * Drives the in-game tool, hint and pause buttons against the shared DiamondCore and the tool
 * counts stored in PlayerPrefs. Each frame, Update compares cached shuffle, clear and hint counts
 * with DiamondCore and redraws only the buttons that changed. It also reapplies audio settings or
 * refreshes the three stored-tool buttons once whenever another script sets StateHaveChange or
 * ToolStateHaveChange. A click handler checks the count and ButtonEnableFlag, calls DiamondCore,
 * lowers the stored count and plays Sound02, or plays Sound25 when refused. GetDiamond_core must
 * run before Start, since Start and Update both read Diamond_core.
 */
using UnityEngine;

public class ButtonCtrl : MonoBehaviour {
	public GameObject[] DialogPausePrefab;
	public GameObject BoomPrefab1;
	public GameObject PowergemsExplodePrefab;
	public GameObject[] AllButton;
	public GameObject[] MusicPrefab;
	private GameObject MusicGameObject;
	private GameObject Sound16GameObject;
	/// <summary>
	/// Shared by every instance and null until GetDiamond_core copies it from Bejeweled; all count
	/// queries go through it.
	/// </summary>
	private static DiamondCore Diamond_core;
	/// <summary>
	/// Brightness restored by EnableButton and EnableToolButton; every dimming call in this class
	/// uses 0.2.
	/// </summary>
	private float DirectionalLightIntensity = 1.0F;
	private Light DirectionalLight;
	private Color NumColor = new Color(1, 1, 1, 1);
	private bool PuseState;
	/// <summary>
	/// Last counts written to the shuffle, clear and hint buttons; Update redraws a button only
	/// when DiamondCore reports a different value.
	/// </summary>
	private int ShuffleNum;
	private int ClearSingleMoveNum;
	private int HintNum;
	/// <summary>
	/// Set elsewhere to make the next Update reload music and sound settings; Update clears it
	/// after one pass.
	/// </summary>
	public static bool StateHaveChange = false;
	public static bool ToolStateHaveChange = false;
	public static bool AddTimeStateHaveChange = false;
	public static bool MusicState = true;
	public static bool SoundState = true;
	/// <summary>
	/// Slots 0–2 hold the PlayerPrefs tool counts and slots 3–5 the DiamondCore counts, in
	/// AllButton order.
	/// </summary>
	private int[] allButtonNum = new int[6];
	public static Vector3 BomberPosition = new Vector3(-9.2F, -9.3F, 0);
	public static int needCtrlButton = 0;
	/// <summary>
	/// Slot i gates clicks on AllButton[i], and Pause reads slot 6; InitButtonEnable indexes by
	/// AllButton position, so AllButton must not exceed seven entries.
	/// </summary>
	private bool[] ButtonEnableFlag = new bool[7];
	/// <summary>
	/// While true, tool buttons stay blocked and re-enabling leaves the light dim; Start resets it
	/// for each new board.
	/// </summary>
	public static bool ToolSetBlackFlag = false;

	void Start() {
		ToolSetBlackFlag = false;
		InitButtonEnable();
		GetAllButtonNum();
		SetMusicAndSound();
		// Makes the first Update refresh all three stored-tool buttons; the SingleMoveButton calls
		// also prime the cached counts so Update skips a redundant redraw.
		ToolStateHaveChange = true;
		SingleMoveButton(3);
		SingleMoveButton(4);
		SingleMoveButton(5);
	}

	private void InitButtonEnable() {
		for (int i = 0; i < AllButton.Length; i++) {
			ButtonEnableFlag[i] = true;
		}
	}

	void Update() {
		if (ShuffleNum != Diamond_core.GetShuffleNum()) {
			SingleMoveButton(3);
		}
		if (ClearSingleMoveNum != Diamond_core.GetClearSingleMove()) {
			SingleMoveButton(4);
		}
		if (HintNum != Diamond_core.GetHintSingleMove()) {
			SingleMoveButton(5);
		}
		if (StateHaveChange) {
			SetMusicAndSound();
			StateHaveChange = false;
		}
		if (ToolStateHaveChange) {
			for (int i = 0; i < 3; i++) {
				CtrlBuyToolButton(i);
				SetTool(i);
			}
			ToolStateHaveChange = false;
		}
		if (Bejeweled.Diamond_core.GetIsShowPause()) {
			Pause();
		}
	}

	private void SetNumColor() {
		for (int i = 0; i < AllButton.Length - 1; i++) {
			AllButton[i].transform.parent.FindChild("Text").renderer.material.color = NumColor;
		}
	}

	/// <summary>
	/// Blocks input at the UIButton level and greys the sprites, but leaves ButtonEnableFlag as it
	/// is.
	/// </summary>
	public void DisableButton() {
		for (int i = 0; i < AllButton.Length; i++) {
			AllButton[i].GetComponent<UIButton>().controlIsEnabled = false;
			((AutoSpriteBase)AllButton[i].GetComponent<UIButton>()).SetState(2);
		}
		setDirectionalLight(0.2F);
		Bejeweled.firstTime = Time.time;
	}

	public void EnableButton() {
		GetAllButtonNum();
		for (int i = 0; i < AllButton.Length; i++) {
			AllButton[i].GetComponent<UIButton>().controlIsEnabled = true;
			((AutoSpriteBase)AllButton[i].GetComponent<UIButton>()).SetState(0);
		}
		if (!ToolSetBlackFlag) {
			DirectionalLight.intensity = DirectionalLightIntensity;
		}
		Bejeweled.firstTime = Time.time;
	}

	/// <summary>
	/// Only clears the flags, so clicks still arrive and the handlers answer with Sound25; the last
	/// button is excluded from the loop.
	/// </summary>
	public void DisableToolButton() {
		for (int i = 0; i < AllButton.Length - 1; i++) {
			ButtonEnableFlag[i] = false;
			((AutoSpriteBase)AllButton[i].GetComponent<UIButton>()).SetState(2);
		}
		setDirectionalLight(0.2F);
		Bejeweled.firstTime = Time.time;
	}
	/// <summary>
	/// A tool whose count is zero keeps its flag false and its grey sprite.
	/// </summary>
	public void EnableToolButton() {
		GetAllButtonNum();
		for (int i = 0; i < AllButton.Length - 1; i++) {
			if (allButtonNum[i] > 0) {
				ButtonEnableFlag[i] = true;
				((AutoSpriteBase)AllButton[i].GetComponent<UIButton>()).SetState(0);
			}
		}
		if (!ToolSetBlackFlag) {
			DirectionalLight.intensity = DirectionalLightIntensity;
		}
		Bejeweled.firstTime = Time.time;
	}

	/// <summary>
	/// When enabling, tool buttons at zero count are left untouched, while the last button is
	/// always turned back on.
	/// </summary>
	private void SetCtrlButton(bool enabled) {
		GetAllButtonNum();
		for (int i = 0; i < AllButton.Length; i++) {
			if (enabled) {
				if (i < AllButton.Length - 1) {
					if (allButtonNum[i] > 0) {
						ButtonEnableFlag[i] = enabled;
						((AutoSpriteBase)AllButton[i].GetComponent<UIButton>()).SetState(0);
					}
				} else {
					ButtonEnableFlag[i] = true;
					((AutoSpriteBase)AllButton[i].GetComponent<UIButton>()).SetState(0);
				}
			} else {
				ButtonEnableFlag[i] = enabled;
				((AutoSpriteBase)AllButton[i].GetComponent<UIButton>()).SetState(2);
			}
		}
	}

	private void GetAllButtonNum() {
		allButtonNum[0] = PlayerPrefs.GetInt("MagicalJewel");
		allButtonNum[1] = PlayerPrefs.GetInt("JumpExchange");
		allButtonNum[2] = PlayerPrefs.GetInt("AddTime");
		allButtonNum[3] = Diamond_core.GetShuffleNum();
		allButtonNum[4] = Diamond_core.GetClearSingleMove();
		allButtonNum[5] = Diamond_core.GetHintSingleMove();
	}

	/// <summary>
	/// Finds the light by name and caches it; EnableButton uses that cache, so the light must have
	/// been dimmed through here at least once first.
	/// </summary>
	private void setDirectionalLight(float intensity) {
		DirectionalLight = GameObject.Find("Directional light").GetComponent<Light>();
		DirectionalLight.intensity = intensity;
	}

	public static void GetDiamond_core() {
		Diamond_core = Bejeweled.Diamond_core;
	}

	/// <summary>
	/// SetTool runs even after a refusal, so the label always matches the stored count; a zero
	/// count plays no sound.
	/// </summary>
	public void Magical() {
		if (PlayerPrefs.GetInt("MagicalJewel") > 0) {
			if (ButtonEnableFlag[0]) {
				Diamond_core.MagicalTool();
				PlayerPrefs.SetInt("MagicalJewel", PlayerPrefs.GetInt("MagicalJewel") - 1);
				SetSound("Sound02");
			} else {
				SetSound("Sound25");
			}

		}
		SetTool(0);
	}

	public void JumpChangeSingleMove() {

		if (PlayerPrefs.GetInt("JumpExchange") > 0) {
			if (ButtonEnableFlag[1]) {
				// Set before DisableToolButton so the dim light and blocked tools persist until
				// Start resets the flag.
				ToolSetBlackFlag = true;
				Diamond_core.SetJumpChangeSingleMove();
				PlayerPrefs.SetInt("JumpExchange", PlayerPrefs.GetInt("JumpExchange") - 1);
				DisableToolButton();
				SetSound("Sound02");
			} else {
				SetSound("Sound25");
			}
		}
		SetTool(1);
	}

	public void Detonator() {
		if (PlayerPrefs.GetInt("AddTime") > 0) {
			if (ButtonEnableFlag[2]) {
				Diamond_core.UseAddTime();
				PlayerPrefs.SetInt("AddTime", PlayerPrefs.GetInt("AddTime") - 1);
				// The effect starts at the button, carries a TimeNum of 30 and flies to
				// Bejeweled.powerEndPosition.
				GameObject powergems = (GameObject)Instantiate(PowergemsExplodePrefab, AllButton[2].transform.position, Quaternion.identity);
				powergems.GetComponent<PowergemsCtrl2>().TimeNum = 30;
				powergems.GetComponent<Fly>().AddTarger(Bejeweled.powerEndPosition);
				SetSound("Sound02");
			} else {
				SetSound("Sound25");
			}
		}
		SetTool(2);
	}

	/// <summary>
	/// A count of zero always clears the flag. A positive count sets it only when tools aren't
	/// blocked, and during the guide only if guideButtonFlag allows that index; otherwise the flag
	/// keeps its old value.
	/// </summary>
	private void CtrlBuyToolButton(int index) {
		int toolNum = 0;
		switch (index) {
			case 0:
				toolNum = PlayerPrefs.GetInt("MagicalJewel");
				break;
			case 1:
				toolNum = PlayerPrefs.GetInt("JumpExchange");
				break;
			case 2:
				toolNum = PlayerPrefs.GetInt("AddTime");
				break;
		}
		if (toolNum <= 0) {
			ButtonEnableFlag[index] = false;
		} else if (!ToolSetBlackFlag) {
			if (Diamond_core.isGuideing) {			
				if (Bejeweled.guideButtonFlag[index]) {
					ButtonEnableFlag[index] = true;
				}
			} else {
				ButtonEnableFlag[index] = true;
			}
		}

	}

	/// <summary>
	/// At zero the background, icon and number are all hidden; otherwise they are shown with the
	/// count as text.
	/// </summary>
	private void SetTool(int index) {
		int toolNum = 0;
		switch (index) {
			case 0:
				toolNum = PlayerPrefs.GetInt("MagicalJewel");
				break;
			case 1:
				toolNum = PlayerPrefs.GetInt("JumpExchange");
				break;
			case 2:
				toolNum = PlayerPrefs.GetInt("AddTime");
				break;
		}
		if (toolNum <= 0) {
			AllButton[index].transform.parent.FindChild("Btn_bg").renderer.enabled = false;
			AllButton[index].renderer.enabled = false;
			AllButton[index].transform.parent.FindChild("Text").renderer.enabled = false;
		} else {
			AllButton[index].transform.parent.FindChild("Btn_bg").renderer.enabled = true;
			AllButton[index].renderer.enabled = true;
			AllButton[index].transform.parent.FindChild("Text").renderer.enabled = true;
			AllButton[index].transform.parent.FindChild("Text").GetComponent<TextMesh>().text = "" + toolNum;
		}
	}

	public void SetHint() {
		if (Diamond_core.GetHintSingleMove() > 0 && ButtonEnableFlag[5]) {
			Diamond_core.ClickSetHint();
			SetSound("Sound02");
		} else {
			SetSound("Sound25");
		}
		SingleMoveButton(5);
	}

	public void Bomber() {
		if (Diamond_core.GetClearSingleMove() > 0 && ButtonEnableFlag[4]) {
			ToolSetBlackFlag = true;
			Diamond_core.SetClearDiamondSingleMove();
			// The explosion spawns at the static BomberPosition, not at the button.
			Instantiate(BoomPrefab1, BomberPosition, Quaternion.identity);
			DisableToolButton();
			SetSound("Sound02");
		} else {
			SetSound("Sound25");
		}
		SingleMoveButton(4);

	}

	public void Shuffle() {
		if (Diamond_core.GetShuffleNum() > 0 && ButtonEnableFlag[3]) {
			Diamond_core.ShuffleTool();
			DisableToolButton();
			SetSound("Sound02");
			// DisableToolButton has just dimmed the light to 0.2; this restores full brightness
			// while the tool flags stay false.
			setDirectionalLight(1F);
		} else {
			SetSound("Sound25");
		}
		SingleMoveButton(3);
	}

	private void SingleMoveButton(int index) {
		// The -1 default covers any other index. A negative count changes neither the sprite nor
		// the text, but it is still cached for Update's comparison.
		int count = -1;
		if (index == 3) {
			count = Diamond_core.GetShuffleNum();
			ShuffleNum = count;
		} else if (index == 4) {
			count = Diamond_core.GetClearSingleMove();
			ClearSingleMoveNum = count;
		} else if (index == 5) {
			count = Diamond_core.GetHintSingleMove();
			HintNum = count;
		}

		if (count == 0) {
			((AutoSpriteBase)AllButton[index].GetComponent<UIButton>()).SetState(2);
			AllButton[index].transform.parent.FindChild("Text").GetComponent<TextMesh>().text = "" + count;
		} else if (count > 0) {
			((AutoSpriteBase)AllButton[index].GetComponent<UIButton>()).SetState(0);
			AllButton[index].transform.parent.FindChild("Text").GetComponent<TextMesh>().text = "" + count;
		} 
	}



	public void Pause() {
		if (ButtonEnableFlag[6]) {
			setDirectionalLight(0.2F);
			DisableButton();
			// One pause prefab per Language value, default 0; the dialog then moves to y = -9
			// while keeping its x and z.
			GameObject dialogPause = (GameObject)Instantiate(DialogPausePrefab[PlayerPrefs.GetInt("Language", 0)]);
			dialogPause.name = "PauseDialog";
			Vector3 pos = dialogPause.transform.position;
			dialogPause.GetComponent<ObjectMove>().AddTarger(new Vector3(pos.x, -9F, pos.z));
			// The dialog is given these method names and this GameObject as the target for its
			// cancel and OK choices.
			dialogPause.GetComponent<PauseCtrol>().methodInvoke_Cancel = "Pause_Cancal";
			dialogPause.GetComponent<PauseCtrol>().methodInvoke_OK = "Pause_OK";
			dialogPause.GetComponent<PauseCtrol>().ScriptWithMethodToInvoke = gameObject;
			Bejeweled.pausegame = true;
			Diamond_core.SetGamePause(true);
			SetSound("Sound02");
		} else {
			SetSound("Sound25");
		}

	}

	/// <summary>
	/// Reverses Pause; EnableButton keeps the light dim if tools are still blocked.
	/// </summary>
	public void Pause_Cancal() {
		Diamond_core.SetGamePause(false);
		Bejeweled.pausegame = false;
		EnableButton();
	}

	public void Pause_OK() {
		// Calls SaveData on this GameObject and each of its ancestors.
		SendMessageUpwards("SaveData");
	}

	/// <summary>
	/// A stored 0, or no stored value, means on; any other value means off.
	/// </summary>
	public static void LoadMusicAndSoundState() {
		if (PlayerPrefs.GetInt("GameMusic", 0) == 0) {
			MusicState = true;
		} else {
			MusicState = false;
		}
		if (PlayerPrefs.GetInt("GameSound", 0) == 0) {
			SoundState = true;
		} else {
			SoundState = false;
		}
	}

	private void SetMusic(int index) {
		if (MusicState) {
			// An existing music object is replayed as is, so index only matters the first time the
			// object is created.
			if (MusicGameObject) {
				MusicGameObject.GetComponent<AudioSource>().Play();
			} else {
				MusicGameObject = (GameObject)Instantiate(MusicPrefab[index]);
				MusicGameObject.GetComponent<AudioSource>().Play();
			}
		} else {
			if (MusicGameObject) {
				MusicGameObject.GetComponent<AudioSource>().Stop();
			}
		}
	}

	public void SetMusicAndSound() {
		LoadMusicAndSoundState();
		// Chip 8 picks track 1, otherwise monster mode picks track 2, and everything else picks
		// track 0; a missing chip value reads as 1.
		if (PlayerPrefs.GetInt("chip", 1) == 8) {
			SetMusic(1);
		} else if (Diamond_core.isMonsterMode) {
			SetMusic(2);
		} else {
			SetMusic(0);
		}
	}

	private void SetSound(string str) {
		if (SoundState) {
			GameObject.Find("Sound").transform.FindChild(str).GetComponent<AudioSource>().Play();
		} else {
			// With sound off, a clip that is already playing is stopped rather than left to
			// finish.
			GameObject.Find("Sound").transform.FindChild(str).GetComponent<AudioSource>().Stop();
		}
	}

	private void EnableOneButton(int i) {
		// Out-of-range indexes are ignored, so no flag or sprite changes.
		if (i >= 0 && i < AllButton.Length) {
			ButtonEnableFlag[i] = true;
			((AutoSpriteBase)AllButton[i].GetComponent<UIButton>()).SetState(0);
		}
	}

	private void DisableOneButton(int i) {
		if (i >= 0 && i < AllButton.Length) {
			ButtonEnableFlag[i] = false;
			((AutoSpriteBase)AllButton[i].GetComponent<UIButton>()).SetState(2);
		}
	}

}
