/*
 * Moves its object through a queue of up to ten points, a fixed step each frame. On each arrival
 * it snaps to the point, sends methodInvoke to an optional listener, and destroys the object if
 * AutoDestroy is set.
 */
using UnityEngine;
using System.Collections;

public class ObjectMove : MonoBehaviour {
	public float Speed=1f;
	ArrayList Target=new ArrayList();
	public bool isLock=false;
	public bool AutoDestroy=false;
	//完全移动完成后，反射的函数
	public GameObject ScriptWithMethodToInvoke;
	public string methodInvoke;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Target.Count>=1)
		{
			Vector3 tmp=(Vector3)Target[0];
			
			if(Vector3.Distance(tmp,transform.position)>=Speed)
			{
                float X = tmp.x - transform.position.x;
                float Y = tmp.y - transform.position.y;
                float Z = tmp.z - transform.position.z;

                // Each axis moves Speed when its gap exceeds Speed, otherwise the gap itself: with
                // Speed 1, from (0,0,0) to (3,0.5,0) the steps land at (1,0.5,0), (2,0.5,0) and
                // then (3,0.5,0).
                X = X > Speed ? 1 : X < -Speed ? -1 : X / Speed;
                Y = Y > Speed ? 1 : Y < -Speed ? -1 : Y / Speed;
                Z = Z > Speed ? 1 : Z < -Speed ? -1 : Z / Speed;
                float x = transform.position.x;
                float y = transform.position.y;
                float z = transform.position.z;
                transform.position = new Vector3(x + Speed * X, y + 1.0f * Speed * Y, z + Speed * Z);

            }
			
			else
			{
				transform.position=tmp;
				Target.Remove(tmp);
                //如果不为空则反射此方法
                if (ScriptWithMethodToInvoke && methodInvoke != null)
                {
                    ScriptWithMethodToInvoke.SendMessage(methodInvoke);
                }
				// With AutoDestroy the object goes after the first target reached, even if more
				// are queued.
				if(AutoDestroy)
					Destroy(gameObject);
			}
		}
		else
		{
			// AddTarger ignores new targets while isLock is set, until the queue has emptied.
			isLock=false;
		}
		
	}
	
	public void AddTarger(Vector3 Target1)
	{
		if(isLock)return;
		if(Target.Count>0)
		{
			Vector3 tmp=(Vector3)Target[Target.Count-1]-Target1;
			// A target less than 1 unit from the last queued one is dropped, and the queue stops
			// growing at ten.
			if(Vector3.Distance(tmp,Vector3.zero)<1f)return;
		}
		if(Target.Count<10)
			Target.Add(Target1);
	}
}
