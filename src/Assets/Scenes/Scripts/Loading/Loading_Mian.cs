/*
 * Loops frames on a child renderer by elapsed time: at 10 fps and 2.35 s the count is 23, which
 * with 8 frames shows frame 7.
 */
using UnityEngine;

public class Loading_Mian : MonoBehaviour
{
    public Texture[] frames;
    public int framesPerSecond = 10;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        int index = (int)(Time.time * framesPerSecond) % frames.Length;


        this.GetComponentInChildren<Renderer>().renderer.material.mainTexture = frames[index];
    }
}
