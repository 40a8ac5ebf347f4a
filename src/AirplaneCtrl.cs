/*
 * On AriplaneLaunch, hands the fixed Target position to this object's Fly component.
 */
using UnityEngine;

public class AirplaneCtrl : MonoBehaviour {
	public Vector3 Target;	//付费开启大关后，飞机飞往的位置
	
	void AriplaneLaunch()
	{
		GetComponent<Fly>().AddTarger(Target);
	}
}
