/*
 * Unlocks the hidden level once all eight chips of SelfLevel reach grade 3, saving a flag and
 * playing the animation. Once the flag is set, the object is hidden by scaling it to zero.
 */
using UnityEngine;

public class OpenMysticalLevel : MonoBehaviour {
	
	public	int	SelfLevel;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt("MysticalLevel"+SelfLevel) == 0) {
			if (isGrade()) {
				PlayerPrefs.SetInt("MysticalLevel"+SelfLevel,1);
				Play();
			}
		}else {
			transform.localScale *= 0;
		}
	}
	
	bool isGrade(){
		for (int i = 0; i < 8; i++) {
			// For example, SelfLevel 2 checks GameGrade21 through GameGrade28, and a missing key
			// reads as 0 and fails the check.
			int grade = PlayerPrefs.GetInt("GameGrade"+(SelfLevel * 10 + i + 1));
			if (grade < 3) {
				return false;
			}
		}
		return true;
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	void Play(){
		GetComponent<Animation>().enabled = true;
		PackedSprite sprite = GetComponent<PackedSprite>();
		if (sprite) {
			sprite.enabled = true;
		}
	}
}
