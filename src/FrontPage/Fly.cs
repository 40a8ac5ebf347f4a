/*
 * Moves its GameObject through a queue of up to 10 waypoints held in Target. AddTarger appends
 * points, and Update walks toward Target[0] each frame, snapping to it and removing it on arrival.
 */
using UnityEngine;
using System.Collections;

public class Fly : MonoBehaviour {
	
	
	public ArrayList Target = new ArrayList();
	
	//飞行速度
	public float Speed = 0.8f;
	
	//浮点值范围
	float floatValue = 0.5f;
	
	Vector3 postion = new Vector3(0.0f , 0.0f , 0.0f);




	private float speedTemp ;
	// Use this for initialization
	void Start () {




	


	}
	
	/// <summary>
	/// Ignores a point closer than 1 unit to the last queued point, and drops any point once 10 are
	/// queued.
	/// </summary>
	public void  AddTarger(Vector3 target) {
		if (Target.Count > 0) {
			Vector3 last = (Vector3) Target[Target.Count-1];
			if (Vector3.Distance(last, target) < 1f)
				return;
		}
		if(Target.Count < 10)
		Target.Add(target);
	}

	// Update is called once per frame
	void Update () {
		// Scales the step by frame time: Speed 0.8 at 60 fps (deltaTime 1/60) gives 0.8 units per
		// frame.
		speedTemp = Speed * Time.deltaTime * 60;
	
		if (Target.Count < 1)
			return;

		Vector3 Currentarget = (Vector3)Target [0];
	
		//如果移动的距离大于移动的目标距离，距离是包括X轴和Y轴值的
	
		if (Vector3.Distance (Currentarget, transform.position) >= speedTemp) {
		
			//计算X轴目标与当前值的差值
			float x_Target = Currentarget.x - transform.position.x;
		
		
			//计算Y轴目标与当前值的差值
			float y_Target = Currentarget.y - transform.position.y;
		
			//计算z轴目标与当前值的差值
			float z_Target = Currentarget.z - transform.position.z;		
		
		
		
		
		
		
		
		
			//移动... 
			if (Mathf.Abs (x_Target) < floatValue) {
				// Each axis moves by a full step toward the target, or snaps to it once within
				// floatValue (0.5).
				postion.x = Currentarget.x;
			} else {
				postion.x = transform.position.x + (speedTemp * ((x_Target > 0) ? 1 : -1));
			}
		
		
		
		
			if (Mathf.Abs (y_Target) < floatValue) {
				postion.y = Currentarget.y;
			} else {
				postion.y = transform.position.y + (speedTemp * ((y_Target > 0) ? 1 : -1));
			}

			if (Mathf.Abs (z_Target) < floatValue) {
				postion.z = Currentarget.z;
			} else {
				postion.z = transform.position.z + (speedTemp * ((z_Target > 0) ? 1 : -1));
			}		
		
		
			transform.position = postion;
		
		} else {
		
			//到达完成，移动 （最后的移动可能不是完整的Speed）
			transform.position = Currentarget;
			//移除 前 VECTOR3
			Target.Remove (Currentarget);
        
		}
	
	
	}



}
