/*
 * Registers a click handler on the UIButton in Awake and reports each click first to
 * m_onClickIndex with m_mark, then to the plain m_onClick.
 */
using UnityEngine;

/// <summary>
/// 可设置Mark标记的按钮，自动封装多个按钮的回调机制，方便做通知机制，监听按钮点击的回调并获取当前code
/// </summary>
public class UI_MarkButton : MonoBehaviour {
    [SerializeField]
    protected UIButton uibutton;

    public UIButton btn
    {
        get
        {
            return uibutton;
        }
    }

    public int m_mark;

    public UnityEngine.Events.UnityAction<int> m_onClickIndex;
    public UnityEngine.Events.UnityAction m_onClick;

    void Reset()
    {
        uibutton = GetComponent<UIButton>();
    }

    /// <summary>
    /// Subclasses that override Awake must call this base version to keep the click registration.
    /// </summary>
    protected virtual void Awake()
    {
        EventDelegate.Add(uibutton.onClick, OnButtonClick);
    }


    /// <summary>
    /// 按钮点击回调，利用到代理机制，便于做数据及特效的刷新
    /// </summary>
    private void OnButtonClick()
    {
        if (m_onClickIndex != null)
            m_onClickIndex(m_mark);

        if (m_onClick != null)
            m_onClick();
    }
}
