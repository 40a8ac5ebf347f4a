/*
 * Fills the sub-level panel from saved prefs for the level picked by Level and chip: stars, target
 * depth, best time and max combo. It also stores that level's LevelMode. ClickStart and ClickBack
 * send ID_OK or ID_NO through methodName, then destroy the panel.
 */
using UnityEngine;
//*************本文件功能说明******************
// 控制文件（DialogSmallLevel）是托管在子关卡选择面板上
//********************************************
public class DialogSmallLevel : MonoBehaviour {
	
	public 	const		int	ID_OK = 0;
	public	const		int	ID_NO = 1;
	
	public	GameObject	scriptWithMethodlToInvoke;  	//传递过来的载体脚本
	public	string		methodName;    					//传递过来的方法
	public GameObject 	TargetDigit;//显示要通的关数
	public	Color		TargetDigitColor;
	public	GameObject[] Basttime;//当前关卡玩家的最佳时间
	public	GameObject[] MaxCombo;//当前关卡玩家最大连击数
	public  GameObject 	General;//当时非挑战关卡时，做的一个位置调整
	public	GameObject 	Star;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt("GameSound") == 0) {
			transform.GetComponent<AudioSource>().Play();	
		}else {
			transform.GetComponent<AudioSource>().Stop();
		}
		int	mLevel = PlayerPrefs.GetInt("Level",1);
		int	chip   = PlayerPrefs.GetInt("chip",1);
		
		// For example, Level 2 and chip 3 give 23, and keys such as GameGrade23 use this number.
		int levelId = mLevel * 10 + chip;
		int	mGrade = PlayerPrefs.GetInt("GameGrade"+levelId);
		
		Star.GetComponent<Star>().SetGrade(mGrade);
		
		int Language = PlayerPrefs.GetInt("Language");
		
		Tool tool = new Tool();
		
		
		// The Tool tables count from zero, so Level and chip, which default to 1, are each lowered
		// by one.
		PlayerPrefs.SetInt("LevelMode",tool.levelMode[mLevel-1,chip-1]);
		
		print ("LevelMode="+tool.levelMode[mLevel-1,chip-1]);
		
		
		// Chip 8 and any chip above 9 take the else branch. All other chips show a target.
		if (chip < 8 || chip == 9) {//判断是否为挑战关卡
			if (tool.levelMode [mLevel - 1, chip - 1] == 1) {//判断该关卡为水火模式
				// Mode 1 reads its target from digData. Any other mode reads column 0 of
				// monsterData. Both are picked through levelDiffcultyNum.
				TargetDigit.GetComponent<TargetDepth> ().SetScore (tool.digData [tool.levelDiffcultyNum [mLevel - 1, chip - 1]]);
			} else {//该万圣窟模式
				TargetDigit.GetComponent<TargetDepth> ().SetScore (tool.monsterData [tool.levelDiffcultyNum [mLevel - 1, chip - 1], 0]);
			}
		} else {//当不是挑战关卡时，调整位置
			// Scaling by zero hides General but keeps the object.
			General.transform.localScale *=0;
		}
		
		MaxCombo[0].GetComponent<TextMesh>().text = StringTable.MaxCombo[Language];
		Basttime[0].GetComponent<TextMesh>().text = StringTable.Besttime[Language];
		
		// If either key is missing, both fields show placeholders.
		if(!PlayerPrefs.HasKey("GameTime"+levelId)||!PlayerPrefs.HasKey("MaxCombo"+levelId)){
			Basttime[1].GetComponent<TextMesh>().text  = "--'--\"";
			MaxCombo[1].GetComponent<TextMesh>().text  = "-----";
		}else {
			int	BasttimeS = PlayerPrefs.GetInt("GameTime"+levelId);
			// For example, 125 seconds gives 2 minutes and 5 seconds, shown as 2'5" without zero
			// padding.
			int minutes = BasttimeS/60;
			int seconds = BasttimeS%60;
			Basttime[1].GetComponent<TextMesh>().text	= minutes + "'" + seconds + "\"";
			MaxCombo[1].GetComponent<TextMesh>().text	= "X" + PlayerPrefs.GetInt("MaxCombo"+levelId);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void ClickStart(){	//点击“开始”事件
		
		if (scriptWithMethodlToInvoke){
			scriptWithMethodlToInvoke.SendMessage(methodName, ID_OK);
		}
		
		Destroy (gameObject);
	}
	
	void ClickBack(){	//点击“返回”事件
		
		if (scriptWithMethodlToInvoke){
			scriptWithMethodlToInvoke.SendMessage(methodName, ID_NO);				 
		}
		
		Destroy (gameObject);
	}
}
