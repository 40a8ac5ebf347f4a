/*
 * Marker object whose only behaviour is KillMe, which destroys its own GameObject.
 */
using UnityEngine;

public class ArrowCtrl : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
	
	}
	
	public void KillMe()
	{
		Destroy(gameObject);
	}
}
