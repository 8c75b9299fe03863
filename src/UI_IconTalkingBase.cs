using UnityEngine;

/// <summary>
/// Alternates subclass Show and Hide calls, keeping each state for its duration in seconds.
/// </summary>
public abstract class UI_IconTalkingBase : MonoBehaviour
{
    [Header("Cycle")]
    public float m_showDuration = 2.0f; // 表示周期
    public float m_hideDuration = 3.0f; // 非表示周期
    
    private float m_nextStateTimeStamp; // 次の状態に遷移するタイムスタンプ
    private bool m_isShowing; // 表示中
    
    // ==============================================

    public abstract void Show();

    public abstract void Hide();


    void Update()
    {
        // The timestamp starts at 0 and showing starts false, so Show runs first. With the
        // defaults it shows near t=0, hides at 2, and shows again at 5. Each deadline counts from
        // the current frame time, so any overshoot is not carried forward.
        if (Time.time > this.m_nextStateTimeStamp)
        {
            if (this.m_isShowing)
            {
                // 次は非表示状態へ
                this.m_nextStateTimeStamp = Time.time + this.m_hideDuration;
                Hide(); // 非表示
                this.m_isShowing = false;
            } else {
                // 次は表示状態へ
                this.m_nextStateTimeStamp = Time.time + this.m_showDuration;
                Show(); // 表示
                this.m_isShowing = true;
            }
        }
    }
}
