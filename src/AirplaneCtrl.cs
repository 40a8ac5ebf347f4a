using UnityEngine;

public class AirplaneCtrl : MonoBehaviour {
	public Vector3 Target;	// where the airplane flies once the stage is paid
	
	void AriplaneLaunch()
	{
		GetComponent<Fly>().AddTarger(Target);
	}
}
