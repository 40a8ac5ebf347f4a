using UnityEngine;

public class Ganeral_Event : MonoBehaviour {
	public	string	SceneName;	//要加载的场景名称
	// Use this for initialization
	void Start () {
		// Menu input stays off until another script re-enables it.
		Camera.mainCamera.GetComponent<UIManager>().enabled = false;	//关闭相机上的菜单控制
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//加载动画播放完毕事件	开始加载下一个场景
	void LoadAnimationFinish () {
		// The priority is set before the async load so that the load uses it.
		Application.backgroundLoadingPriority = ThreadPriority.Low;//设置场景为低优先级，防止卡顿
		Application.LoadLevelAsync(SceneName); //异步加载场景
	}
}
