using UnityEngine;

/// <summary>
/// Puts text into the child TextMesh on Start. StartOK unpauses the game through
/// Bejeweled.pausegame and Diamond_core.SetGamePause(false), then destroys the dialog.
/// </summary>
public class TipDialogCtrl : MonoBehaviour {
	
	public string text;
	
	public DiamondCore Diamond_core;
	
	void Start () {
		
		GetComponentInChildren<TextMesh>().text = text;

	}
	
	void Update () {
	
	}
	
	private void StartOK()
	{
		Bejeweled.pausegame = false;
		Diamond_core.SetGamePause(false);
		KillMe();
	}
	
	private void KillMe()
	{
		Destroy(gameObject);
	}
}
