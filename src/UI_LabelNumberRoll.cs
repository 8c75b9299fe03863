/*
 * Animates a label from its current number to a new one: BeginRoll fixes the per-step time and end
 * time, and each Update derives the shown number from the time left, then lands on the target and
 * calls onRollFinished.
 */
using UnityEngine;

/// <summary>
/// 应用于UILabel的过渡滚动效果脚本
/// </summary>
[RequireComponent(typeof(UILabel))]
public class UI_LabelNumberRoll : MonoBehaviour {
    [SerializeField]
    private UILabel label;

    [Tooltip("每个数滚动的时间")]
    public float m_eachNumberTime;

    private bool isRolling;
    private float endTime;

    private float rollTime;

    private float startTime;

    private int originalNumber;

    private int m_showNumber;
    public int showNumber
    {
        get { return m_showNumber; }
        set { m_showNumber = value; }
    }

    [Tooltip("最大滚动时间")]
    public float m_maxRollTime = 1.5f;

    public UnityEngine.Events.UnityAction onRollFinished;

    void Reset()
    {
        label = GetComponent<UILabel>();
    }

    void Update()
    {
        if (!isRolling)
            return;

        if (Time.time >= endTime)
        {
            isRolling = false;
            m_showNumber = originalNumber;
            if (onRollFinished != null)
                onRollFinished();
        }
        else
        {
            if (m_showNumber > originalNumber)
            {
                // Steps left = remaining time / rollTime, truncated; counting down from above,
                // target 100 with 2.5 steps left shows 102.
                m_showNumber = Mathf.Abs(originalNumber + (int)((endTime - Time.time) / rollTime));
            }
            else
            {
                m_showNumber = Mathf.Abs(originalNumber - (int)((endTime - Time.time) / rollTime));
            }
        }

        label.text = m_showNumber.ToString();
    }

    public void BeginRoll(int _originalNumber)
    {
        isRolling = true;

        originalNumber = _originalNumber;

        int deltaNumber = Mathf.Abs(_originalNumber - m_showNumber);

        // Per-step time is m_eachNumberTime unless the whole roll would reach m_maxRollTime, in
        // which case the cap is spread over the steps: 0.05 s each over 100 steps is 5 s, over
        // 1.5, so 0.015 s per step and 1.5 s total.
        rollTime = (m_eachNumberTime * deltaNumber) < m_maxRollTime ? (m_eachNumberTime) : (m_maxRollTime / deltaNumber);

        startTime = Time.time;

        endTime = startTime + rollTime * deltaNumber;
    }

    public void FinishRolling()
    {
        isRolling = false;
    }

}
