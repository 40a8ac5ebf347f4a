/*
 * Marker object whose only behaviour is KillMe, which destroys its own GameObject.
 */
using UnityEngine;

public class FingerCtrl : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	public void KillMe()
	{
		Destroy(gameObject);
	}
	
}
