/*
 * Bottom wealth bar showing power, keys, gold and diamonds read from DataPool's player unit. The
 * power and key add buttons open confirm popups. Confirming grants the configured maximum of that
 * resource, counts the purchase, logs a statistics event and calls Refresh to redraw the labels.
 * Gold and diamond buttons log an event keyed to the current panel and switch to the store panel.
 * Show and Hide play the tween group forward or back and set m_isMoving, which stays set until
 * MoveFinish clears it.
 */
using UnityEngine;

public class UI_BottomWealthPanel : UI_BasePanel
{

    #region 属性
    [Header("Power")]
    public GameObject m_powerSprite;
    public UILabel m_powerValue;
    public UILabel m_maxPower;
    public UIButton m_powerAdd;
    public GameObject m_powerTip;
    public UILabel powerBuyCount;
    public UILabel m_timeLabel;
    public UILabel m_nextPowerTime;
    public GameObject m_buyPower;
    public UIButton m_buyPowerNo;
    public UIButton m_buyPowerYes;
    public UILabel m_buyPowerMust;
    public UILabel m_buyPowerGot;
    public UILabel m_buyPowerCount;

    [Header("Key")]
    public GameObject m_KeySprite;
    public UILabel m_KeyValue;
    public UILabel m_maxKey;
    public UIButton m_KeyAdd;
    public GameObject m_KeyTip;
    public UILabel keyBuyCount;
    public UILabel m_timeLabelKey;
    public UILabel m_nextKeyTime;
    public GameObject m_buyKey;
    public UIButton m_buyKeyNo;
    public UIButton m_buyKeyYes;
    public UILabel m_buyKeyMust;
    public UILabel m_buyKeyGot;
    public UILabel m_buyKeyCount;

    [Header("Gold")]
    public UILabel m_goldValue;
    public UIButton m_goldAdd;

    [Header("Diamond")]
    public UILabel m_diamondValue;
    public UIButton m_diamondAdd;

    [Header("Other")]
    public Transform m_trans;
    public UI_TweenGroup m_tweenGroup;


    #endregion


    /// <summary>
    /// True from Show or Hide until MoveFinish; while it is set, gold and diamond clicks are
    /// ignored.
    /// </summary>
    private bool m_isMoving = false;

    #region 生命周期
    void Awake()
    {
        // onPress passes true on press and false on release, so each tip shows only while its icon
        // is held.
        UIEventListener.Get(m_powerSprite).onPress += buttonPowerTip;
        UIEventListener.Get(m_KeySprite).onPress += buttonKeyTip;

        EventDelegate.Add(m_powerAdd.onClick, OnAddPowerClick);
        EventDelegate.Add(m_KeyAdd.onClick, OnAddKeyClick);
        EventDelegate.Add(m_goldAdd.onClick, OnAddGoldClick);
        EventDelegate.Add(m_diamondAdd.onClick, OnAddDiamondClick);

        EventDelegate.Add(m_buyPowerNo.onClick, buttonBuyPowerClose);
        EventDelegate.Add(m_buyPowerYes.onClick, buttonBuyPowerOK);

        EventDelegate.Add(m_buyKeyNo.onClick, buttonBuyKeyClose);
        EventDelegate.Add(m_buyKeyYes.onClick, buttonBuyKeyOK);

        // Both purchase popups start hidden until an add button opens them.
        HideBuyPower();
        HideBuyKey();
    }
    #endregion


    #region 购买钥匙
    public void ShowBuyKey()
    {
        m_buyKey.SetActive(true);
        // The popup shows the amount that will be granted (KeyMax) and the number of purchases
        // made so far.
        m_buyKeyGot.text = GetBuyKeyGot().ToString();
        m_buyKeyCount.text = DataPool.Instance.playerUnit.BuyKeyTime.ToString();

    }

    void HideBuyKey()
    {
        m_buyKey.SetActive(false);
    }

    void buttonKeyTip(GameObject go, bool isOver)
    {
        m_KeyTip.SetActive(isOver);
    }

    void buttonBuyKeyClose()
    {
        HideBuyKey();
    }

    int GetBuyKeyGot()
    {
        return SingletonBehaviour<DataPool>.Instance.KeyMax;
    }

    void buttonBuyKeyOK()
    {
        HideBuyKey();
        // The amount added is KeyMax itself, not the gap to the maximum; e.g. with KeyMax 10, a
        // confirm asks AddKey for 10 whatever the current count.
        DataPool.Instance.playerUnit.AddKey(GetBuyKeyGot(), AnalyzeType.BuyKey);
        DataPool.Instance.playerUnit.BuyKeyTime += 1;
        StatisticsManager.onEvent("BT_BuyKeyOK");

        if (UI_Manager.IsPanelActive(UI_Manager.PanelType.EndlessLevelPanel))
        {

        }

        // Refresh redraws the key count and purchase counter from the updated player data.
        Refresh();
    }
    #endregion

    #region 购买体力
    public void ShowBuyPower()
    {
        m_buyPower.SetActive(true);
        // Places the popup at the UI manager's local origin converted to world space.
        m_buyPower.transform.position = UI_Manager.Instance.transform.TransformPoint(new Vector3(0, 0, 0));
        m_buyPowerGot.text = GetBuyPowerGot().ToString();
        m_buyPowerCount.text = DataPool.Instance.playerUnit.BuyPowerTime.ToString();
    }

    void HideBuyPower()
    {
        m_buyPower.SetActive(false);
    }

    void buttonPowerTip(GameObject go, bool isOver)
    {
        m_powerTip.SetActive(isOver);
    }

    void buttonBuyPowerClose()
    {
        HideBuyPower();
    }

    int GetBuyPowerGot()
    {
        return SingletonBehaviour<DataPool>.Instance.PowerMax;
    }

    void buttonBuyPowerOK()
    {
        HideBuyPower();
        // As with keys, the grant is the full PowerMax, and BuyPowerTime rises by one per confirm.
        DataPool.Instance.playerUnit.AddPower(GetBuyPowerGot(), AnalyzeType.BuyPower);
        DataPool.Instance.playerUnit.BuyPowerTime += 1;
        StatisticsManager.onEvent("BT_BuyPowerOK");
        Refresh();
    }
    #endregion

    #region IFUConcretePanel
    public override void Show()
    {
        // Set here; only MoveFinish clears it.
        m_isMoving = true;
        m_tweenGroup.PlayForward();

        m_powerTip.SetActive(false);//这是Unity的BUG，是3.5.6的bug，会保留父物体上一次状态
        m_KeyTip.SetActive(false);
        Refresh();
    }
    public override void Hide()
    {
        m_isMoving = true;
        m_tweenGroup.PlayReverse();
    }

    public override void Refresh()
    {

        // Power, gold and diamonds are cast to int before display; keys need no cast.
        int curPower = (int)SingletonBehaviour<DataPool>.Instance.playerUnit.Power;
        int currGold = (int)SingletonBehaviour<DataPool>.Instance.playerUnit.Money;
        int currDiam = (int)SingletonBehaviour<DataPool>.Instance.playerUnit.RMB;
        int currKey = DataPool.Instance.playerUnit.KeyCount;
        // Values above 99999999 are shortened with OmitThousand; anything up to that prints in
        // full.
        m_diamondValue.text = currDiam > 99999999 ? CommonFunc.OmitThousand(currDiam) : currDiam.ToString(); ;
        m_goldValue.text = currGold > 99999999 ? CommonFunc.OmitThousand(currGold) : currGold.ToString();

        m_KeyValue.text = currKey.ToString();
        // Blue marks a count above the cap, e.g. 12 keys with KeyMax 10; at or below the cap the
        // label is white.
        m_KeyValue.color = currKey > SingletonBehaviour<DataPool>.Instance.KeyMax ? Color.blue : Color.white;
        m_maxKey.text = "/" + SingletonBehaviour<DataPool>.Instance.KeyMax.ToString();

        m_powerValue.text = curPower.ToString();
        m_powerValue.color = curPower > SingletonBehaviour<DataPool>.Instance.PowerMax ? Color.blue : Color.white;
        m_maxPower.text = "/" + SingletonBehaviour<DataPool>.Instance.PowerMax.ToString();
        // powerBuyCount and keyBuyCount show the purchase counters that the confirm handlers
        // raise.
        powerBuyCount.text = SingletonBehaviour<DataPool>.Instance.playerUnit.BuyPowerTime.ToString();

        keyBuyCount.text = SingletonBehaviour<DataPool>.Instance.playerUnit.BuyKeyTime.ToString();
    }
    #endregion

    #region 时间转换
    /// <summary>
    /// Formats seconds as HH:MM:SS. For example, 3725 gives sec 5, hour 1 and min (3725-3600)/60 =
    /// 2, so the result is "01:02:05". Hours are not capped, so 100 hours or more print three
    /// digits.
    /// </summary>
    string ToTimeFormat(int secondsLeft)
    {
        string timeFormat = string.Empty;

        int sec = secondsLeft % 60;
        int hour = secondsLeft / 3600;
        int min = (secondsLeft - hour * 3600) / 60;

        string strSec = sec < 10 ? "0" + sec.ToString() : sec.ToString();
        string strMin = min < 10 ? "0" + min.ToString() : min.ToString();
        string strHour = hour < 10 ? "0" + hour.ToString() : hour.ToString();
        timeFormat = strHour + ":" + strMin + ":" + strSec;

        return timeFormat;
    }
    #endregion

    #region Update
    void Update()
    {
    }
    #endregion

    void OnAddKeyClick()
    {
        ShowBuyKey();
    }

    void OnAddPowerClick()
    {
        ShowBuyPower();
    }

    void OnAddGoldClick()
    {
        // Ignored during a show or hide movement and while a recharge is in progress.
        if (m_isMoving) return;

        if (SingletonBehaviour<DataPool>.Instance.m_isRecharging) return;

        // Only these three panels log an event; from any other panel the click goes straight to
        // the store.
        if (UI_Manager.CurPanelType == UI_Manager.PanelType.ChoiceAvatarPanel)
        {
            StatisticsManager.onEvent("Main_BTAddMoney");
        }
        else if (UI_Manager.CurPanelType == UI_Manager.PanelType.EquipmentPanel)
        {
            StatisticsManager.onEvent("AddEng_BTAddMoney");
        }
        else if (UI_Manager.CurPanelType == UI_Manager.PanelType.EquipmentUpgradePanel)
        {
            StatisticsManager.onEvent("UpStar_BTAddMoney");
        }

        // Prepares the store page, opens its gold view and then makes it the current panel.
        UI_QuataNexStorePanel.PanelNavigatePage();
        UI_Manager.GetPanel<UI_QuataNexStorePanel>(UI_Manager.PanelType.QuataNexStorePanel).ShowGoldView();
        UI_Manager.ChangePanel(UI_Manager.PanelType.QuataNexStorePanel, false);
    }

    void OnAddDiamondClick()
    {
        if (m_isMoving) return;

        if (SingletonBehaviour<DataPool>.Instance.m_isRecharging) return;

        if (UI_Manager.CurPanelType == UI_Manager.PanelType.ChoiceAvatarPanel)
        {
            StatisticsManager.onEvent("Main_BTAddRMB");
        }
        else if (UI_Manager.CurPanelType == UI_Manager.PanelType.EquipmentPanel)
        {
            StatisticsManager.onEvent("AddEng_BTAddRMB");
        }
        else if (UI_Manager.CurPanelType == UI_Manager.PanelType.EquipmentUpgradePanel)
        {
            StatisticsManager.onEvent("UpStar_BTAddRMB");
        }

        // Same flow as gold; only the logged event names differ.
        UI_QuataNexStorePanel.PanelNavigatePage();
        UI_Manager.GetPanel<UI_QuataNexStorePanel>(UI_Manager.PanelType.QuataNexStorePanel).ShowGoldView();
        UI_Manager.ChangePanel(UI_Manager.PanelType.QuataNexStorePanel, false);
    }

    void OnHelpButtonClick()
    {
    }

    //入口
    public void MoveFinish()
    {
        m_isMoving = false;
    }
}
