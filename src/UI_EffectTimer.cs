/*
 * Shows its GameObject for m_duration seconds after Play, then hides it; Update compares scaled
 * Time.time with the stored end time.
 */
using UnityEngine;

/// <summary>
/// 显示一个特效TimeDuration后隐藏启用
/// </summary>
public class UI_EffectTimer : MonoBehaviour {

    public float m_duration;
	private float endTime;
    private bool enableTimer = false;

    public void Play()
    {
        // Deactivating first makes an already visible effect re-run OnDisable/OnEnable, which
        // restarts it.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
        endTime = Time.time + m_duration;
        enableTimer = true;
    }

	// Update is called once per frame
	void Update () 
	{
        if (!enableTimer)
            return;

        if (Time.time > endTime)
        {
            gameObject.SetActive(false);
            enableTimer = false;
        }
	}
}
