/*
 * Moves a piece through a queue of at most ten points at a frame-rate-independent speed, reporting
 * motion through the shared Bejeweled.DiamondAction bit mask with this piece's Number bits. Update
 * calls Move each frame, which sets the bits while stepping and clears them on arrival.
 * ClearTarger empties the queue and clears the bits. On an empty queue, Move ends a jump effect or
 * destroys a rising piece, then releases isLock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class bejeweled_attribute : MonoBehaviour
{
    public bool isLock;
    public ArrayList Target = new ArrayList();
    public float Speed = 1f;
    /// <summary>
    /// These are the bits this piece owns in Bejeweled.DiamondAction. |= sets them and &amp;= ~
    /// clears only them, leaving other pieces' bits intact.
    /// </summary>
    public ulong Number = 0;
    public bool isRiseGameObject = false;
    public bool isJumpChange = false;
    float speedTemp = 1;
    float DirectionalLightIntensity = 1;
    /// <summary>
    /// Per-axis snap distance: an axis closer than 0.5 to the target jumps straight to the target's
    /// value.
    /// </summary>
    float floatValue = 0.5f;
    Vector3 postion = new Vector3(0, 0, 0);
    public bejeweled_attribute()
    {

    }
    void Start()
    {

    }

    /// <summary>
    /// Writes to sharedMaterial, so every renderer using the same material changes colour as well.
    /// </summary>
    public void SetColor(Color color)
    {
        // 没有启用或没有渲染器、材质就直接返回
        if (!this.enabled || !this.renderer || !this.renderer.sharedMaterial || !this.renderer.enabled)
            return;
        Material m = this.renderer.sharedMaterial;
        if (m.HasProperty("_Color"))  // 它有_Color属性
        {
            m.SetColor("_Color", color);
        }
    }

    public void ClearTarger()
    {
        Target.Clear();
        Bejeweled.DiamondAction &= ~Number;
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
            Vector3 offset = last - target;
            if (Vector3.Distance(offset, Vector3.zero) < 1.0f)
                return;
        }

        if (Target.Count < 10)
            Target.Add(target);
    }
    void Update()
    {
        Move();
    }
    void Move()
    {
        if (Target.Count < 1)
        {
            if (isJumpChange == true)
            {
                GameObject.Find("Directional light").GetComponent<Light>().intensity = DirectionalLightIntensity;
                this.transform.localScale = new Vector3(1, 1, 1);
                isJumpChange = false;
                Bejeweled.BigPlaying = false;
            }
            if (isRiseGameObject == true)
            {
                isRiseGameObject = false;
                KillMe();
            }
            isLock = false;
            return;
        }

        // Scaling by deltaTime*70 keeps the speed per second fixed; for example, Speed 1 at 60 fps
        // moves about 1.17 units per frame.
        speedTemp = Speed * Time.deltaTime * 70.0f;
        Vector3 TargetPoint = (Vector3)Target[0];
        if (Vector3.Distance(TargetPoint, transform.position) >= speedTemp)
        {
            float xT;
            float yT;
            float zT;
            xT = TargetPoint.x - transform.position.x;
            yT = TargetPoint.y - transform.position.y;
            zT = TargetPoint.z - transform.position.z;

            if (Mathf.Abs(xT) < floatValue)
            {
                postion.x = TargetPoint.x;
            }
            else
            {
                postion.x = transform.position.x + speedTemp * (xT > 0 ? 1 : (-1));
            }

            if (Mathf.Abs(yT) < floatValue)
            {
                postion.y = TargetPoint.y;
            }
            else
            {
                postion.y = transform.position.y + speedTemp * (yT > 0 ? 1 : (-1));
            }

            if (Mathf.Abs(zT) < floatValue)
            {
                postion.z = TargetPoint.z;
            }
            else
            {
                postion.z = transform.position.z + speedTemp * (zT > 0 ? 1 : (-1));
            }
            transform.position = postion;

            Bejeweled.DiamondAction |= Number;
        }
        else
        {
            // Within one step of the point, the piece snaps to it, dequeues it and clears its
            // bits. The next frame starts on the following point or runs the empty-queue handling.
            transform.position = TargetPoint;
            Target.Remove(TargetPoint);
            Bejeweled.DiamondAction &= ~Number;
        }

    }
    private void KillMe()
    {
        isRiseGameObject = false;
        Destroy(gameObject);
    }
}
