/*
 * Shows a time label, then on KillMe adds TimeState time through Bejeweled.Diamond_core, spawns an
 * explosion that flies to Bejeweled.powerEndPosition and destroys itself.
 */
using UnityEngine;

public class PlusTimeCtrl : MonoBehaviour {
	public GameObject PowergemsExplodePrefab2;
	public Texture[] TextureArray;
	public int TimeState;
	
	private int language;
	// Use this for initialization
	void Start () {
		language = PlayerPrefs.GetInt("Language");
		// Each TimeState has two slots, one per language, so TimeState 2 with language 1 uses slot
		// 3.
		transform.FindChild("Time").renderer.material.mainTexture = TextureArray[(TimeState-1)*2+language];
		if(TimeState > 1)
		{
			transform.FindChild("Time").localScale = new Vector3(385,136,1);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void KillMe() {
		Bejeweled.Diamond_core.SetAddTime(TimeState);
		GameObject ExplodePower = (GameObject)Instantiate(PowergemsExplodePrefab2,transform.position,Quaternion.identity);
		ExplodePower.GetComponent<Fly>().AddTarger(Bejeweled.powerEndPosition);
		Destroy(gameObject);
	}
}
