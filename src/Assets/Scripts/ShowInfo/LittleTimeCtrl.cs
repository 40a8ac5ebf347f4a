/*
 * Works in one of two modes, chosen by isEatPower before Start. When it is set, Update counts
 * lifeTime down and destroys the object at zero. Otherwise Start spawns nine smoke objects at
 * fixed world positions and parents them here with no timer, so the object lives until something
 * calls KillMe.
 */
using UnityEngine;

public class LittleTimeCtrl : MonoBehaviour {
	
	public GameObject SpiralSmogPrefab;
	
	public bool isEatPower;
	public float lifeTime = 1.0f;
	
	
	// Use this for initialization
	void Start () {
		if(!isEatPower)
		{
			NewSpiralSmog();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isEatPower)
		{
			lifeTime-=Time.deltaTime;
				if(lifeTime <= 0)
				{
					KillMe();
				}
		}
	}
	
	void NewSpiralSmog()
	{
		// The nine instances sit in three rows: at y -12 and y -30 with x -5 and 33, and at y 0
		// with x -10, -5, 8, 22 and 35.
		GameObject MakeSmokeLeft = (GameObject)Instantiate(SpiralSmogPrefab,new Vector3(-5,-12,0),Quaternion.identity);
		GameObject MakeSmokeRight = (GameObject)Instantiate(SpiralSmogPrefab,new Vector3(33,-12,0),Quaternion.identity);
		
		GameObject MakeSmokeLeft1 = (GameObject)Instantiate(SpiralSmogPrefab,new Vector3(-10,0,0),Quaternion.identity);
		GameObject MakeSmokeLeft2 = (GameObject)Instantiate(SpiralSmogPrefab,new Vector3(-5,0,0),Quaternion.identity);
		GameObject MakeSmokeLeft3 = (GameObject)Instantiate(SpiralSmogPrefab,new Vector3(8,0,0),Quaternion.identity);
		
		GameObject MakeSmokeRight1 = (GameObject)Instantiate(SpiralSmogPrefab,new Vector3(22,0,0),Quaternion.identity);
		GameObject MakeSmokeRight2 = (GameObject)Instantiate(SpiralSmogPrefab,new Vector3(35,0,0),Quaternion.identity);
		
		GameObject MakeSmokeLeft4 = (GameObject)Instantiate(SpiralSmogPrefab,new Vector3(-5,-30,0),Quaternion.identity);
		GameObject MakeSmokeRight3 = (GameObject)Instantiate(SpiralSmogPrefab,new Vector3(33,-30,0),Quaternion.identity);

		
		
		// Assigning the parent keeps each world position, and parenting makes the smoke go away
		// when this object is destroyed.
		MakeSmokeLeft.transform.parent = transform;
		MakeSmokeRight.transform.parent = transform;
		
		MakeSmokeLeft1.transform.parent = transform;
		MakeSmokeLeft2.transform.parent = transform;
		MakeSmokeLeft3.transform.parent = transform;
		
		MakeSmokeRight1.transform.parent = transform;
		MakeSmokeRight2.transform.parent = transform;
		
		MakeSmokeLeft4.transform.parent = transform;
		MakeSmokeRight3.transform.parent = transform;
		
	}
	
	public void KillMe()
	{
		Destroy(gameObject);
		
	}
}
