// Stand-in for the EZGUI UI plugin (buttons, radio buttons, packed sprites, the UI manager): state only, it draws nothing.
using UnityEngine;

public abstract class AutoSpriteBase : MonoBehaviour
{
	public int state;
	public void SetState(int s) { state = s; }
}

public class PackedSprite : AutoSpriteBase
{
	public string anim = "";
	public void PlayAnim(string name) { anim = name; }
	public void DoAnim(string name) { PlayAnim(name); }
	public void StopAnim() { }
	public void PauseAnim() { }
}

public class UIButton : AutoSpriteBase
{
	public bool controlIsEnabled = true;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
}

public class UIRadioBtn : AutoSpriteBase { }

public class UIManager : MonoBehaviour { }
