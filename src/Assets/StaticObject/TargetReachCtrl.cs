/*
 * Runs the level start banner. Start picks textures from TextureArray by language and TargetType.
 * Type 0 shows a three-digit target depth whose rolling number sprites settle one by one; types 1
 * to 3 show a tip text instead, and type 1 also spawns a flying relic. Update counts lifeTime
 * down, and at zero KillMe re-enables the board buttons, starts the game through
 * Diamond_core.SetGameBegin and sets Bejeweled.GameBeginFlag. The other public and private methods
 * swap the ready picture, start the digit roll or play sounds when called.
 */
using UnityEngine;

public class TargetReachCtrl : MonoBehaviour {
	
	private DiamondCore Diamond_core;
	
	public float lifeTime = 3;
	/// <summary>
	/// Start recomputes startTime as lifeTime minus 1; the digit windows in StopAnimation are
	/// measured from it in steps of stopTime.
	/// </summary>
	private float startTime = 2.5f;
	private float stopTime = 0.2f;
	
	/// <summary>
	/// Hundreds, tens and units digits of the success depth; when a digit settles, its value 0 to 9
	/// picks the TextureArray entry with the same index.
	/// </summary>
	private int depthNumber1;
	private int depthNumber2;
	private int depthNumber3;
	
	private int language;
	
	public GameObject RelicPrefab;
	public int TargetType;
	
	public Material numberStopMaterial;
	public Mesh numberStopMesh;
	
	private Transform NumberTransform1;
	private Transform NumberTransform2;
	private Transform NumberTransform3;
	
	private bool haveSet1 = false;
	private bool haveSet2 = false;
	private bool haveSet3 = false;
	
	private Vector3 numberNormalScale = new Vector3(300,430,1);
	private Vector3 numberStopScale = new Vector3(350,220,1);
	
	public Texture[] TextureArray;
	
	void Start () {
		Diamond_core = Bejeweled.Diamond_core;
		GetDepth();
		
		startTime = lifeTime - 1;
		
		language = PlayerPrefs.GetInt("Language");
		
		// TextureArray is read as offset plus language: 10 and 11 target, 12 and 13 reach, 14 and
		// 15 M, 16 to 19 ReadyGo pictures, 20 and 21 backgrounds. Because neighbouring offsets
		// differ by 2, language is expected to be 0 or 1.
		transform.FindChild("StartBlackGroud").FindChild("ReadyGo").renderer.material.mainTexture = TextureArray[16+language];
		transform.FindChild("StartBlackGroud").renderer.material.mainTexture = TextureArray[21];
		
		switch (TargetType)
		{
		case 0:
			transform.FindChild("TargetReach").FindChild("target").renderer.material.mainTexture = TextureArray[10+language];
			transform.FindChild("TargetReach").FindChild("target_reach_bg_a").renderer.material.mainTexture =TextureArray[20];
		
			// For language 1 the target label gets its own 325 by 165 scale.
			if(language == 1)
			   {
				transform.FindChild("TargetReach").FindChild("target").transform.localScale = new Vector3(325,165,1);
			  }
			
			transform.FindChild("TargetReach").FindChild("reach").renderer.material.mainTexture = TextureArray[12+language];
			transform.FindChild("TargetReach").FindChild("M").renderer.material.mainTexture = TextureArray[14+language];
		
			NumberTransform1 = transform.FindChild("TargetReach").FindChild("Number1").transform;
			NumberTransform2 = transform.FindChild("TargetReach").FindChild("Number2").transform;
			NumberTransform3 = transform.FindChild("TargetReach").FindChild("Number3").transform;
		
			NumberTransform1.localScale = numberStopScale;
			NumberTransform2.localScale = numberStopScale;
			NumberTransform3.localScale = numberStopScale;
		
			// Digits roll at 350 by 220, and after this line they settle at 1.3 times that size,
			// 455 by 286.
			numberStopScale = numberStopScale * 1.3f;
		
			break;
			
		case 1:
			// Type 1 spawns a relic for the saved level, sized from Bejeweled.RelicWide and
			// RelicHeight in steps of 105, and marks it to stop animating and to fly.
			GameObject relicObject = (GameObject)Instantiate(RelicPrefab,new Vector3(6,-2,-6),Quaternion.identity);
			RelicCtrl relicCtrl = relicObject.GetComponent<RelicCtrl>();
			relicCtrl.levelIndex = PlayerPrefs.GetInt("Level",1);
			relicCtrl.SetTexture(105 * Bejeweled.RelicWide,105 * Bejeweled.RelicHeight);
			relicCtrl.PlayAnimation();
			relicCtrl.stopAnimation = true;
			relicCtrl.needToFly = true;
			ShowText(TargetType);
			break;
			
		case 2:
			ShowText(TargetType);
			break;
		
		case 3:
			ShowText(TargetType);
			break;
			
		default:
			break;
		}
	}
	
	private void ShowText(int TargetType)
	{
		transform.FindChild("TargetReach").FindChild("StartText").FindChild("Text").renderer.material.color=Color.black;
      	// TargetType 1 to 3 selects ReadGoTip column 0 to 2 for the saved language, and the
      	// target, reach, M and number quads are hidden.
      	transform.FindChild("TargetReach").FindChild("StartText").FindChild("Text").GetComponent<TextMesh>().text = StringTable.ReadGoTip[language,TargetType-1];
		
		transform.FindChild("TargetReach").FindChild("StartText").FindChild("Text").renderer.enabled = true;
		transform.FindChild("TargetReach").FindChild("target").renderer.enabled = false;
		transform.FindChild("TargetReach").FindChild("target_reach_bg_a").renderer.enabled = false;
		transform.FindChild("TargetReach").FindChild("reach").renderer.enabled = false;
		transform.FindChild("TargetReach").FindChild("M").renderer.enabled = false;
		
		transform.FindChild("TargetReach").FindChild("Number1").renderer.enabled = false;
		transform.FindChild("TargetReach").FindChild("Number2").renderer.enabled = false;
		transform.FindChild("TargetReach").FindChild("Number3").renderer.enabled = false;
	}
	
	void Update () {
		lifeTime -= Time.deltaTime;
		
		// Only type 0 has digits to settle, so StopAnimation is checked on every frame just for
		// that type.
		if(TargetType == 0)
		{
			StopAnimation();
		}
		
		if(lifeTime <= 0)
		{
			KillMe();
		}
	}
	
	void SetStartBlackGroudPic()
	{
		// Swaps the ReadyGo texture to entry 18 or 19, depending on language.
		transform.FindChild("StartBlackGroud").FindChild("ReadyGo").renderer.material.mainTexture = TextureArray[18+language];
	}
	
	public void StartNumAnimation()
	{
		// Only type 0 assigned the number transforms in Start, so other types skip this step.
		if(TargetType == 0)
		{
			NumberTransform1.GetComponent<PackedSprite>().DoAnim("Animation");
			NumberTransform2.GetComponent<PackedSprite>().DoAnim("Animation");
			NumberTransform3.GetComponent<PackedSprite>().DoAnim("Animation");
		}
	}
	
	private void StopAnimation()
	{
			// Digits settle left to right as lifeTime falls. With lifeTime 3, startTime is 2, so
			// the hundreds digit settles when 2.6 to 2.4 seconds remain, tens at 2.4 to 2.2 and
			// units at 2.2 to 2.0.
			if(lifeTime>=startTime && lifeTime<=startTime+stopTime)
			{
				if(!haveSet3)
				{
					// Each digit switches once from the sprite animation to the static material
					// and mesh. It is turned 180 degrees about its up axis and given the settled
					// scale and its digit texture; the haveSet flags prevent repeats.
					NumberTransform3.GetComponent<PackedSprite>().StopAnim();
					NumberTransform3.renderer.material = numberStopMaterial;
					NumberTransform3.GetComponent<MeshFilter>().mesh = numberStopMesh;
					NumberTransform3.RotateAroundLocal (Vector3.up,-180 );
					
					NumberTransform3.localScale = numberStopScale;
				
					NumberTransform3.renderer.material.mainTexture =  TextureArray[depthNumber3];
					
					
					haveSet3=true;
				}
					
			}
			else if(lifeTime>= startTime+stopTime && lifeTime <= startTime + stopTime*2)
			{
				{
					if(!haveSet2)
					{
						NumberTransform2.GetComponent<PackedSprite>().StopAnim();
						NumberTransform2.renderer.material = numberStopMaterial;
						NumberTransform2.GetComponent<MeshFilter>().mesh = numberStopMesh;
						NumberTransform2.RotateAroundLocal (Vector3.up,-180 );
					
						NumberTransform2.localScale = numberStopScale;
				
						NumberTransform2.renderer.material.mainTexture =  TextureArray[depthNumber2];
					haveSet2=true;
					}
					
				}
			}
			else if(lifeTime>=startTime+stopTime*2 && lifeTime<=startTime+stopTime*3)
			{
					if(!haveSet1)
					{
						NumberTransform1.GetComponent<PackedSprite>().StopAnim();
						NumberTransform1.renderer.material = numberStopMaterial;
						NumberTransform1.GetComponent<MeshFilter>().mesh = numberStopMesh;
						NumberTransform1.RotateAroundLocal (Vector3.up,-180 );
					
						NumberTransform1.localScale = numberStopScale;
				
						NumberTransform1.renderer.material.mainTexture =  TextureArray[depthNumber1];
						haveSet1=true;
					}
			}
	}
	
	private void GetDepth()
	{
		int Result = Diamond_core.GetSuccessDepth();
		// Example: a depth of 357 gives digits 3, 5 and 7; for values of 1000 or more only the
		// last three digits are kept.
		depthNumber3 = Result%10;
		depthNumber2 = (Result/10)%10;
		depthNumber1 = (Result/100)%10;
	}
	
	public void PlaySound()
	{
		if(ButtonCtrl.SoundState)
		{
			transform.GetComponent<AudioSource>().Play();
		}
		else
		{
			transform.GetComponent<AudioSource>().Stop();
		}
	}
	
	public void PlayReadyGoSound()
	{
		if(ButtonCtrl.SoundState)
		{
			// This sound comes from the AudioSource on the StartBlackGroud child, not from this
			// object's own AudioSource.
			transform.transform.FindChild("StartBlackGroud").GetComponent<AudioSource>().Play();
		}
		else
		{
			transform.transform.FindChild("StartBlackGroud").GetComponent<AudioSource>().Stop();
		}
	}
	
	
	private void KillMe()
	{
		// Buttons under BlackGroud are re-enabled; during the guide, the tool buttons are then
		// turned off again.
		GameObject.Find("BlackGroud").BroadcastMessage("EnableButton");
		
		if(Diamond_core.isGuideing )
		{
			GameObject.Find("BlackGroud").BroadcastMessage("DisableToolButton");
		}
		
		// The game starts and GameBeginFlag is set before the banner is destroyed at the end of
		// the frame.
		Diamond_core.SetGameBegin();
		Bejeweled.GameBeginFlag = true;
		Destroy(gameObject);
	}
}
