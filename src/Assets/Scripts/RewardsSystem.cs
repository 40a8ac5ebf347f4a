/*
 * Shows ten achievements, each with four ascending tier thresholds in Rewards_Array. Coins are
 * paid once per newly reached tier, and overall completion is stored. Treaty runs at Start. For
 * achievement i it reads progress from "Rewards"+i and the highest tier already paid from
 * "Rewards_Flag"+i, then sets the ring texture and button state and adds coins. Update reapplies
 * BtnState every frame. The per-achievement methods call ShowDialog with the achievement row, a
 * local position and a prefab index to explain the current tier.
 */
using UnityEngine;

public class RewardsSystem : MonoBehaviour {
	enum REWARDS{
		FLAM 				= 0,
		SWIRL 				= 1,
		SIEVE 				= 2,
		LIGHTNING 			= 3,
		SWORD 				= 4,
		CHEST 				= 5,
		GEM 				= 6
	}
	/// <summary>
	/// Must equal the row count of Rewards_Array and fit Rewards and BtnState, which hold 10.
	/// </summary>
	private int REWARDSNUM 	= 10;
	
	/// <summary>
	/// Rows are achievements and columns are thresholds for tiers 1 to 4. The first seven rows
	/// follow the REWARDS enum order, and the last three are reached through StringTable.REWARDS.
	/// </summary>
	public static int[,] Rewards_Array = {
		{50,250,1000,5000},						// Flam
		{10,50,200,1000},						// Swirl
		{10,25,100,500},						// Sieve
		{20,30,40,50},							// Lightning
		{5,10,15,25},							// Sword
		{250,1000,3000,5000},					// Chest
		{100,500,1000,3000},					// Gem
		
		{10000,50000,100000,500000},			// Kakon
		{10,50,100,500},						// Speed
		{10,50,100,500},						// Car
	};
	
	public Texture[] Glory;
	public GameObject[] Rewards;
#region structure 提示框	
	public GameObject[] DialogExplain;
	public GameObject prefbaExpalain;
#endregion	
	private int[] BtnState = new int[10];
	
	void Start () {
		Treaty();
	}

	void Update () {
		UpdateBtn();
	}
	
	private void UpdateBtn() {
		for(int i = 0;i < REWARDSNUM;i++) {
			Rewards[i].GetComponentInChildren<UIRadioBtn>().SetState(BtnState[i]);
		}
	}
	
	// 约定
	public void Treaty() {
		int count = 0;
		int cion = PlayerPrefs.GetInt("Coin");
		for(int i = 0;i < REWARDSNUM;i++) {
			int Number = PlayerPrefs.GetInt("Rewards"+i,0);
			int bRewards = PlayerPrefs.GetInt("Rewards_Flag"+i,0);
			
			// The ring is visible and the button is in state 1 by default. Any tier reached
			// changes BtnState to 0.
			Rewards[i].transform.Find("ring").renderer.enabled = true;
			Rewards[i].GetComponentInChildren<UIRadioBtn>().SetState(1);
			BtnState[i] = 1;
			
			// The tier ranges do not overlap, so at most one block runs, and count gains the tier
			// number. Example: Flam progress 300 with flag 0 falls in [250,1000), which is tier 2.
			// The ring is hidden, the flag becomes 2, 2000 coins are added, and tier 1's 1000 is
			// never paid.
			if(Number >= Rewards_Array[i,0] && Number < Rewards_Array[i,1]) {
				Rewards[i].transform.Find("ring").renderer.material.SetTexture("_MainTex",Glory[0]);
				BtnState[i] = 0;
				if(bRewards < 1) {
					PlayerPrefs.SetInt("Rewards_Flag"+i,1);
					cion += 1000;
				}
				count += 1;
			}
			if(Number >= Rewards_Array[i,1] && Number < Rewards_Array[i,2]) {
				Rewards[i].transform.Find("ring").renderer.enabled = false;
				BtnState[i] = 0;
				if(bRewards < 2) {
					PlayerPrefs.SetInt("Rewards_Flag"+i,2);
					cion += 2000;
				}
				count += 2;
			}
			if(Number >= Rewards_Array[i,2] && Number < Rewards_Array[i,3]) {
				Rewards[i].transform.Find("ring").renderer.material.SetTexture("_MainTex",Glory[1]);
				BtnState[i] = 0;
				if(bRewards < 3) {
					PlayerPrefs.SetInt("Rewards_Flag"+i,3);
					cion += 5000;
				}
				count += 3;
			}
			if(Number >= Rewards_Array[i,3]) {
				Rewards[i].transform.Find("ring").renderer.material.SetTexture("_MainTex",Glory[2]);
				BtnState[i] = 0;
				if(bRewards < 4) {
					PlayerPrefs.SetInt("Rewards_Flag"+i,4);
					cion += 10000;
				}
				count += 4;
			}
		}
		UpdateBtn();
		// The maximum is 40 points (10 achievements × 4). Example: count 10 gives 25, and the cast
		// truncates any fraction.
		float value = (count / (REWARDSNUM * 4.0f)) * 100;
		PlayerPrefs.SetInt("Rewards_Finish_Percent",(int)value);
		PlayerPrefs.SetInt("Coin",cion);
	}
	
	public void Chest() {
		ShowDialog((int)REWARDS.CHEST,new Vector3(2.224032f,0.1f,-2f),1);
	}
	
	public void Flam() {
		ShowDialog((int)REWARDS.FLAM,new Vector3(1.234032f,0.07f,-2f),1);
	}
	
	public void Swirl() {
		ShowDialog((int)REWARDS.SWIRL,new Vector3(1.674032f,0.8100001f,-2f),1);
	}
	
	public void Sivev() {
		ShowDialog((int)REWARDS.SIEVE,new Vector3(0.3540319f,-0.93f,-2f),0);
	}
	
	public void Linghting() {
		ShowDialog((int)REWARDS.LIGHTNING,new Vector3(1.714032f,-1.2f,-2f),0);
	}
	
	public void Sword() {
		ShowDialog((int)REWARDS.SWORD,new Vector3(1.214032f,-0.34f,-2f),0);
	}
	
	// 宝石
	public void Gem() {
		ShowDialog((int)REWARDS.GEM,new Vector3(0.4140317f,0.62f,-2f),1);
	}
	
	// 怪物图鉴
	public void Kakon() {
		ShowDialog((int)StringTable.REWARDS.KAKON,new Vector3(3.064032f,-0.96f,-2f),0);
	}
	
	// 速攻
	public void Speed() {
		ShowDialog((int)StringTable.REWARDS.SPEED,new Vector3(2.314032f,-0.42f,-2f),0);
	}
	
	// 魔法战车
	public void Car() {
		ShowDialog((int)StringTable.REWARDS.CAR,new Vector3(3.084032f,0.56f,-2f),1);
	}
	
	/// <summary>
	/// A non-zero Position is read as local to this object. Vector3.zero instead places the popup
	/// at the mouse, converted through the main camera. The text comes from the language, the
	/// achievement and its stored tier (0 to 4). Index picks the prefab.
	/// </summary>
	public void ShowDialog(int Number,Vector3 Position,int Index) {
		if(Position != Vector3.zero) {
			Camera mCamera = Camera.mainCamera;
			
			GameObject tPrefab = (GameObject)Instantiate(DialogExplain[Index]);
			tPrefab.transform.parent = transform;
			tPrefab.transform.position = transform.TransformPoint(Position);
			tPrefab.transform.Translate(Vector3.back);
			tPrefab.transform.localScale = Vector3.one;
#region 修改文本信息,获得当前语言等级
			int language = PlayerPrefs.GetInt("Language");
			int state = PlayerPrefs.GetInt("Rewards_Flag" + Number);
			tPrefab.GetComponent<DialogExplain>().Text = StringTable.RewardExpain[language,Number,state];
#endregion
		}
		else {
			Camera mCamera = Camera.mainCamera;
			
			GameObject tPrefab = (GameObject)Instantiate(DialogExplain[Index]);
			tPrefab.transform.parent = transform;
			tPrefab.transform.position = mCamera.ScreenToWorldPoint(Input.mousePosition) - Vector3.back * 2f;
			tPrefab.transform.Translate(Vector3.back);
			tPrefab.transform.localScale = Vector3.one;
#region 修改文本信息,获得当前语言等级
			int language = PlayerPrefs.GetInt("Language");
			int state = PlayerPrefs.GetInt("Rewards_Flag" + Number);
			tPrefab.GetComponent<DialogExplain>().Text = StringTable.RewardExpain[language,Number,state];
#endregion
		}
	}
}
