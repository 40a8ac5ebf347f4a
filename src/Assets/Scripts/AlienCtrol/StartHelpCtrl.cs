/*
 * Picks three child textures for a start-help screen from the saved language and the help type;
 * StartOK sets Bejeweled.StartHelpFlag and destroys the object.
 */
using UnityEngine;

public class StartHelpCtrl : MonoBehaviour {
	public Texture[] TextureArray;
	public int startHelpType;
	// Use this for initialization
	void Start () {
		int language = PlayerPrefs.GetInt("Language");
		// Each help type owns five slots, so type 1 with language 1 gives left 6, right 8 and
		// black 9.
		startHelpType = startHelpType*5;
		transform.FindChild("StartLeft").renderer.material.mainTexture = TextureArray[language+startHelpType];
		transform.FindChild("StartRight").renderer.material.mainTexture = TextureArray[language+2+startHelpType];
		transform.FindChild("StartBlack").renderer.material.mainTexture = TextureArray[4+startHelpType];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void StartOK()
	{
		Bejeweled.StartHelpFlag = true;
		KillMe();
	}
	
	void KillMe()
	{
		Destroy(gameObject);
	}
}
