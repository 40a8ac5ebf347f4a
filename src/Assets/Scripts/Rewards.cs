/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class Rewards : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
		
	}
}
