/*
 * Sets the x scale to the given fraction, capped at 1.
 */
using UnityEngine;

public class TimebarControl : MonoBehaviour {

    // 时间条的宽度按剩余时间的比例缩放
    public void SetTimePercent(float timePercent)
    {
        transform.localScale = new Vector3(timePercent > 1f ? 1f : timePercent, 1f, 1f);
    }
}
