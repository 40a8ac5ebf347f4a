using UnityEngine;

public class ButtongCtrol : MonoBehaviour {
	/// <summary>
	/// Button objects are assigned in the inspector; this class adds no logic.
	/// </summary>
	public	GameObject[] Button;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
