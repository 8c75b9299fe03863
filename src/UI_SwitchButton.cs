/*
 * Each click on this two-state button flips isOn, swaps the UIButton's normal sprite between the
 * on and off names, then calls m_onClick.
 */
using UnityEngine;

/// <summary>
/// 两个状态的按钮，满足点击图片切换和值切换
/// </summary>
public class UI_SwitchButton : MonoBehaviour {
    public string m_onSpriteName, m_offSpriteName;

    bool isOn;
    /// <summary>
    /// Until this is first set, the button shows its designed sprite while isOn starts false.
    /// </summary>
    public bool switchItem
    {
        set
        {
            isOn = value;
            uibutton.normalSprite = isOn ? m_onSpriteName : m_offSpriteName;
        }
    }

    [SerializeField]
    private UIButton uibutton;

    void Reset()
    {
        uibutton = GetComponent<UIButton>();
    }

    void Awake()
    {
        EventDelegate.Add(uibutton.onClick, OnButtonClick);
    }

    private void OnButtonClick()
    {
        switchItem = !isOn;

        if (m_onClick != null)
            m_onClick();
    }

    public UnityEngine.Events.UnityAction m_onClick;
}
