/*
 * Fills a statistics screen and offers a way back. Start writes best depth, best record, max
 * combo, item use and play time into five right-hand TextMesh labels. It then tints the title and
 * five left/right label pairs, so both label arrays need at least five entries.
 */
using UnityEngine;

public class Reward_Main : MonoBehaviour {
	public GameObject[] Loading;
	
	public GameObject gameDataTitle;		// 游戏数据标题(and Texture)
	public GameObject[] leftWord;			// 左侧文字(and Texture)
	public GameObject[] rightWord;			// 右侧数字(and Texture)
	
	public Color gameDataTitleColor = new Color(0.3294118f,0.9490197f,0.5294118f);
	public Color leftColor = new Color(0.6235294f,0.7529413f,0.8000003f);
	public Color rightColor = new Color(0.8392158f,0.8000003f,0.7372551f);
	
	void Start () {
		
		rightWord[0].GetComponent<TextMesh>().text = ""+ PlayerPrefs.GetInt("BastDepth")+"M";
		rightWord[1].GetComponent<TextMesh>().text = ""+ PlayerPrefs.GetInt("BastRecord");
		rightWord[2].GetComponent<TextMesh>().text = ""+ PlayerPrefs.GetInt("MaxCombo");
		rightWord[3].GetComponent<TextMesh>().text = ""+ PlayerPrefs.GetInt("ItemUse");
		// The time is shown as minutes:seconds without padding, so 125 seconds reads "2:5".
		rightWord[4].GetComponent<TextMesh>().text = ""+ AndroidPlugin.GetGameTime() / 60 + ":" + AndroidPlugin.GetGameTime() % 60;
		
		gameDataTitle.renderer.material.color = gameDataTitleColor;
		
		for(int i = 0;i < 5;i++) {
			leftWord[i].renderer.material.color = leftColor;
			rightWord[i].renderer.material.color = rightColor;
		}
		
	}
	
	void Update () {
		
	}
	
	public void Back() {
		// Returns to whichever scene was last stored in BackTo, for example "GUI_1" from
		// PauseCtrol.OnGlodCharge.
		string backTo = PlayerPrefs.GetString("BackTo");
		GameObject tGameObject = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language")]);
		tGameObject.GetComponentInChildren<Ganeral_Event>().SceneName = backTo;
	}
}
