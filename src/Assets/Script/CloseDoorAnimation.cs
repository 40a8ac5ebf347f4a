/*
 * Plays the frames textures once as a flipbook on the first child renderer. It advances one frame
 * each time more than 0.2 seconds have built up, then keeps showing the last frame.
 */
using UnityEngine;
public class CloseDoorAnimation : MonoBehaviour  
{
    public Texture[] frames;
    public float DelteTime = 0;
    int index = 0;
    public int framesPerSecond = 10;
	void Start () 
    {
        GetComponentInChildren<Renderer>().renderer.material.mainTexture = frames[0];
	}
	void Update () 
    {
        DelteTime += Time.deltaTime;
        if (DelteTime > 0.2)
        {
            if(index<frames.Length)
            {
                DelteTime = 0;
                GetComponentInChildren<Renderer>().renderer.material.mainTexture = frames[index % frames.Length];
                index++;
            }
        }
	}
}
