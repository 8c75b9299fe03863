/*
 * Shows a countdown hint under the base root, reusing one shared instance; Show returns null
 * without a prefab. Show resets time, callbacks and intro tweens, then Update counts down in
 * unscaled time, refreshes the label through the tick callback each frame, and at zero calls the
 * end callback and starts the fade. Finished destroys the object.
 */
using UnityEngine;
using UnityEngine.Events;

public class UI_HintTimer : MonoBehaviour
{
	/// <summary>
	/// Turns the remaining seconds into the label text.
	/// </summary>
	public delegate string TimerTick(float remaining);

	public UILabel m_timeNumber;

	public TweenScale m_tweenScale;

	public TweenAlpha m_tweenAlpha;

	public TimerTick m_timerTick;

	public UnityAction m_timesUp;

	private bool m_running;

	private float m_remaining;

	private static UI_HintTimer s_instance;

	/// <summary>
	/// 显示并自动开始计时（秒）
	/// </summary>
	/// <param name="timeout"></param>
	/// <param name="tick"></param>
	/// <param name="end"></param>
	public static UI_HintTimer Show(float timeout, TimerTick tick, UnityAction end)
	{
		if (null == SingletonBehaviour<UI_Manager>.Instance.HintTimerPrefab)
		{
			GlobalDebug.LogError("没有找到可用预设 HintTimerPrefab");
			return null;
		}
		if (null == s_instance)
		{
			s_instance = (Object.Instantiate(SingletonBehaviour<UI_Manager>.Instance.HintTimerPrefab) as GameObject).GetComponent<UI_HintTimer>();
			UI_Manager.AddToBaseRoot(s_instance.transform);
		}
		s_instance.m_running = true;
		s_instance.m_timesUp = end;
		s_instance.m_timerTick = tick;
		s_instance.m_remaining = timeout;
		s_instance.m_tweenScale.ResetToBeginning();
		s_instance.m_tweenScale.SetStartToCurrentValue();
		s_instance.m_tweenScale.PlayForward();
		s_instance.m_tweenAlpha.ResetToBeginning();
		return s_instance;
	}

	private void Update()
	{
		if (!m_running)
		{
			return;
		}
		// Runs once: m_running is cleared, so later frames return early.
		if (m_remaining <= 0f)
		{
			if (m_timesUp != null)
			{
				m_timesUp();
			}
			s_instance.m_tweenAlpha.PlayForward();
			m_running = false;
		}
		else
		{
			// Unscaled delta keeps counting while timeScale is zero; clamping at 0 keeps the tick
			// from seeing negative time.
			m_remaining = Mathf.Max(0f, m_remaining - Time.unscaledDeltaTime);
		}
		if (m_timerTick != null)
		{
			m_timeNumber.text = m_timerTick(m_remaining);
		}
	}

	public void Finished()
	{
		Object.Destroy(base.gameObject);
	}
}
