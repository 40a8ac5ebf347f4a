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

        Vector3 Target1;
        Target1 = (Vector3)Target[0];

        if (Vector3.Distance(Target1, transform.position) >= Speed)
        {
            float xT = Target1.x - transform.position.x;
            float yT = Target1.y - transform.position.y;
            float zT = Target1.z - transform.position.z;
            xT = xT > 0 ? 1 : (xT == 0 ? 0 : -1);
            yT = yT > 0 ? 1 : (yT == 0 ? 0 : -1);
            zT = zT > 0 ? 1 : (zT == 0 ? 0 : -1);
            float vv1 = transform.position.x;
            float vv2 = transform.position.y;
            float vv3 = transform.position.z;
            Vector3 p = new Vector3(vv1 + Speed * xT, vv2 + 1.0f * Speed * yT, vv3 + Speed * zT);
            transform.position = p;
        }
        else
        {
            transform.position = Target1;
            Target.Remove(Target1);
            if (ScriptWithMethodToInvoke)
            {
                ScriptWithMethodToInvoke.SendMessage(methodInvoke);
            }
        }
    }

    public void AddTarger(Vector3 Target1)
    {
        if (isLock == true)
        {
            return;
        }

        if (Target.Count > 0)
        {
            Vector3 Target2 = (Vector3)Target[Target.Count - 1];

            Vector3 Target3 = Target2 - Target1;
            if (Vector3.Distance(Target3, Vector3.zero) < 1.0f)
                return;
        }
        if (Target.Count < 10)
            Target.Add(Target1);
    }
}
