/*
 * Runs a loading screen: shows a random tip, changes it every 10 seconds or on a click, and reacts
 * to animation events. Start turns off the camera's UIManager. An event value of 1 starts loading
 * SceneName in the background. An event value of -1 destroys the parent and turns UIManager back
 * on.
 */
using UnityEngine;

public class AnimationEvent : MonoBehaviour {
	
	public	string	SceneName;	//要转换到的场景名称
	public	GameObject Word;
	
	private	float t;	//计时器
	private int Index;
	void Start () {
		if (Word) {//判断小提示是否存在
			Word.renderer.material.color = Color.white;
			// Random.Range with int arguments excludes 40, so the tip index is 0–39 in the row for
			// the saved language, which defaults to 0.
			Word.GetComponent<TextMesh>().text = StringTable.tips[PlayerPrefs.GetInt("Language"),Random.Range(0,40)];
		}
		Camera.mainCamera.GetComponent<UIManager>().enabled = false;	//关闭相机上的菜单控制
	}

	
	void Update () {
		t += Time.deltaTime;//计时器
		if (t > 10 || Input.GetMouseButtonDown(0)) {	//10秒,或点击一下屏幕，重新切词
			t =0;
			if (Word) {
				Word.GetComponent<TextMesh>().text = StringTable.tips[PlayerPrefs.GetInt("Language"),Random.Range(0,40)];
			}
		}
	}
	
	/// <summary>
	/// Values is the integer sent by the animation event, and values other than 1 and -1 do
	/// nothing.
	/// </summary>
	public void LoadAnimationFinish(int Values){	
		switch (Values) {
		case 1:	//载入场景动画播放完毕
			AnimationFinish();
			transform.localScale = Vector3.one;
			AndroidPlugin.ShowHideAdBanner(true,false);//下了主菜单之后显示广告
			print ("AndroidPlugin.ShowHideAdBanner(true)");
			break;
		case -1://退出场景动画播放完毕
			Destroy (transform.parent.gameObject);
			Camera.mainCamera.GetComponent<UIManager>().enabled = true;	//打开菜单控制
			AndroidPlugin.ShowHideAdBanner(false,false);//关闭广告
			print ("AndroidPlugin.ShowHideAdBanner(false)");
			break;
		}
		
	}
	//加载动画播放完毕	开始加载下一个场景
	public void AnimationFinish () {

		Application.backgroundLoadingPriority = ThreadPriority.Low;//设置场景为低优先级，防止卡顿
		Application.LoadLevelAsync(SceneName); //异步加载场景
	}
	//离开主菜单播放的动画
	public void UnLoadAnimationFinish(){	//离开动画播放完毕
		
		// LoadAnimation is looked up among the parent's children, so it must sit under the same
		// parent as this object.
		transform.parent.GetComponentInChildren<LoadAnimation>().Step = -1;			//设置动画播放速度
		
		transform.parent.GetComponentInChildren<LoadAnimation>().enabled = true;	//开启动画播放
		Camera.mainCamera.GetComponent<UIManager>().enabled = true;	//打开菜单控制
		
	}
}
