/*
 * Shows a recharge offer when the player lacks diamonds or gold, through two separate paths. The
 * static path starts in ShowHint. Depending on EnableCloseBillPop and BeginId, it either starts a
 * recharge at once or instantiates the prefab into m_hintScript and DataPool.m_PointOutScript,
 * fills the labels from store row 105 (diamond) or 110 (gold), and wires the buttons to static
 * handlers. Those handlers close the pop-up through onStaticBackClick and Hide, which reverses the
 * tween and destroys the object. The instance path, InitPointOutView, reuses an existing object,
 * picks the item through DataPool.GetNearestBilling, and only toggles it active. In both paths,
 * buying calls DataPool.RechargeBegin with type 1 for diamonds and 2 for gold.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VeldaRel.ArmourWarrior;

public class PointOutScript : MonoBehaviour
{
    public GameObject viewBody;
    public UISprite typeIcon;
    public UILabel typeDise;
    public UILabel payText;
    public UILabel getText;
    public UIButton backBtn;
    public UIButton buyBtn;
    /// <summary>
    /// Action to run after a successful purchase; the static path takes it from
    /// DataPool.OnBuySucess and the instance path from the avatar choice panel's m_buyAction.
    /// </summary>
    public UnityEngine.Events.UnityAction mAction;

    /// <summary>
    /// Drives the show and hide animation; Hide plays it in reverse and destroys the object once
    /// tweener 0 finishes.
    /// </summary>
    [SerializeField]
    private UI_TweenGroup m_tweenGroup;
    private WealthData.Type m_wealthType;
    /// <summary>
    /// Store row index passed to RechargeBegin; ShowHint fixes it at 105 for diamonds and 110 for
    /// gold, and InitPointOutView looks it up.
    /// </summary>
    private int m_itemIndex = 0;
    private int m_payValue = 0;
    private int m_getCount = 0;

    #region  静态属性
    /// <summary>
    /// The one pop-up the static methods work on, set by ShowHint; StaticInit and the static click
    /// handlers dereference it, so ShowHint must have created it first.
    /// </summary>
    static private PointOutScript m_hintScript;

    /// <summary>
    /// Set true once ShowHint gets past the direct-recharge cases, even if it then returns early,
    /// and set false by Hide.
    /// </summary>
    public static bool m_bCanShowGiftBag;
    /// <summary>
    /// Remembers the BeginId from the latest ShowHint call.
    /// </summary>
    public static int m_GiftBegId;
    #endregion

    /// <summary>
    /// Written back to DataPool.m_currentNode by StaticBuySuccess when no pop-up is registered.
    /// </summary>
    static public NodeType lastNodeType = NodeType.None;
    /// <summary>
    /// Clears the purchase fields of m_hintScript; ShowHint calls it only after instantiating,
    /// since a null m_hintScript would throw here.
    /// </summary>
    public static void StaticInit()
    {
        m_hintScript.m_itemIndex = 0;
        m_hintScript.m_payValue = 0;
        m_hintScript.m_getCount = 0;
        m_hintScript.mAction = null;
    }

    public static void ShowHint(WealthData.Type _wealtType, int _num, int BeginId = 0)
    {
        // 弹出不足信息的时针对两个礼包预设添加弹出充值
        m_GiftBegId = BeginId;
        // Modes that bypass the pop-up and recharge directly: 1 always, 2 only for BeginId 2, 3
        // only for BeginId 1, 4 for BeginId 1 or 2. For example, mode 3 with BeginId 2 falls
        // through to the pop-up. A bypassed call with a type other than Diamond or Gold returns
        // without doing anything.
        if (SingletonEx<PopupGiftPakegeManage>.Instance.EnableCloseBillPop == 1)
        {
            int _tempId = 105;
            int _mulity = 0;
            if (_wealtType == WealthData.Type.Diamond)
            {
                _tempId = 105;
                // The price is the RMB column of the fixed row, and the first argument, 1 for
                // diamonds, matches onStaticBuyClick.
                _mulity = SheetManager.Store.FindByType_Idx((int)_wealtType, _tempId).RMB;
                SingletonBehaviour<DataPool>.Instance.RechargeBegin(1, _tempId, _mulity);
            }
            else if (_wealtType == WealthData.Type.Gold)
            {
                _tempId = 110;
                _mulity = SheetManager.Store.FindByType_Idx((int)_wealtType, _tempId).RMB;
                SingletonBehaviour<DataPool>.Instance.RechargeBegin(2, _tempId, _mulity);
            }
            return;
        }
        else if (SingletonEx<PopupGiftPakegeManage>.Instance.EnableCloseBillPop == 2)
        {
            if (BeginId == 2)
            {
                int _tempId = 105;
                int _mulity = 0;
                if (_wealtType == WealthData.Type.Diamond)
                {
                    _tempId = 105;
                    _mulity = SheetManager.Store.FindByType_Idx((int)_wealtType, _tempId).RMB;
                    SingletonBehaviour<DataPool>.Instance.RechargeBegin(1, _tempId, _mulity);
                }
                else if (_wealtType == WealthData.Type.Gold)
                {
                    _tempId = 110;
                    _mulity = SheetManager.Store.FindByType_Idx((int)_wealtType, _tempId).RMB;
                    SingletonBehaviour<DataPool>.Instance.RechargeBegin(2, _tempId, _mulity);
                }
                return;
            }
        }
        else if (SingletonEx<PopupGiftPakegeManage>.Instance.EnableCloseBillPop == 3)
        {
            if (BeginId == 1)
            {
                int _tempId = 105;
                int _mulity = 0;
                if (_wealtType == WealthData.Type.Diamond)
                {
                    _tempId = 105;
                    _mulity = SheetManager.Store.FindByType_Idx((int)_wealtType, _tempId).RMB;
                    SingletonBehaviour<DataPool>.Instance.RechargeBegin(1, _tempId, _mulity);
                }
                else if (_wealtType == WealthData.Type.Gold)
                {
                    _tempId = 110;
                    _mulity = SheetManager.Store.FindByType_Idx((int)_wealtType, _tempId).RMB;
                    SingletonBehaviour<DataPool>.Instance.RechargeBegin(2, _tempId, _mulity);
                }
                return;
            }
        }
        else if (SingletonEx<PopupGiftPakegeManage>.Instance.EnableCloseBillPop == 4)
        {
            if (BeginId == 1 || BeginId == 2)
            {
                int _tempId = 105;
                int _mulity = 0;
                if (_wealtType == WealthData.Type.Diamond)
                {
                    _tempId = 105;
                    _mulity = SheetManager.Store.FindByType_Idx((int)_wealtType, _tempId).RMB;
                    SingletonBehaviour<DataPool>.Instance.RechargeBegin(1, _tempId, _mulity);
                }
                else if (_wealtType == WealthData.Type.Gold)
                {
                    _tempId = 110;
                    _mulity = SheetManager.Store.FindByType_Idx((int)_wealtType, _tempId).RMB;
                    SingletonBehaviour<DataPool>.Instance.RechargeBegin(2, _tempId, _mulity);
                }
                return;
            }
        }

        m_bCanShowGiftBag = true;
        // Only HintPrefab is checked here, although PointOutPrefab is the one instantiated below.
        if (null == SingletonBehaviour<UI_Manager>.Instance.HintPrefab)
        {
            GlobalDebug.LogError("没有找到可用预设 HintPrefab");
            return;
        }
        // A non-null m_PointOutScript means a pop-up is already open, so only one is shown at a time. It
        // is cleared in onStaticBackClick and StaticBuySuccess.
        if (DataPool.m_PointOutScript != null)
        {
            return;
        }
        UI_QuataNexStorePanel.HideMenuEffShow(true);
        m_hintScript = (Instantiate(SingletonBehaviour<UI_Manager>.Instance.PointOutPrefab) as GameObject).GetComponent<PointOutScript>();
        // Outside battle the pop-up goes under the top UI root; in battle it goes under the base
        // root.
        if (!SingletonBehaviour<DataPool>.Instance.m_isOnBattleScene)
        {
            UI_Manager.AddToTopRoot(m_hintScript.transform);
        }
        else
        {
            UI_Manager.AddToBaseRoot(m_hintScript.transform);
        }
        // Registering here makes later ShowHint calls return at the check above until
        // onStaticBackClick or StaticBuySuccess clears it.
        DataPool.m_PointOutScript = m_hintScript;
        // Hides the recommend tag under the pop-up; onStaticBackClick shows it again.
        if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelDetailPanel))
        {
            UI_Manager.GetPanel<UI_LevelDetailPanel>(UI_Manager.PanelType.LevelDetailPanel).ShowOrHideRecommendTag(false);
        }

        StaticInit();
        m_hintScript.m_wealthType = _wealtType;
        string temMarkStr = string.Empty;
        if (_wealtType == WealthData.Type.Diamond)
        {
            temMarkStr = "钻石";
        }
        else if (_wealtType == WealthData.Type.Gold)
        {
            temMarkStr = "金币";
        }
        else
        {
            return;
        }

        // Any type reaching this point is Diamond or Gold, since other types returned above.
        if (m_hintScript.m_wealthType == WealthData.Type.Diamond)
        {
            m_hintScript.m_itemIndex = 105;
        }
        else
        {
            m_hintScript.m_itemIndex = 110;
        }
        m_hintScript.m_payValue = SheetManager.Store.FindByType_Idx((int)m_hintScript.m_wealthType, m_hintScript.m_itemIndex).RMB;
        // Diamonds are counted from RMBCount and gold from GoldCount; a diamond row's GoldCount is
        // also shown below as bonus gold.
        if (m_hintScript.m_wealthType == WealthData.Type.Diamond)
        {
            m_hintScript.m_getCount = SheetManager.Store.FindByType_Idx((int)m_hintScript.m_wealthType, m_hintScript.m_itemIndex).RMBCount;
        }
        else
        {
            m_hintScript.m_getCount = SheetManager.Store.FindByType_Idx((int)m_hintScript.m_wealthType, m_hintScript.m_itemIndex).GoldCount;
        }
        m_hintScript.typeIcon.spriteName = SheetManager.Store.FindByType_Idx((int)m_hintScript.m_wealthType, m_hintScript.m_itemIndex).Resource;
        string disTip = "{0}，可以用来满足您的各种{1}消耗需求！";
        string tempTypeDise = SheetManager.Store.FindByType_Idx((int)m_hintScript.m_wealthType, m_hintScript.m_itemIndex).Descirbe;
        m_hintScript.typeDise.text = string.Format(disTip, tempTypeDise, temMarkStr);
        m_hintScript.payText.text = string.Format("{0}元", m_hintScript.m_payValue);

        // The run of spaces in the prompt leaves a gap for payText, which is then placed at x
        // -106.5 for diamond rows and -46 for gold rows.
        string getTipstr = string.Format("是否花费                     购买 {0} {1}", m_hintScript.m_getCount, temMarkStr);
        if (m_hintScript.m_wealthType == WealthData.Type.Diamond)
        {
            getTipstr += string.Format(",[FFD700]赠送{0}金币[-]", SheetManager.Store.FindByType_Idx((int)m_hintScript.m_wealthType, m_hintScript.m_itemIndex).GoldCount);
            m_hintScript.payText.transform.localPosition = new Vector3(-106.5f, -57, 0);
        }
        else
        {
            m_hintScript.payText.transform.localPosition = new Vector3(-46, -57, 0);
        }
        m_hintScript.getText.text = getTipstr;

        // Back goes through OnBackClick so battle flags get cleared; buy uses the values stored
        // above.
        EventDelegate.Add(m_hintScript.backBtn.onClick, new EventDelegate.Callback(OnBackClick));
        EventDelegate.Add(m_hintScript.buyBtn.onClick, new EventDelegate.Callback(onStaticBuyClick));
    }

    /// <summary>
    /// Starts the recharge for the row and price that ShowHint stored on m_hintScript; it does not
    /// close the pop-up.
    /// </summary>
    public static void onStaticBuyClick()
    {
        if (m_hintScript.m_wealthType == WealthData.Type.Diamond)
        {
            SingletonBehaviour<DataPool>.Instance.RechargeBegin(1, m_hintScript.m_itemIndex, m_hintScript.m_payValue);
        }
        else if (m_hintScript.m_wealthType == WealthData.Type.Gold)
        {
            SingletonBehaviour<DataPool>.Instance.RechargeBegin(2, m_hintScript.m_itemIndex, m_hintScript.m_payValue);
        }
    }

    /// <summary>
    /// A pop-up closed during battle first resets four BattleManager flags, then closes normally.
    /// </summary>
    public static void OnBackClick()
    {
        //如果是在战斗中弹出的话，需要清空一些战斗场景中的标记 
        if (SingletonBehaviour<DataPool>.Instance.m_isOnBattleScene)
        {
            Singleton<BattleManager>.Instance.bInit0401 = false;
            Singleton<BattleManager>.Instance.b0401HeadPic = false;
            Singleton<BattleManager>.Instance.bShow0401 = false;
            Singleton<BattleManager>.Instance.bYao0402 = false;
        }
        onStaticBackClick();
    }

    /// <summary>
    /// Unregisters the pop-up so ShowHint can open another one. It restores the level detail
    /// panel's tag and button, or on the main menu resets the avatar panel's recommend flag. flag
    /// is true only when called from StaticBuySuccess, and it stops RandomClickIcon from firing
    /// after a purchase.
    /// </summary>
    public static void onStaticBackClick(bool flag=false)
    {
        DataPool.m_PointOutScript = null;
        if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelDetailPanel) )
        {
            UI_Manager.GetPanel<UI_LevelDetailPanel>(UI_Manager.PanelType.LevelDetailPanel).ShowOrHideRecommendTag(true);
           UI_Manager.GetPanel<UI_LevelDetailPanel>(UI_Manager.PanelType.LevelDetailPanel).buttonDisabled = false;
        }
        // 由于标记 m_isGoingToRecommendView 的设置比进入商店界面要晚，所以在这里添加了判定条件
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.MainMenu)
        {
            UI_AvatarChoicePanel TempChoicePanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
            if (!flag)
            {
                if (TempChoicePanel.m_isGoingToRecommendView)
                {
                    TempChoicePanel.RandomClickIcon();
                }
            }

            TempChoicePanel.m_isGoingToRecommendView = false;
        }

        // m_hintScript is not cleared, so after the tween it refers to a destroyed object until
        // ShowHint replaces it.
        Hide(m_hintScript);
    }

    /// <summary>
    /// Although an instance method, it works on the static pop-up state; with nothing registered it
    /// restores lastNodeType as the current node and closes.
    /// </summary>
    public void StaticBuySuccess()
    {
        if (DataPool.m_PointOutScript == null)
        {  //战斗中触发的兑换，不是从AvatorChoose过来的，因此需要 return back
            SingletonBehaviour<DataPool>.Instance.m_currentNode = lastNodeType;
            onStaticBackClick();
            return;
        }

        // The pending purchase action comes from DataPool.OnBuySucess. It is cleared before it is
        // invoked so it runs only once.
        DataPool.m_PointOutScript.mAction = DataPool.OnBuySucess;
        if (DataPool.m_PointOutScript.mAction != null)
        {
            // Cleared before the call so a nested purchase sees no stale action.
            DataPool.OnBuySucess = null;
            DataPool.m_PointOutScript.mAction();
            DataPool.m_PointOutScript = null;
        }
        // true keeps onStaticBackClick from triggering RandomClickIcon after a purchase.
        onStaticBackClick(true);
    }


    #region 静态部分
    /// <summary>
    /// A null script does nothing. Destruction waits for tweener 0 to finish, so the reverse
    /// animation plays out first.
    /// </summary>
    public static void Hide(PointOutScript _script)
    {
        PointOutScript tempScript = _script;
        if (null == tempScript)
        {
            return;
        }
        tempScript.m_tweenGroup.PlayReverse();
        m_bCanShowGiftBag = false;

        EventDelegate.Add(tempScript.m_tweenGroup.GetTweener(0).onFinished, () =>
        {
            Destroy(tempScript.gameObject);
        });
    }
    #endregion

    /// <summary>
    /// Instance counterpart of StaticInit, run at the start of each InitPointOutView.
    /// </summary>
    private void Init()
    {
        m_itemIndex = 0;
        m_payValue = 0;
        m_getCount = 0;
        mAction = null;
    }

    /// <summary>
    /// Fills and shows an already existing pop-up for the given shortfall; types other than Diamond
    /// or Gold return before anything is shown.
    /// </summary>
    public void InitPointOutView(WealthData.Type _wealtType, int _num)
    {
        Init();

        m_wealthType = _wealtType;
        string temMarkStr = string.Empty;
        if (_wealtType == WealthData.Type.Diamond)
        {
            temMarkStr = "钻石";
        }
        else if (_wealtType == WealthData.Type.Gold)
        {
            temMarkStr = "金币";
        }
        else
        {
            return;
        }

        // _num is negated before the lookup; a result of 0 means no row was chosen and triggers
        // the fallback below.
        m_itemIndex = SingletonBehaviour<DataPool>.Instance.GetNearestBilling((int)m_wealthType, -_num);
        if (m_itemIndex == 0)
        {
            List<SheetManager.StoreRow> _list = SheetManager.Store.FindByType((int)m_wealthType);
            // Ascending sort by the count the player would receive, so the last row offers the
            // most. For example, gold counts 100, 500 and 2000 give the 2000 row's commodity_idx.
            // An empty list would make _list[-1] throw.
            _list.Sort((SheetManager.StoreRow t1, SheetManager.StoreRow t2) => {    //按照钻石数量升序对当前数据进行排序

                if (m_wealthType == WealthData.Type.Diamond)
                {
                    return t1.RMBCount.CompareTo(t2.RMBCount);
                }
                else
                {
                    return t1.GoldCount.CompareTo(t2.GoldCount);
                }
            });
            m_itemIndex = _list[_list.Count - 1].commodity_idx;
        }

        m_payValue = SheetManager.Store.FindByType_Idx((int)m_wealthType, m_itemIndex).RMB;

        if (m_wealthType == WealthData.Type.Diamond)
        {
            m_getCount = SheetManager.Store.FindByType_Idx((int)m_wealthType, m_itemIndex).RMBCount;
        }
        else
        {
            m_getCount = SheetManager.Store.FindByType_Idx((int)m_wealthType, m_itemIndex).GoldCount;
        }

        typeIcon.spriteName = SheetManager.Store.FindByType_Idx((int)m_wealthType, m_itemIndex).Resource;
        string disTip = "{0}，可以用来满足您的各种{1}消耗需求！";
        string tempTypeDise = SheetManager.Store.FindByType_Idx((int)m_wealthType, m_itemIndex).Descirbe;
        typeDise.text = string.Format(disTip, tempTypeDise, temMarkStr);
        // Unlike ShowHint, price and amount are full sentences in their own labels and payText is
        // not moved.
        payText.text = string.Format("是否花费 {0} 元", m_payValue);
        getText.text = string.Format("购买 {0} {1}!", m_getCount, temMarkStr);

        EventDelegate.Add(backBtn.onClick, new EventDelegate.Callback(onBackClick));
        EventDelegate.Add(buyBtn.onClick, new EventDelegate.Callback(onBuyClick));

        ShowView();
    }


    public void onBuyClick()
    {
        if (m_wealthType == WealthData.Type.Diamond)
        {
            SingletonBehaviour<DataPool>.Instance.RechargeBegin(1, m_itemIndex, m_payValue);
        }
        else if (m_wealthType == WealthData.Type.Gold)
        {
            SingletonBehaviour<DataPool>.Instance.RechargeBegin(2, m_itemIndex, m_payValue);
        }
    }

    /// <summary>
    /// Only deactivates the object, so it stays available for a later InitPointOutView.
    /// </summary>
    public void onBackClick()
    {
        HideView();
    }

    public void ShowView()
    {
        gameObject.SetActive(true);
    }

    public void HideView()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the view, then runs the avatar panel's pending buy action once, clearing it through
    /// SetBuyAction(null) before and after the call.
    /// </summary>
    public void BuySuccess()
    {
        HideView();
        UI_AvatarChoicePanel choosePanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
        mAction = choosePanel.m_buyAction;
        if (mAction != null)
        {
            choosePanel.SetBuyAction(null);
            mAction();
            choosePanel.SetBuyAction(null);

            HideView();
        }
    }

    /// <summary>
    /// Drops any pending buy action so a later success cannot run it, then hides the view.
    /// </summary>
    public void BuyFailed()
    {
        UI_AvatarChoicePanel choosePanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);

        if (choosePanel.m_buyAction != null)
        {
            choosePanel.SetBuyAction(null);
        }
        HideView();
    }
}
