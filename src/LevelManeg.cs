/*
 * Start sends SetLevel down this object's tree, using an index taken from the saved MaxLevel and
 * capped at 6. The other methods switch every AllButton entry on or off, or spawn the Loading
 * prefab picked by the saved Language and aim it at GlodExchange.
 */
using UnityEngine;

public class LevelManeg : MonoBehaviour {
	public GameObject[] AllButton;
	public GameObject[] Loading;
	//告诉各个大关物体当前显示哪一关：玩家已到达的那一关
	void Start () {
		// With no saved value, 11/10-1 gives 0; a MaxLevel of 35 gives 2.
		int CurrentLevel = PlayerPrefs.GetInt("MaxLevel",11)/10 - 1;
		BroadcastMessage("SetLevel",Mathf.Min(CurrentLevel,6));
	}
	
	void LevelManeg_DisableAllButton()
	{
		for(int i=0 ; i<AllButton.Length ; i++)
		{
			AllButton[i].GetComponent<UIButton>().controlIsEnabled = false;
		}
	}
	void LevelManeg_EnableAllButton()
	{
		for(int i=0 ; i<AllButton.Length ; i++)
		{
			AllButton[i].GetComponent<UIButton>().controlIsEnabled = true;
		}
	}
	void GlodExchange()
	{
		GameObject goLoading = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language")]);
		goLoading.GetComponentInChildren<Ganeral_Event>().SceneName = "GlodExchange";
	}
}
