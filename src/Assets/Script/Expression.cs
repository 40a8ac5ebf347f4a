/*
 * Controls a character's face and speech bubble. PackedSprite clips named Animation plus a number
 * give the expressions, and child objects Dialog and Dialog2 form the bubble. ChangeWord only sets
 * the Dialog text and plays the Animation component; the bubble's renderers stay off until
 * ShowDialog enables them. HideDialog also stops the animation and resets the face to Animation1.
 */
using UnityEngine;

public class Expression : MonoBehaviour {

	// Use this for initialization
	void Start () {
        HideDialog();
        GetComponentInChildren<PackedSprite>().PlayAnim("Animation1");
	}

    void Update () {
	
	}

    void ShowDialogSomeSecond()
    {
        transform.GetComponent<Animation>().Play();
    }

    public void ShowDialog()
    {

        transform.FindChild("Dialog").renderer.enabled = true;
        transform.FindChild("Dialog2").renderer.enabled = true;
    }

    public void HideDialog()
    {

        transform.FindChild("Dialog").renderer.enabled = false;
        transform.FindChild("Dialog2").renderer.enabled = false;
        transform.GetComponent<Animation>().Stop();
        GetComponentInChildren<PackedSprite>().PlayAnim("Animation1");
    }
    public void ChangeExpression(int index)
    {

        GetComponentInChildren<PackedSprite>().StopAnim();
        GetComponentInChildren<PackedSprite>().PlayAnim("Animation" + index);
    }

    public void ChangeWord(string Text)
    {

        transform.FindChild("Dialog").GetComponent<TextMesh>().text = Text;
        ShowDialogSomeSecond();
    }
}
