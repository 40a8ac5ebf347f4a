using UnityEngine;

public class Glow : MonoBehaviour {

	// Use this for initialization
    public int ID;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void SetID(int MerchandiseID)
    {
        // The upper 16 bits pick the glow. For example, 0x30005 >> 16 gives 3.
        int ID = MerchandiseID >> 16;

        if (ID == this.ID)
            transform.localScale = Vector3.one * 2;
        else
            transform.localScale = Vector3.zero;

    }
}
