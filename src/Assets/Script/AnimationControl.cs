/*
 * Moves the object through a queue of at most ten world points, one fixed step per frame, and can
 * send a named message to another object each time a point is reached. AddTarger appends points
 * and Update drains them from the front. While isLock is set, AddTarger refuses new points; isLock
 * is cleared once the queue is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimationControl : MonoBehaviour
{
    public bool isLock;
    public float Speed = 1f;
    public GameObject ScriptWithMethodToInvoke;
    public string methodInvoke;
    ArrayList Target = new ArrayList();
    public AnimationControl()
    {

    }
    void Start()
    {

    }
    void Update()
    {
        if (Target.Count < 1)
        {
            isLock = false;
            return;
        }

        Vector3 target;
        target = (Vector3)Target[0];

        // The object steps by Speed along every axis that still differs from the target, so a
        // diagonal move covers more ground per frame. Example with Speed 1, from (0,0,0) to
        // (3,0,0): it moves to (1,0,0), then (2,0,0), then (3,0,0). At distance 0, below 1, the
        // point is snapped and dequeued.
        if (Vector3.Distance(target, transform.position) >= Speed)
        {
            float xT = target.x - transform.position.x;
            float yT = target.y - transform.position.y;
            float zT = target.z - transform.position.z;
            xT = xT > 0 ? 1 : (xT == 0 ? 0 : -1);
            yT = yT > 0 ? 1 : (yT == 0 ? 0 : -1);
            zT = zT > 0 ? 1 : (zT == 0 ? 0 : -1);
            transform.position = new Vector3(transform.position.x + Speed * xT, transform.position.y + Speed * yT, transform.position.z + Speed * zT);
        }
        else
        {
            transform.position = target;
            Target.Remove(target);
            if (ScriptWithMethodToInvoke)
            {
                ScriptWithMethodToInvoke.SendMessage(methodInvoke);
            }
        }
    }

    public void AddTarger(Vector3 target)
    {
        if (isLock == true)
        {
            return;
        }

        if (Target.Count > 0)
        {
            Vector3 last = (Vector3)Target[Target.Count - 1];

            // A point closer than one unit to the last queued point is dropped as a duplicate.
            Vector3 offset = last - target;
            if (Vector3.Distance(offset, Vector3.zero) < 1.0f)
                return;
        }
        if (Target.Count < 10)
            Target.Add(target);
    }
}
