using UnityEngine;

/// <summary>
/// Guide dialog that removes itself through KillMe. Based on the shortTime, move and kill4Second
/// flags, Disappear and Disappear4Second decide whether to destroy it, shift it, or also raise a
/// Diamond_core finish flag.
/// </summary>
public class GuideDialogCtrl : MonoBehaviour {
	
	public bool move;
	public bool shortTime;
	public bool kill4Second;
	
	void Start () {
		
	}
	
	void Update () {
	
	}
	
	public void KillMe()
	{
		Destroy(gameObject);
	}
	
	private void Disappear()
	{
		if(shortTime) 
		{
			KillMe();
		}
		// Move still runs after KillMe, because Destroy takes effect only at the end of the frame.
		if(move)
		{
			Move();	
		}
	}
	
	private void Disappear4Second()
	{
		if(shortTime) 
		{
			KillMe();
			Bejeweled.Diamond_core.dialogDisappear = true;
		}
		else if(kill4Second)
		{
			KillMe();
			Bejeweled.Diamond_core.bossGuideFinish = true;
		}
	}
	
	
	private void Move()
	{
		
		transform.localPosition = new Vector3(-2f,-27f,-2f);
		
	}
}
