/*
 * Shows a purchase-style confirmation dialog with title, description, cost, current amount,
 * currency icon and hint, cloned from its own UI_Manager prefab and placed under the base root.
 * Show fills every label on a fresh clone, picks the currency icon and the yes/no buttons, records
 * the clone as Me and returns it. Awake links the buttons to handlers that run the caller's
 * callback and then call Hide unless autoDestroy was true. Hide reverses the tween group, destroys
 * the object when the first tweener finishes, blocks further clicks and clears Me.
 */
using UnityEngine;
using UnityEngine.Events;

public class UI_DialogComplex : MonoBehaviour
{
    public enum ButtonType
    {
        Yes,	// 只有‘是’按钮
        YesNo,	// ‘是’ 和 ‘否’ 按钮
    }

    /// <summary>
    /// Show never hides m_iconGold, so Gold needs no case, while RMB and Diamond each turn on one
    /// extra icon.
    /// </summary>
    public enum CurrencyType
    {
        Gold = 1,					// 金币
        Diamond,				// 钻石
        RMB,					// 人民币
    }

    private static UI_DialogComplex ms_currentMe;
    public static UI_DialogComplex Me { get { return ms_currentMe; } }

    [SerializeField]
    private UILabel m_title;				// 标题
    [SerializeField]
    private UILabel m_description;			// 说明文字
    [SerializeField]
    private UILabel m_cost;					// 消耗的金额
    [SerializeField]
    private UILabel m_current;				// 拥有的金额

    [SerializeField]
    private UISprite m_iconGold;			// 金币货币图标
    [SerializeField]
    private UISprite m_iconRmb;				// 人民币货币图标
    [SerializeField]
    private UISprite m_iconDiamond;			// 钻石货币图标

    [SerializeField]
    private UILabel m_hint;					// 提示语

    [SerializeField]
    private UIButton m_yesButton;			// ‘是’按钮
    [SerializeField]
    private UIButton m_noButton;			// ‘否’按钮

    [SerializeField]
    private UILabel m_yesLabel;				// ‘是’按钮的文字	
    [SerializeField]
    private UILabel m_noLabel;				// ‘否’按钮的文字	

    [SerializeField]
    private UIGrid m_buttonsGrid;			// 按钮组基础的网格布局对象 

    [SerializeField]
    private UI_TweenGroup m_tweenGroup;		// 显示和隐藏的动画对象

    private bool m_keepAfterClicked = false;

    private bool m_isInHide = false;		// true 隐藏过程中...

    private UnityAction m_yesCallback;
    private UnityAction m_noCallback;

    public UnityAction YesCallback { set { m_yesCallback = value; } }
    public UnityAction NoCallback { set { m_noCallback = value; } }

    /// <summary>
    /// Write straight through to the button labels, so set them on the instance after Show returns
    /// it.
    /// </summary>
    public string YesLabel { set { m_yesLabel.text = value; } }
    public string NoLabel { set { m_noLabel.text = value; } }

    public UIPanel CachedPanel { get { return GetComponent<UIPanel>(); } }

    void Awake()
    {
        EventDelegate.Add(m_yesButton.onClick, OnYesButtonClick);
        EventDelegate.Add(m_noButton.onClick, OnNoButtonClick);
    }

    void OnEnable()
    {
        m_tweenGroup.PlayForward();
    }

    /// <summary>
    /// Same click flow as UI_Dialog: ignored once hiding, callback first, then Hide unless
    /// m_keepAfterClicked is set.
    /// </summary>
    private void OnYesButtonClick()
    {

        if (m_isInHide)
            return;

        if (m_yesCallback != null)
        {
            m_yesCallback();
        }

        if (!m_keepAfterClicked)
        {
            Hide(this);
        }
    }

    private void OnNoButtonClick()
    {

        if (m_isInHide)
            return;

        if (m_noCallback != null)
        {
            m_noCallback();
        }

        if (!m_keepAfterClicked)
        {
            Hide(this);
        }
    }

    /// <summary>
    /// 显示一个复杂的消息提示框
    /// </summary>
    /// <param name="title">标题</param>
    /// <param name="iconGold">金币图标</param>
    /// <param name="desc">说明文本</param>
    /// <param name="cost">消耗的金额</param>
    /// <param name="current">拥有的金额</param>
    /// <param name="currency">消耗的货币类型</param>
    /// <param name="hint">提示文本</param>
    /// <param name="buttonType">按钮类型</param>
    /// <param name="autoDestroy">点击按钮以后是否保留窗口</param>
    public static UI_DialogComplex Show(
        string title, string iconGold, string desc,
        string cost, string current, CurrencyType currency,
        string hint, ButtonType buttonType, bool autoDestroy = false)
    {

        if (null == UI_Manager.Instance.popMessage_UIPreAsset)
        {
            return null;
        }

        // Placed under the base root rather than the top root that UI_Dialog uses.
        UI_DialogComplex rt = (Instantiate(UI_Manager.Instance.popDialogComplex_UIPreAsset) as GameObject).GetComponent<UI_DialogComplex>();
        UI_Manager.AddToBaseRoot(rt.transform);

        rt.m_title.text = title;
        rt.m_iconGold.spriteName = iconGold;
        rt.m_description.text = desc;
        rt.m_cost.text = cost;
        // Only current has literal backslash-n pairs turned into line breaks; the other strings
        // are assigned unchanged.
        rt.m_current.text = current.Replace("\\n", "\n");

        // Both optional icons start hidden; RMB or Diamond re-enables one, and Gold leaves both
        // off.
        rt.m_iconRmb.gameObject.SetActive(false);
        rt.m_iconDiamond.gameObject.SetActive(false);
        switch (currency)
        {
            case CurrencyType.RMB:
                rt.m_iconRmb.gameObject.SetActive(true);
                break;
            case CurrencyType.Diamond:
                rt.m_iconDiamond.gameObject.SetActive(true);
                break;
        }

        rt.m_hint.text = hint;
        // true keeps the dialog open after a click, so the caller must call Hide.
        rt.m_keepAfterClicked = autoDestroy;

        switch (buttonType)
        {
            case ButtonType.Yes:
                rt.m_yesButton.gameObject.SetActive(true);
                rt.m_noButton.gameObject.SetActive(false);
                break;
            case ButtonType.YesNo:
                rt.m_yesButton.gameObject.SetActive(true);
                rt.m_noButton.gameObject.SetActive(true);
                break;
        }

        // Re-lays out after toggling the No button so Yes is placed correctly when it is alone.
        rt.m_buttonsGrid.Reposition();
        ms_currentMe = rt;
        return rt;
    }

    /// <summary>
    /// Mirrors UI_Dialog.Hide: null is ignored, the first tweener's finish triggers Destroy, and Me
    /// is cleared immediately.
    /// </summary>
    public static void Hide(UI_DialogComplex view)
    {
        UI_DialogComplex defView = view;

        if (null == defView)
        {
            return;
        }

        defView.m_tweenGroup.PlayReverse();
        EventDelegate.Add(defView.m_tweenGroup.GetTweener(0).onFinished, delegate
        {
            Destroy(defView.gameObject);
        });

        defView.m_isInHide = true;

        ms_currentMe = null;
    }
}
