/*
 * Plays frames once on this renderer, forward when Step is positive and backward otherwise. It
 * then removes itself and sends MethodToInvoke with Step to an optional listener. Its audio plays
 * only when the GameSound pref is 0.
 */
using UnityEngine;

public class LoadAnimation : MonoBehaviour {

    public GameObject ScriptWithMethodToInvoke;
    public string MethodToInvoke;
    public Texture[] frames;
    int index;
    /// <summary>
    /// Starting above 0.1 makes the first Update advance a frame at once.
    /// </summary>
    public float Delta = 0.3f;
    public int Step = 1;
    // Use this for initialization
    void Start()
    {

        if (PlayerPrefs.GetInt("GameSound") == 0)
            this.GetComponent<AudioSource>().Play();
        else
            this.GetComponent<AudioSource>().Stop();

        if (Step < 0)
            index = frames.Length - 1;
        else
            index = 0;
        this.renderer.material.mainTexture = frames[index];
    }

    // Update is called once per frame
    void Update()
    {
        // get current animation frame
        Delta += Time.deltaTime;
        // A frame changes once Delta passes 0.1 s; Delta is reset to zero, so leftover time is
        // dropped.
        if (Delta > 0.1f)
        {
            Delta = 0.0f;
            index += Step;
            if (Step > 0)
            {
                if (index < frames.Length)
                {
                    this.renderer.material.mainTexture = frames[index];
                }
                else {
                    // Only this component is destroyed, and not until the end of the frame, so the
                    // message below is still sent.
                    Destroy(this);
                    if (ScriptWithMethodToInvoke && MethodToInvoke != null)
                    {
                        ScriptWithMethodToInvoke.SendMessage(MethodToInvoke, Step);
                    }
                }
            }
            else {
                if (index >= 0)
                {
                    this.renderer.material.mainTexture = frames[index];
                }
                else {
                    Destroy(this);
                    if (ScriptWithMethodToInvoke && MethodToInvoke != null)
                    {
                        ScriptWithMethodToInvoke.SendMessage(MethodToInvoke, Step);
                    }
                }
            }

        }
    }
}
