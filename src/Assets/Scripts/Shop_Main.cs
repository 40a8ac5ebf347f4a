/*
 * Shop screen navigation. Both methods spawn the loading prefab for the stored language and give
 * it a target scene: the stored BackTo scene or "GlodExchange".
 */
using UnityEngine;

// 商店主脚本
public class Shop_Main : MonoBehaviour {
	public GameObject[] Loading;
	
	void Start () {
	}
	
	void Update () {
		
	}
	
	public void Back() {
		GameObject tGameObject = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language")]);
		tGameObject.GetComponentInChildren<Ganeral_Event>().SceneName = PlayerPrefs.GetString("BackTo");
	}
	
	public void Exchange() {
		GameObject tGameObject = (GameObject)Instantiate(Loading[PlayerPrefs.GetInt("Language")]);
		tGameObject.GetComponentInChildren<Ganeral_Event>().SceneName = "GlodExchange";
	}
}
