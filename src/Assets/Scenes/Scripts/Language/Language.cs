using UnityEngine;

public class Language : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Draws EquipExplain[1, 0] in a 100x100 box at the top left on every GUI pass.
    /// </summary>
    void OnGUI()
    {
        GUI.Label(new Rect(0f, 0f, 100, 100f), StringTable.EquipExplain[1, 0]);
    }
}
