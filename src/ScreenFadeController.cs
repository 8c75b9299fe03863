/*
 * Covers the screen with a one-pixel texture stretched to full size, drawn in OnGUI in
 * m_fadeColor, with an alpha that follows m_fadeCurve over the fade. FadeScene starts a timed run.
 * At its end the callback fires and the last frame stays drawn until StopFade or another fade.
 */
using UnityEngine;

/// <summary>
/// 淡入淡出（黑幕）进出场景
/// </summary>
public class ScreenFadeController : SingletonBehaviour<ScreenFadeController>
{
    /// <summary>
    /// 使用忽略时间缩放的时间
    /// </summary>
    [Tooltip("忽略时间缩放")]
    public bool m_useUnscaledTime = true;

    // ----------------------------------
    /// <summary>
    /// 单次淡入或淡出时间
    /// </summary>
    [Tooltip("单次淡入或淡出时间")]
    public float m_fadeDuration = 3;
    /// <summary>
    /// 淡入淡出动画曲线
    /// </summary>
    [Tooltip("单次淡入淡出动画曲线")]
    public AnimationCurve m_fadeCurve = AnimationCurve.Linear(0, 0, 1, 1);
    /// <summary>
    /// 单次淡入淡出延迟
    /// </summary>
    [Tooltip("单次淡入淡出延迟时间")]
    public float m_fadeDelay = 0.0f;

    /// <summary>
    /// 幕布颜色
    /// </summary>
    [Tooltip("幕布颜色")]
    public Color m_fadeColor = Color.black;

    /// <summary>
    /// Progress as a fraction of m_fadeDuration; it is negative while the delay runs.
    /// </summary>
    private float m_fadeTimer = 0;
    private float m_scriptStartTime = 0;
    /// <summary>
    /// true为淡入(黑->亮)，false为淡出(亮->黑)
    /// </summary>
    private bool m_intoScene = true;

    /// <summary>
    /// the fade is running
    /// </summary>
    private bool m_scriptRunning = false;

    /// <summary>
    /// 整个脚本都执行结束时的回调
    /// </summary>
    private OnFadeFinish m_onFadeFinish = null;
    /// <summary>
    /// 淡入淡出回调
    /// </summary>
    public delegate void OnFadeFinish();

    /// <summary>
    /// 使用TimeScale(false) or unscaledTime(true)
    /// </summary>
    private float ScaledTime
    {
        get
        {
            return m_useUnscaledTime ? Time.unscaledTime : Time.time;
        }
    }

    //======================
    // 覆盖绘制颜色
    //======================
    private Texture2D m_mask;
    private Rect m_maskRect;

    /// <summary>
    /// 开始淡入淡出(亮-黑-亮,黑-亮-黑)
    /// </summary>
    /// <param name="intoScene">true为淡入，false为淡出</param>
    /// <param name="onFadeFinish">一次淡入淡出完成后回调</param>
    public void FadeScene(bool intoScene, OnFadeFinish onFadeFinish = null)
    {
        if (m_scriptRunning)
        {
            GlobalDebug.LogWarning("正在进行淡入淡出");
            return;
        }

        m_intoScene = intoScene;
        m_onFadeFinish = onFadeFinish;
        m_scriptRunning = true;
        m_fadeTimer = 0;
        // Adding the delay to the start time holds back the progress. With a duration of 3 and a
        // delay of 1, progress reaches 0.5 two and a half seconds after the call.
        m_scriptStartTime = ScaledTime + m_fadeDelay;

        // A zero or negative duration is replaced by 1 for good, which keeps the division in OnGUI
        // finite.
        m_fadeDuration = m_fadeDuration <= 0 ? 1 : m_fadeDuration;

        if (m_mask == null)
        {
            m_mask = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            // The rect takes the screen size only once, when the texture is first created.
            m_maskRect = new Rect(0, 0, Screen.width, Screen.height);
        }

        UpdateAlpha();
    }

    /// <summary>
    /// 停止淡入淡出
    /// </summary>
    /// <param name="intoScene">false为显示黑幕,true为隐藏黑幕</param>
    public void StopFade(bool intoScene)
    {
        // 强制终止淡入淡出
        m_scriptRunning = false;

        // Inverts the flag and zeroes the progress, so the texture gets the curve's value at 0 for
        // the opposite direction. With the run stopped and progress below 1, OnGUI draws nothing
        // afterwards.
        m_intoScene = !intoScene;
        m_fadeTimer = 0;
        UpdateAlpha();
    }

    private void OnGUI()
    {
        if (m_scriptRunning)    // 正在淡入淡出
        {
            m_fadeTimer = (ScaledTime - m_scriptStartTime) / m_fadeDuration;
            if (m_fadeTimer >= 1)
            {
                // The flag is cleared before the callback so the callback can start a new fade;
                // the alpha update and the draw below then use that new run's state.
                m_scriptRunning = false;

                // 整个脚本执行结束
                if (m_onFadeFinish != null)
                {
                    m_onFadeFinish();
                }
            }

            UpdateAlpha();
            GUI.DrawTexture(m_maskRect, m_mask);
        }
        else if (m_fadeTimer >= 1)  // 淡入淡出结束
        {
            GUI.DrawTexture(m_maskRect, m_mask);
        }
    }

    /// <summary>
    /// 由淡入淡出时间计算逐帧绘制的颜色的alpha
    /// </summary>
    private void UpdateAlpha()
    {
        if (null == m_mask)
        {
            return;
        }

        // True uses the curve value directly and false uses its complement. With the default
        // linear curve at progress 0.25, true gives alpha 0.25 and false gives 0.75.
        float a = m_intoScene ? m_fadeCurve.Evaluate(m_fadeTimer) : (1 - m_fadeCurve.Evaluate(m_fadeTimer));
        m_fadeColor.a = a;
        m_mask.SetPixel(0, 0, m_fadeColor);
        m_mask.Apply();
    }
}
