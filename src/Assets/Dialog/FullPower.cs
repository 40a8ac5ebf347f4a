/*
 * Handles the full-power button. During the level 2 guide, ClickFullPower shows a guide dialog
 * once; otherwise it sets Bejeweled.needToClearLine to 1 and plays its Animation. SoilBoom raises
 * the cleared-line count step by step, and KillMe destroys the object once that count exceeds
 * Diamond_core.fallGroundLineNum. play is the dialog's cancel callback that restores input.
 */
using UnityEngine;

public class FullPower : MonoBehaviour {
	
	/// <summary>
	/// Starts at 1 and SoilBoom pre-increments it, so the first SoilBoom sets needToClearLine to 2.
	/// </summary>
	private int boomLineNum = 1;

	public GameObject DialogPrefab;

	private bool hasClick = false;

	void Start () {
	}
	
	void Update () {
	}

	private void ClickFullPower()
	{
		if(Bejeweled.Diamond_core.isGuideing && !Bejeweled.Diamond_core.firstMonsterBoss && PlayerPrefs.GetInt("Level",1) == 2 && PlayerPrefs.GetInt("chip",1) == 1)
		{
			// hasClick prevents a second dialog from spawning until play clears it.
			if(!hasClick)
			{
				hasClick = true;
				GameObject guideDialogGameObject = (GameObject)Instantiate(DialogPrefab);
				guideDialogGameObject.transform.localPosition = new Vector3(8f,5f,-5f);
				guideDialogGameObject.GetComponent<Dialog>().Target = new Vector3(8f,5f,-5f);
				guideDialogGameObject.GetComponent<ObjectMove>().AddTarger(new Vector3(8f,-12f,-5f));
				guideDialogGameObject.GetComponent<Dialog>().Text = StringTable.monsterGuideFallGround[PlayerPrefs.GetInt("Language"),0];
				guideDialogGameObject.GetComponent<Dialog>().Mode = (int)Dialog.DialogMode.PERFORMANCE;
				guideDialogGameObject.GetComponent<Dialog>().ScriptWithMethodToInvoke = gameObject;
				guideDialogGameObject.GetComponent<Dialog>().Metoth_Cancel = "play";
				guideDialogGameObject.transform.localScale = new Vector3(5,5,1);
				// The board buttons and Diamond_core.isAccept stay off until the dialog calls
				// play.
				GameObject.Find("MenuSystem/GameUI/Diamond/BlackGroud").GetComponent<ButtonCtrl>().DisableButton();
				Bejeweled.Diamond_core.isAccept = false;
			}
		}
		else
		{
			if(Bejeweled.Diamond_core.isGuideing && Bejeweled.Diamond_core.firstMonsterBoss)
			{
				Bejeweled.Diamond_core.SetMonsterGuideFinish();
			}
			Bejeweled.needToClearLine = 1;
	    	GetComponent<Animation>().Play();
		}
	}
	
	private void SoilBoom()
	{
		boomLineNum ++;
		Bejeweled.needToClearLine = boomLineNum;
	}
	
	private void KillMe()
	{
		// With fallGroundLineNum 3, the object survives until boomLineNum reaches 4, which takes
		// three SoilBoom calls.
		if(boomLineNum > Bejeweled.Diamond_core.fallGroundLineNum)
			Destroy(gameObject);
	}
	
	private void play()
	{
		Bejeweled.Diamond_core.isAccept = true;
		hasClick = false;
		GameObject.Find("MenuSystem/GameUI/Diamond/BlackGroud").GetComponent<ButtonCtrl>().EnableButton();
	}
}
