using UnityEngine;

public class Grade : MonoBehaviour
{
	public Texture[] Number;
	public int Index ;
    // Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	void Show()
	{
        // Takes the stored count mod 8, capped at cap - 1, so a full count of 5 shows Number[4].
        int Count = PlayerPrefs.GetInt(Gear.EquipIndex[Gear.EquipArray[Index]]) % 8;
        int Range = Gear.EquipMAxCount[Gear.EquipArray[Index]] - 1;
        Count = Count >= Range ? Range : Count;
		renderer.material.mainTexture = Number[Count];
		
	}
}
