/*
 * Drives one group of numbered little levels on a level-select screen, where slot i stands for
 * level SelfLevel*10 + i. Start reads the stored MaxLevel and per-level grades from PlayerPrefs to
 * hide or show the lock and airplane, tint the level materials, place star markers and grey out
 * levels not yet reached. The private handlers run by name, through Unity messaging or the target
 * object and method name handed to each dialog. Every handler that opens a dialog disables the
 * group's buttons and tells ancestors to do the same, and the dialog's return path (OnCancel,
 * OnAccept, TravellExpenceOK) turns them back on. Buying the airplane stores LevelLock and lets
 * Update brighten the level materials.
 */
using UnityEngine;

public class Effect : MonoBehaviour {
	public GameObject SecondDialog;
	public GameObject SecondDialog_Mystical;
	public GameObject OpenMystical;
	/// <summary>
	/// The fixed eight-step loops in Start and SetBtnState index this array directly, so it must
	/// hold at least eight entries.
	/// </summary>
	public GameObject[] LittleLevels;
	public GameObject StarPrefab;
	/// <summary>
	/// Indexed by the stored "Language" value, so it needs one dialog prefab per language.
	/// </summary>
	public GameObject[] DialogPrefab;
	public GameObject Lock;
	public GameObject Airplane;
	/// <summary>
	/// Group number for this object. Its levels are SelfLevel*10+1 to SelfLevel*10+8, so group 2
	/// covers levels 21 to 28. Tool.levelMode rows are read at SelfLevel-1, so groups start at 1.
	/// </summary>
	public int SelfLevel=0;
	/// <summary>
	/// Highest level number reached, read once in Start with a default of 11. MaxLevel/10 gives the
	/// group that holds it.
	/// </summary>
	private int MaxLevel;
	
	/// <summary>
	/// Set by SetLevel. Update does its work only while this equals SelfLevel.
	/// </summary>
	private int mCurrentLevel;
	

	public GameObject[] Loading;
	public int LevelCost=0;
	// Use this for initialization
	
	bool isLock=true;
	/// <summary>
	/// Current shader value for the fade. It starts at 0.5 whatever Start set on the materials.
	/// </summary>
	float _isUser=0.5f;
	
	void Start () {
		 // Example with MaxLevel 23: MaxLevel/10 is 2, so group 3 takes the first branch, group 2
		 // the second, and group 1 the last.
		 MaxLevel = PlayerPrefs.GetInt("MaxLevel",11);
		// Group beyond the furthest reached one: materials get 0 and the airplane is hidden, but
		// the lock stays visible.
		if(SelfLevel > (MaxLevel/10))
		{
			for(int i=0 ; i<LittleLevels.Length ; i++)
			{
				// Uses the legacy renderer shortcut on each level object and writes the shader
				// float named "_isUser".
				LittleLevels[i].renderer.material.SetFloat("_isUser",0);
			}
			// Scaling to zero hides the object while it stays active and keeps receiving messages.
			Airplane.transform.localScale *=0;
		}
		else if(SelfLevel == (MaxLevel/10))
		{
			// If LevelLock (default 1) is already at least this group, the airplane is hidden.
			// Otherwise the airplane stays for purchase and the levels are drawn half-lit.
			if(PlayerPrefs.GetInt("LevelLock",1) >= SelfLevel)
			{
				Airplane.transform.localScale *=0;
			}
			else 
			{
				for(int i=0 ; i<LittleLevels.Length ; i++)
				{
					LittleLevels[i].renderer.material.SetFloat("_isUser",0.5f);
				}
			}
			Lock.transform.localScale *=0;
		}
		
		else {
			Lock.transform.localScale *=0;
			Airplane.transform.localScale *=0;
		}
		
		// Example: SelfLevel 2 with MaxLevel 23 gives stars on slots 0 to 2 (levels 21 to 23). A
		// missing GameGrade key reads as 0.
		for(int i=0 ; i<8 ; i++)
		{
			if(((SelfLevel*10)+(i+1)) <= MaxLevel)
			{
				int count = PlayerPrefs.GetInt("GameGrade"+((SelfLevel*10)+ (i+1)));
				GameObject goStar = (GameObject)Instantiate(StarPrefab);
				goStar.transform.parent = transform;
				goStar.transform.position = LittleLevels[i].transform.position;
				// Moves the star 0.1 units toward the camera so it draws in front of its level
				// button.
				goStar.transform.Translate(Vector3.back*0.1f);
				goStar.transform.localScale = Vector3.one;
				goStar.GetComponent<Star>().SetGrade(count);
			}
		}
		// Unreached levels get button state 2. Update repeats this through SetBtnState while the
		// group is current.
		for(int i=0 ; i<8 ; i++)
		{
			if(((SelfLevel*10)+(i+1)) > MaxLevel)
			{
				UIButton btn = LittleLevels[i].GetComponent<UIButton>();
			if (btn)
			{
				btn.SetState(2);
			}			
			}
			
		}
	}
	 void ClickAirplane()
    {
		
       int currectCoin = PlayerPrefs.GetInt("Coin");
        // If coins cover the cost, the dialog shows the price (row 1, with "XXX" replaced by
        // LevelCost) and wires OK to TravellExpenceOK. Otherwise it shows the refusal text (row 0)
        // with no OK method set.
        if(currectCoin>=LevelCost)
        {
               GameObject goDialog = (GameObject)Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]);
            // Sends the dialog toward z = -5.
            goDialog.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
            goDialog.GetComponent<Dialog>().Text = StringTable.TravellExpence[1, PlayerPrefs.GetInt("Language")].Replace("XXX",string.Empty+LevelCost);
            goDialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
                              goDialog.GetComponent<Dialog>().Metoth_Ok = "TravellExpenceOK";
            goDialog.transform.localScale = Vector3.one;
            goDialog.transform.parent = transform;
			DisableAllButton();
		}
		else
		{
           GameObject goDialog = (GameObject)Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]);
            goDialog.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
            goDialog.GetComponent<Dialog>().Text = StringTable.TravellExpence[0, PlayerPrefs.GetInt("Language")];
            goDialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
            goDialog.transform.localScale = Vector3.one;
            goDialog.transform.parent = transform;
			DisableAllButton();
		}
    }
	
	void TravellExpenceOK()
	{
		
		// Subtracts the cost from the coins as they are stored now. Example: 500 coins with
		// LevelCost 300 leaves 200.
		PlayerPrefs.SetInt("Coin",PlayerPrefs.GetInt("Coin") - LevelCost);
		// Stores this group as LevelLock, so on the next Start the group-equal branch hides the
		// airplane.
		PlayerPrefs.SetInt("LevelLock",SelfLevel);
		
		isLock = false;
		
		
		
		
		// Sent to this object and all its children, so any child script with AriplaneLaunch
		// reacts.
		transform.BroadcastMessage("AriplaneLaunch");
		
		
		
		EnableAllButton();
	}
	void OnLock()
	{
		   GameObject goDialog = (GameObject)Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]);
            goDialog.transform.parent = transform;
            goDialog.transform.localScale = Vector3.one;
            goDialog.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
            goDialog.GetComponent<Dialog>().Text = StringTable.OnLock[PlayerPrefs.GetInt("Language")];
            goDialog.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
            goDialog.GetComponent<Dialog>().Mode = (int)Dialog.DialogMode.PERFORMANCE;
     		// Shrinks the lock message's text by 0.01 from the prefab's character size.
     		goDialog.GetComponentInChildren<TextMesh>().characterSize-=0.01f;
			goDialog.transform.localScale = Vector3.one;
			goDialog.transform.parent = transform;
            DisableAllButton();
	}
	void OnMystical()
	{
		print("OnMystical");
	}
    void OnOK()
    {
        // Passes GlodExchange to this object and its ancestors. Unlike OnCancel, it leaves the
        // buttons disabled.
        SendMessageUpwards("GlodExchange");
    }
    void OnCancel()
    {
        EnableAllButton();
    }
	/// <summary>
	/// Disables only this group's UIButtons directly. Other groups' buttons are left to whichever
	/// ancestor handles LevelManeg_DisableAllButton.
	/// </summary>
	void DisableAllButton()
	{
		for(int i=0 ; i<LittleLevels.Length ; i++)
		{
			UIButton btn = LittleLevels[i].GetComponent<UIButton>();
			if(btn)
			{
				btn.controlIsEnabled = false;
			}
		}
        // SendMessageUpwards also reaches this object itself before its parents.
        SendMessageUpwards("LevelManeg_DisableAllButton");
	}
	void EnableAllButton()
	{
		for(int i=0 ; i<LittleLevels.Length ; i++)
		{
			UIButton btn = LittleLevels[i].GetComponent<UIButton>();
			if(btn)
			{
				btn.controlIsEnabled = true;
			}
		}
        SendMessageUpwards("LevelManeg_EnableAllButton");
	}
	// Update is called once per frame
	void Update () {
		// Runs only when the group is current. It re-greys unreached buttons every frame and, once
		// bought, raises _isUser.
		if(mCurrentLevel == SelfLevel)
		{
				SetBtnState(0);
				
				if(isLock == false)
				{
					if(_isUser < 1.0f)
					{
						for(int i=0 ; i<LittleLevels.Length ; i++)
						{
							// The field grows by 0.001 for each material, not once per frame, so
							// slots within a frame get slightly different values. With eight
							// levels it rises 0.008 per frame: from 0.5, about 63 frames to pass
							// 1.0. The last pass can end a little above 1.0.
							LittleLevels[i].renderer.material.SetFloat("_isUser",_isUser+=0.001f);
							
						}
						
					}
				}
		}
	}
	
	/// <summary>
	/// Count is not read. The body repeats the unreached-level pass from Start.
	/// </summary>
	void SetBtnState(int Count)
	{
		
		for(int i=0 ; i<8 ; i++)
		{
			if(((SelfLevel*10)+(i+1)) > MaxLevel)
			{
				UIButton btn = LittleLevels[i].GetComponent<UIButton>();
			if (btn)
			{
				btn.SetState(2);
			}			
			}
			
		}
		
	}
	
	void SetLevel(int CurrentLevel)
	{
		
		// Adds one, so a zero-based index from the caller matches the one-based SelfLevel.
		// SetLevel(2) selects group 3.
		mCurrentLevel = CurrentLevel + 1;
	}
	
	void LittleLevelEvent_1()
	{
		
		
		// Level SelfLevel*10+1 not yet reached: show the tip dialog instead of starting.
		if(((SelfLevel*10)+1) > MaxLevel)
		{
			GameObject go  = (GameObject)Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]);
            go.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
            go.GetComponent<Dialog>().Text = StringTable.LittleLevelTip[PlayerPrefs.GetInt("Language")];
            go.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
            go.GetComponent<Dialog>().Mode = (int)Dialog.DialogMode.PERFORMANCE;
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
			DisableAllButton();
		}
		else
		{
		Tool tool = new Tool();
  
		// These PlayerPrefs values carry the choice to the next scene. "Level" holds the group and
		// "chip" holds the slot number.
		PlayerPrefs.SetInt("ChallengeMode",0);
		PlayerPrefs.SetInt("Level", SelfLevel);
		PlayerPrefs.SetInt("chip", 1);

		
		// Column 0 of the group's levelMode row is stored. A value of 1 opens SecondDialog; any
		// other value opens the mystical variant.
		PlayerPrefs.SetInt("LevelMode",tool.levelMode[SelfLevel-1,0]);
		GameObject goObject;
		if(tool.levelMode[SelfLevel-1,0] == 1)
		{
			goObject = (GameObject)Instantiate(SecondDialog);
		}
		else
		{
			goObject = (GameObject)Instantiate(SecondDialog_Mystical );
		}
		
		// The small-level dialog reports back to this object, which then receives OnAccept.
		goObject.GetComponent<DialogSmallLevel>().scriptWithMethodlToInvoke = gameObject;
		goObject.transform.parent = transform;
		goObject.transform.localScale = Vector3.one;
	
		DisableAllButton();
		}
	}
	/// <summary>
	/// Always re-enables buttons. Only the OK ID creates the language-specific loading object and
	/// sets its target scene to "PlayScene".
	/// </summary>
	void OnAccept(int ID)
	{
		if (ID == DialogSmallLevel.ID_OK) {
			GameObject goLoading = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language",0)]);
			goLoading.GetComponentInChildren<AnimationEvent>().SceneName = "PlayScene";
		}
		EnableAllButton();
	}
	/// <summary>
	/// Same flow as LittleLevelEvent_1 for slot 2, reading levelMode column 1.
	/// </summary>
	void LittleLevelEvent_2()
	{
		
		if(((SelfLevel*10)+2) > MaxLevel)
		{
			GameObject go  = (GameObject)Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]);
            go.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
            go.GetComponent<Dialog>().Text = StringTable.LittleLevelTip[PlayerPrefs.GetInt("Language")];
            go.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
            go.GetComponent<Dialog>().Mode = (int)Dialog.DialogMode.PERFORMANCE;
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
			DisableAllButton();
		}
		else
		{
		
		Tool tool = new Tool();

		
		PlayerPrefs.SetInt("ChallengeMode",0);
		PlayerPrefs.SetInt("Level", SelfLevel);
		PlayerPrefs.SetInt("chip", 2);
		
		PlayerPrefs.SetInt("LevelMode",tool.levelMode[SelfLevel-1,1]);
			GameObject goObject;
		if(tool.levelMode[SelfLevel-1,1] == 1)
		{
			goObject = (GameObject)Instantiate(SecondDialog);
		}
		else
		{
			goObject = (GameObject)Instantiate(SecondDialog_Mystical );
		}
		
		goObject.GetComponent<DialogSmallLevel>().scriptWithMethodlToInvoke = gameObject;
		goObject.transform.parent = transform;
		goObject.transform.localScale = Vector3.one;

		DisableAllButton();

		}
	}
	/// <summary>
	/// Same flow for slot 3, reading levelMode column 2.
	/// </summary>
	void LittleLevelEvent_3()
	{
		
		if(((SelfLevel*10)+3) > MaxLevel)
		{
			GameObject go  = (GameObject)Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]);
            go.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
            go.GetComponent<Dialog>().Text = StringTable.LittleLevelTip[PlayerPrefs.GetInt("Language")];
            go.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
            go.GetComponent<Dialog>().Mode = (int)Dialog.DialogMode.PERFORMANCE;
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
			DisableAllButton();
		}
		else
		{
		
		Tool tool = new Tool();
		
   
		PlayerPrefs.SetInt("ChallengeMode",0);
		PlayerPrefs.SetInt("Level", SelfLevel);
		PlayerPrefs.SetInt("chip", 3);
		
		PlayerPrefs.SetInt("LevelMode",tool.levelMode[SelfLevel-1,2]);

			GameObject goObject;
		if(tool.levelMode[SelfLevel-1,2] == 1)
		{
			goObject = (GameObject)Instantiate(SecondDialog);
		}
		else
		{
			goObject = (GameObject)Instantiate(SecondDialog_Mystical );
		}
		
		goObject.GetComponent<DialogSmallLevel>().scriptWithMethodlToInvoke = gameObject;
		goObject.transform.parent = transform;
		goObject.transform.localScale = Vector3.one;
		
		DisableAllButton();
		}
	}
	/// <summary>
	/// Same flow for slot 4, reading levelMode column 3.
	/// </summary>
	void LittleLevelEvent_4()
	{
		
		if(((SelfLevel*10)+4) > MaxLevel)
		{
			GameObject go  = (GameObject)Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]);
            go.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
            go.GetComponent<Dialog>().Text = StringTable.LittleLevelTip[PlayerPrefs.GetInt("Language")];
            go.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
            go.GetComponent<Dialog>().Mode = (int)Dialog.DialogMode.PERFORMANCE;
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
			DisableAllButton();
		}
		else
		{
		
		Tool tool = new Tool();

        
		PlayerPrefs.SetInt("ChallengeMode",0);
		PlayerPrefs.SetInt("Level", SelfLevel);
		PlayerPrefs.SetInt("chip", 4);

		PlayerPrefs.SetInt("LevelMode",tool.levelMode[SelfLevel-1,3]);
		
		GameObject goObject;
		if(tool.levelMode[SelfLevel-1,3] == 1)
		{
			goObject = (GameObject)Instantiate(SecondDialog);
		}
		else
		{
			goObject = (GameObject)Instantiate(SecondDialog_Mystical );
		}
		
		goObject.GetComponent<DialogSmallLevel>().scriptWithMethodlToInvoke = gameObject;
		goObject.transform.parent = transform;
		goObject.transform.localScale = Vector3.one;

		DisableAllButton();
		}
	}
	/// <summary>
	/// Same flow for slot 5, reading levelMode column 4.
	/// </summary>
	void LittleLevelEvent_5()
	{
		
		if(((SelfLevel*10)+5) > MaxLevel)
		{
			GameObject go  = (GameObject)Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]);
            go.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
            go.GetComponent<Dialog>().Text = StringTable.LittleLevelTip[PlayerPrefs.GetInt("Language")];
            go.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
            go.GetComponent<Dialog>().Mode = (int)Dialog.DialogMode.PERFORMANCE;
			DisableAllButton();
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
		}
		else
		{
		
		Tool tool = new Tool();
		
 
		PlayerPrefs.SetInt("ChallengeMode",0);
		PlayerPrefs.SetInt("Level", SelfLevel);
		PlayerPrefs.SetInt("chip", 5);

		PlayerPrefs.SetInt("LevelMode",tool.levelMode[SelfLevel-1,4]);
		
		
			GameObject goObject;
		if(tool.levelMode[SelfLevel-1,4] == 1)
		{
			goObject = (GameObject)Instantiate(SecondDialog);
		}
		else
		{
			goObject = (GameObject)Instantiate(SecondDialog_Mystical );
		}
		
		goObject.GetComponent<DialogSmallLevel>().scriptWithMethodlToInvoke = gameObject;
		goObject.transform.parent = transform;
		goObject.transform.localScale = Vector3.one;

		DisableAllButton();
		}
	}
	/// <summary>
	/// Same flow for slot 6, reading levelMode column 5.
	/// </summary>
	void LittleLevelEvent_6()
	{
		
		if(((SelfLevel*10)+6) > MaxLevel)
		{
			GameObject go  = (GameObject)Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]);
            go.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
            go.GetComponent<Dialog>().Text = StringTable.LittleLevelTip[PlayerPrefs.GetInt("Language")];
            go.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
            go.GetComponent<Dialog>().Mode = (int)Dialog.DialogMode.PERFORMANCE;
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
			DisableAllButton();
		}
		else
		{
		
		Tool tool = new Tool();
		
      
		PlayerPrefs.SetInt("ChallengeMode",0);
		PlayerPrefs.SetInt("Level", SelfLevel);
		PlayerPrefs.SetInt("chip", 6);

		PlayerPrefs.SetInt("LevelMode",tool.levelMode[SelfLevel-1,5]);
		
		GameObject goObject;
		if(tool.levelMode[SelfLevel-1,5] == 1)
		{
			goObject = (GameObject)Instantiate(SecondDialog);
		}
		else
		{
			goObject = (GameObject)Instantiate(SecondDialog_Mystical );
		}
		
		goObject.GetComponent<DialogSmallLevel>().scriptWithMethodlToInvoke = gameObject;
		goObject.transform.parent = transform;
		goObject.transform.localScale = Vector3.one;

		DisableAllButton();
		}
	}
	/// <summary>
	/// Same flow for slot 7, reading levelMode column 6.
	/// </summary>
	void LittleLevelEvent_7()
	{
		
		if(((SelfLevel*10)+7) > MaxLevel)
		{
			GameObject go  = (GameObject)Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]);
            go.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
            go.GetComponent<Dialog>().Text = StringTable.LittleLevelTip[PlayerPrefs.GetInt("Language")];
            go.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
            go.GetComponent<Dialog>().Mode = (int)Dialog.DialogMode.PERFORMANCE;
			DisableAllButton();
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
		}
		else
		{
		
		
		Tool tool = new Tool();
		
  
		PlayerPrefs.SetInt("ChallengeMode",0);
		PlayerPrefs.SetInt("Level", SelfLevel);
		PlayerPrefs.SetInt("chip", 7);

		PlayerPrefs.SetInt("LevelMode",tool.levelMode[SelfLevel-1,6]);
		
		GameObject goObject;
		if(tool.levelMode[SelfLevel-1,6] == 1)
		{
			goObject = (GameObject)Instantiate(SecondDialog);
		}
		else
		{
			goObject = (GameObject)Instantiate(SecondDialog_Mystical );
		}
		
		goObject.GetComponent<DialogSmallLevel>().scriptWithMethodlToInvoke = gameObject;
		goObject.transform.parent = transform;
		goObject.transform.localScale = Vector3.one;

		DisableAllButton();
		}
	}
	void LittleLevelEvent_8()
	{
		
		if(((SelfLevel*10)+8) > MaxLevel)
		{
			GameObject go  = (GameObject)Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]);
            go.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
            go.GetComponent<Dialog>().Text = StringTable.LittleLevelTip[PlayerPrefs.GetInt("Language")];
            go.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
            go.GetComponent<Dialog>().Mode = (int)Dialog.DialogMode.PERFORMANCE;
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
			DisableAllButton();
		}
		else
		{
		
		
		// Slot 8 writes no LevelMode, so the last stored value remains, and it always opens
		// SecondDialog.
		PlayerPrefs.SetInt("ChallengeMode",0);
		PlayerPrefs.SetInt("Level", SelfLevel);
		PlayerPrefs.SetInt("chip", 8);
		
		GameObject goObject = (GameObject)Instantiate(SecondDialog);
		goObject.GetComponent<DialogSmallLevel>().scriptWithMethodlToInvoke = gameObject;
		goObject.transform.parent = transform;
		goObject.transform.localScale = Vector3.one;

		DisableAllButton();
		}
	}
	/// <summary>
	/// True only when all eight levels of the group have GameGrade 3 or more. A missing key reads
	/// as 0, so one unplayed level returns false at once.
	/// </summary>
	private bool isGrade()
	{
		
		int grade=0;
		for(int i=0;i<8;i++)
		{
			grade = PlayerPrefs.GetInt("GameGrade"+((SelfLevel*10)+ (i+1)));
			
			 if(grade< 3)
			{return false;}
			
	}
		
			return true;
	}
	void LittleLevelEvent_9()
	{
		
		
		   	// The grade check runs before the reach check, so a group without full grades gets the
		   	// TipMystical text even when level SelfLevel*10+9 is reached.
		   	if(isGrade() == false)
			{
				GameObject go  = (GameObject)Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]);
            go.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
            go.GetComponent<Dialog>().Text = StringTable.TipMystical[PlayerPrefs.GetInt("Language")];
            go.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
			go.GetComponent<Dialog>().Mode = (int)Dialog.DialogMode.PERFORMANCE;
            go.transform.parent = transform;
			go.transform.localScale = Vector3.one;
			DisableAllButton();
			return;
			}
		if(((SelfLevel*10)+9) > MaxLevel)
		{
			GameObject go  = (GameObject)Instantiate(DialogPrefab[PlayerPrefs.GetInt("Language")]);
            go.GetComponent<ObjectMove>().AddTarger(new Vector3(0, 0, -5));
            go.GetComponent<Dialog>().Text = StringTable.LittleLevelTip[PlayerPrefs.GetInt("Language")];
            go.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
            go.GetComponent<Dialog>().Mode = (int)Dialog.DialogMode.PERFORMANCE;
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
			DisableAllButton();
		}
		else
		{
		
		Tool tool = new Tool();
		
 
		PlayerPrefs.SetInt("ChallengeMode",0);
		PlayerPrefs.SetInt("Level", SelfLevel);
		PlayerPrefs.SetInt("chip", 9);

		// Slot 9 reads levelMode column 8. It writes chip 9, which differs from the 8 that
		// LevelRelic checks for.
		PlayerPrefs.SetInt("LevelMode",tool.levelMode[SelfLevel-1,8]);
		
		GameObject goObject;
		if(tool.levelMode[SelfLevel-1,8] == 1)
		{
			goObject = (GameObject)Instantiate(SecondDialog);
		}
		else
		{
			goObject = (GameObject)Instantiate(SecondDialog_Mystical );
		}
		
		goObject.GetComponent<DialogSmallLevel>().scriptWithMethodlToInvoke = gameObject;
		goObject.transform.parent = transform;
		goObject.transform.localScale = Vector3.one;

		DisableAllButton();
		}
	}
}
