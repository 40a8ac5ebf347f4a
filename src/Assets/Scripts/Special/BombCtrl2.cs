/*
 * After delayTime, moves a bomb along a straight path from BoomVector3 toward EndPosition in
 * one-second cycles, growing as it goes. After lifeTime it clears Bejeweled.singleMovePlaying,
 * spawns the explosion and destroys itself.
 */
using UnityEngine;

public class BombCtrl2 : MonoBehaviour {
	public float lifeTime = 1.0f;
	public float delayTime;
	public int type;
	public Vector3 EndPosition;
	
	public GameObject BoomGamePrefab3;
	
	private int typeLocal;
	
	private float fistTime;
	
	private int steps = 50;
	
	private Vector3 BoomVector3 = new Vector3(-3.0f,1.0f,0);
	
	private float x;
	private float y;
	
	// Use this for initialization
	void Start () {
		typeLocal = type;
		
		fistTime = Time.time;
		
		this.transform.rotation = Quaternion.identity;
		
		this.transform.Rotate(new Vector3(0,0,-30));
		
		x = EndPosition.x - BoomVector3.x;

		y = EndPosition.y - BoomVector3.y;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(delayTime > 0)
		{
			delayTime -= Time.deltaTime;
		}
		else{
			lifeTime -= Time.deltaTime;
			if(lifeTime <= 0)
			{
				KillMe();
			}
			
			
			float time = Time.time - fistTime;
			
			// Elapsed time counts from Start with the delay included, so step runs from 0 to 49
			// once a second; step 25 puts the bomb halfway.
			int step = (int)(time*steps)%steps;

				
			if(step == 0)
			{
				transform.position = ButtonCtrl.BomberPosition;
				transform.localScale = new Vector3(0.5f,0.5f,1);
			}
			else{
				// Grows 1% per frame, so the growth depends on the frame rate.
				transform.localScale*=1.01f;
				
				transform.position = new Vector3(BoomVector3.x + step*x/steps,BoomVector3.y + step*y/steps,0);
			}
			
		}
		
	}
	
	void KillMe(){
		Bejeweled.singleMovePlaying = false;
		Instantiate(BoomGamePrefab3, transform.position,Quaternion.identity);
		Destroy(gameObject);
	}
	
	
}
