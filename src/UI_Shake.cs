/*
 * Play records the rest position and starts a shake; each Update offsets the world position by a
 * random unit-circle point times a shrinking intensity until leftTime runs out, then restores the
 * rest position.
 */
using UnityEngine;

/// <summary>
/// 震动效果脚本.
/// </summary>
public class UI_Shake : MonoBehaviour {
    /// <summary>
    /// 震动持续时间.
    /// </summary>
	public float m_time;

    /// <summary>
    /// 震动幅度.
    /// </summary>
	public float m_intensity;

    /// <summary>
    /// 震动递减值，越大减少的越快.
    /// </summary>
    public float m_factor;

	Vector3 oldV;
    private bool playShaking;
    private float decreaseValue;
    private float currentIntensity;
    private float leftTime;

    /// <summary>
    /// 执行震动操作.
    /// </summary>
    [ContextMenu("Play")]
	public void Play()
	{
		// Capturing the rest position only when idle keeps a restart mid-shake from saving an
		// already displaced position.
		if (!playShaking)
			oldV = transform.position;
        playShaking = true;
        decreaseValue = m_intensity / m_time;
        leftTime = m_time;
        currentIntensity = m_intensity;
	}

    /// <summary>
    /// 震动过程更新.
    /// </summary>
    void Update()
    {
        if (!playShaking)
            return;

        if (leftTime > 0)
        {
            Vector2 v2 = Random.insideUnitCircle;
            transform.position = oldV + new Vector3(v2.x, v2.y) * currentIntensity;
            currentIntensity -= decreaseValue * Time.deltaTime;
            currentIntensity = Mathf.Max(0, currentIntensity);
            // m_factor sets how fast leftTime drains: intensity 10 over m_time 0.5 drops by 20 per
            // second, but with factor 2 the shake ends after 0.25 s at intensity 5.
            leftTime -= Time.deltaTime * m_factor;
        }
        else
        {
            leftTime = 0;
            transform.position = oldV;
            playShaking = false;
        }
    }
}
