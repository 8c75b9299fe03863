/*
 * Drives the avatar level-up panel inside the avatar choice panel: it slides in from the left,
 * fills two property views with the selected avatar's data and sets up the buy, max-level or claim
 * button. An avatar not yet owned shows its purchase price, and an owned one shows its level and
 * the one-key-to-max price. Purchases and upgrades test funds with SimAddMoney or SimAddRMB, then
 * spend, record statistics and refresh. On a shortfall they store a retry method in
 * DataPool.OnBuySucess and show a hint.
 */
using UnityEngine;
using System;
using VeldaRel.ArmourWarrior;

public class PlayerLevelUpView : MonoBehaviour {
    /// <summary>
    /// Chooses which of the two views is filled: UP is topPropertyView and BOTTOM is
    /// bottomPropertyView.
    /// </summary>
    public enum EnumViewPos
    {
        UP = 0,
        BOTTOM = 1,
    }

    /// <summary>
    /// Looked up in Start; InitPropertyView returns early while it is still null.
    /// </summary>
    [System.NonSerialized]
    public UI_AvatarChoicePanel avatarChoicePanel;

    public GameObject playerLevelUpPre;
    public GameObject propertyPrefab;

    public GameObject BuyButtonName;         ///<! 新增购买

    public GameObject OnePressToMax;

    public GameObject GetButtonName;        ///<! 新增领取

    public GameObject MaxLevelTip;

    public GameObject NameNode;

    public Transform viewBody;
    public UIButton backBtn;
    public UIButton checkBtn;

    public UILabel spendText;
    public GameObject spendIcon;
    public GameObject avatarLevelText;
    public UILabel gameMoneyText;


    public UILabel levelText;


    /// <summary>
    /// Both views are built lazily by CreatePropertyView and reused on later fills.
    /// </summary>
    [System.NonSerialized]
    public GameObject topPropertyView;

    [System.NonSerialized]
    public GameObject bottomPropertyView;

    /// <summary>
    /// Copy of the choice panel's current avatar id taken by SetAvatarID. Purchases and the one-key
    /// upgrade act on this copy, while ClickToLevelUp reads the panel directly.
    /// </summary>
    int m_avatarID;

    AvatarData m_currentAvatar;
    public bool isShow;
    public bool isMainMenu;

    /// <summary>
    /// Slide distance: the body moves between x = 419 - 600 = -181 and its resting position (419,
    /// 12, 0).
    /// </summary>
    float mObjectMoveWidth = 600;
    Vector3 vStartPos = new Vector3(419, 12,0);



    // Use this for initialization
	void Start ()
    {
        // Puts the body at rest; the animations slide it from or to 600 units left of here.
        viewBody.localPosition = vStartPos;
        avatarChoicePanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
	}

    public void Show()
    {
        // The views are filled before the object is made active and the slide-in starts.
        InitPropertyView(PropertyEnum.PanelType.PLAYERLEVELUP);
        gameObject.SetActive(true);
        ShowAnimation();
    }

    private void ShowAnimation(float costTime = 0.2f)
    {
        isShow = true;
        TweenPosition tween = viewBody.GetComponent<TweenPosition>();
        // Resetting before from and to are changed restarts the tween at its start instead of
        // carrying on from where an interrupted tween stood.
        tween.ResetToBeginning();
        tween.from = new Vector3(vStartPos.x - mObjectMoveWidth, vStartPos.y, vStartPos.z);
        tween.to = vStartPos;
        tween.duration = costTime;
        // When the tween finishes, AnimationEnd is called on this object by message.
        tween.eventReceiver = gameObject;
        tween.callWhenFinished = "AnimationEnd";

        tween.PlayForward();
    }

    private void HideAnimation(bool isDestroy = true)
    {
        isShow = false;
        TweenPosition tween = viewBody.GetComponent<TweenPosition>();
        tween.ResetToBeginning();
        tween.to = new Vector3(vStartPos.x - mObjectMoveWidth, vStartPos.y, vStartPos.z);
        tween.from = vStartPos;
        tween.callWhenFinished = "AnimationEnd";
        // With isDestroy false the finish message goes to viewBody instead, so this object's
        // AnimationEnd is not called for that hide.
        if (isDestroy)
        {
            tween.eventReceiver = gameObject;
        }
        else
        {
            tween.eventReceiver = viewBody.gameObject;
        }
        tween.PlayForward();
    }

    void AnimationEnd()
    {
        avatarChoicePanel.ShowBigMask2(false);
        // isShow tells a finished hide from a finished show: only after a hide is the panel
        // deactivated and the choice panel restored.
        if (!isShow)
        {
            gameObject.SetActive(false);
            UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).BackToAvatarChoicePanel();
        }
    }

    /// <summary>
    /// 升级界面关闭并返回捕将面板
    /// </summary>
    /// <param name="isDestroy"></param>
    public void Hide(bool isDestroy = true)
    {
        HideAnimation(isDestroy);
    }

    /// <summary>
    /// 显示目前的角色名称
    /// </summary>
    void ShowName()
    {
        // Hides every name child, then shows the one for the current avatar. Children are ordered
        // by avatar id from 1, so id 2 shows child index 1.
        for (int i = 0; i < NameNode.transform.childCount; i++)
        {
            NameNode.transform.GetChild(i).gameObject.SetActive(false);
        }
        NameNode.transform.GetChild(avatarChoicePanel.currentAvatarId - 1).gameObject.SetActive(true);
    }


    /// <summary>
    /// 设置属性信息
    /// </summary>
    /// <param name="type"></param>
    /// <param name="isMainMenu">是否显示属性增量</param>
    public void InitPropertyView(PropertyEnum.PanelType type, bool isMainMenu = true)
    {
        if (null == avatarChoicePanel)
        {
            return;
        }
        // Every optional control is reset to hidden first, and the owned or buy branch then turns
        // on only the ones it needs.
        BuyButtonName.SetActive(false);
        OnePressToMax.SetActive(false);
        GetButtonName.SetActive(false);
        checkBtn.transform.parent.gameObject.SetActive(true);
        spendText.gameObject.SetActive(false);
        MaxLevelTip.SetActive(false);
        spendIcon.SetActive(false);
        avatarLevelText.SetActive(false);
        gameMoneyText.text = string.Empty;


        EventDelegate.Add(backBtn.onClick, delegate() { avatarChoicePanel.OnBackBtnClick(); });

        ShowName();

        // SetAvatarID must run before GetAvatar and the branches below, which all use m_avatarID.
        SetAvatarID();


        m_currentAvatar = DataPool.Instance.playerUnit.GetAvatar(m_avatarID);

        // Owned avatars show current and max properties with the one-key price; unowned ones show
        // info and base properties with the purchase price.
        if (type == PropertyEnum.PanelType.PLAYERLEVELUP)
        {
            if (DataPool.Instance.playerUnit.ContainAvatar(m_avatarID))
            {
                ShowAvatarType(isMainMenu);
            }
            else
            {
                BuyAvatarType();
            }
        }
        else if (type == PropertyEnum.PanelType.WING)
        {
            // The WING type returns before the check button handler is attached.
            Debug.Log("未处理");
            return;
        }
        else
        {
            Debug.Log("错误类型");
        }

        if (DataPool.Instance.playerUnit.ContainAvatar(m_avatarID))
        {
            checkBtn.gameObject.GetComponent<UI_AudioTrigger>().m_id = 9;     
        }
        else
        {
            checkBtn.gameObject.GetComponent<UI_AudioTrigger>().m_id = 9;
        }

        // onCheckClick decides at click time between the one-key upgrade and the purchase.
        EventDelegate.Add(checkBtn.onClick, onCheckClick);
    }

    public void SetAvatarID()
    {
        m_avatarID = avatarChoicePanel.currentAvatarId;
    }

    void BuyAvatarType()
    {
        CreatePropertyView(EnumViewPos.UP, PropertyEnum.ViewType.PLAYERINFO);
        CreatePropertyView(EnumViewPos.BOTTOM, PropertyEnum.ViewType.PLAYERPRO);

        SetBillButtonType(BuyButtonName);                   ///< 设置为计费点购买

        spendText.gameObject.SetActive(true);
        // Both values come from the avatar's basic row.
        int gameMoneySpend = SheetManager.AvatarBasic.FindByID(m_avatarID).BuyPrice;
        int buyType = SheetManager.AvatarBasic.FindByID(m_avatarID).BuyType; // 0:金币为购买类型 1:钻石为购买类型

        string textStr;

        // BuyType 0 is gold and 1 is diamond: both show the icon with the amount in gameMoneyText
        // and blank spendText. Any other type puts the price with the 元 suffix into spendText,
        // e.g. price 6 gives "6元".
        if (buyType == 0)
        {
            textStr = String.Empty;
        }
        else if (buyType == 1)
        {
            textStr = String.Empty;
        }
        else
        {
            textStr = "元";
        }
        spendText.text = string.Format("{0}{1}", gameMoneySpend, textStr);

        if (buyType == 0)
        {
            spendIcon.SetActive(true);
            spendIcon.GetComponent<UISprite>().spriteName = "IconGold";
            gameMoneyText.text = gameMoneySpend.ToString();
            spendText.text = string.Empty;
        }
        else if (buyType == 1)
        {
            spendIcon.SetActive(true);
            spendIcon.GetComponent<UISprite>().spriteName = "IconDiamond";
            gameMoneyText.text = gameMoneySpend.ToString();
            spendText.text = string.Empty;
        }
    }

    void ShowAvatarType(bool isMainMenu = true)
    {
        CreatePropertyView(EnumViewPos.UP, PropertyEnum.ViewType.CURRENTPRO, isMainMenu);
        CreatePropertyView(EnumViewPos.BOTTOM, PropertyEnum.ViewType.MAXPRO, isMainMenu);

        avatarLevelText.SetActive(true);
        // Shows e.g. "3/10" for level 3 of a maximum of 10.
        levelText.text = string.Format("{0}/{1}", DataPool.Player.GetAvatar(m_avatarID).Level, AvatarData.GetMaxLevel());

        // Below the maximum, the one-key button and its price are shown, the price coming from the
        // upgrade row for the current level. At the maximum, the tip shows and the button row is
        // hidden.
        if (DataPool.Player.GetAvatar(m_avatarID).Level < AvatarData.GetMaxLevel())
        {
            SetBillButtonType(OnePressToMax);

            spendText.gameObject.SetActive(true);

            SheetManager.AvatarUpgradeRow row = (SheetManager.AvatarUpgrade.FindByAvatarID_Level(m_avatarID, m_currentAvatar.Level));
            int spendGemsForMaxLv = row.OneKeyToMaxPrice;
            spendText.text = string.Format("{0}{1}", spendGemsForMaxLv, "元");
        }
        else
        {
            MaxLevelTip.SetActive(true);
            checkBtn.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 确定检查按钮的开放条件
    /// </summary>
    public void onCheckClick()
    {
        if  (DataPool.Instance.playerUnit.ContainAvatar(m_avatarID))
        {
            OneClickToMaxLevel();
        }
        else                                           ///< 未开放该角色
        {
            ClickToBuyAvatar(false);
        }
    }

    public void OneClickToMaxLevel()
    {
        // Returns quietly for an unowned avatar and with a hint at max level before handing the
        // upgrade to CommonFunc.OneKeyLevelupAvatar.
        if (!DataPool.Player.ContainAvatar(m_avatarID))
        {
            return;
        }
        int currentLevel = DataPool.Player.GetAvatar(m_avatarID).Level;
        if (currentLevel >= AvatarData.GetMaxLevel())
        {
            UI_Hint.Show(CommonFunc.getCN("AlreadyMaxLv"), UI_Hint.IconType.None);
            return;
        }
        CommonFunc.OneKeyLevelupAvatar(m_avatarID);
    }


    public void ClickToLevelUp()
    {
        // Reads the avatar id from the choice panel rather than from m_avatarID.
        int avatarID = avatarChoicePanel.currentAvatarId;

        if (DataPool.Player.ContainAvatar(avatarID))
        {
            int currentLevel = DataPool.Player.GetAvatar(avatarID).Level;
            if (currentLevel >= AvatarData.GetMaxLevel())
            {
                UI_Hint.Show(CommonFunc.getCN("AlreadyMaxLv"), UI_Hint.IconType.None);
                return;
            }

            // Cost type and amount come from the upgrade row for the current level; cost types
            // other than gold or diamond return without upgrading.
            WealthData.Type type = (WealthData.Type)SheetManager.AvatarUpgrade.FindByAvatarID_Level((int)avatarID, currentLevel).UpgradeCostType;
            int spendNum = SheetManager.AvatarUpgrade.FindByAvatarID_Level(avatarID, currentLevel).UpgradeCost;

            switch (type)
            {
                case WealthData.Type.Gold:
                    {
                        // Money is spent only when SimAddMoney returns true; false takes the
                        // shortfall path and nothing changes. The diamond case works the same way
                        // with SimAddRMB and AddRMB.
                        if (DataPool.Player.SimAddMoney(-spendNum))
                        {
                            DataPool.Player.AddMoney(-spendNum, AnalyzeType.Unknow);
                            StatisticsManager.use((int)avatarID, (int)-9999, (int)DataPool.Player.GetMaxPassedFoePointID(1), 2, spendNum, 3
                                , 5 + "_" + avatarID 
                                );
                        }
                        else
                        {
                            // On a shortfall this method is stored in OnBuySucess and the hint
                            // is shown. The method then returns without upgrading.
                            DataPool.OnBuySucess = ClickToLevelUp;
                            PointOutScript.ShowHint(WealthData.Type.Gold, -spendNum);
                            return; 
                        }
                        break;
                    }
                case WealthData.Type.Diamond:
                    {
                        if (DataPool.Player.SimAddRMB(-spendNum))
                        {
                            DataPool.Player.AddRMB(-spendNum, AnalyzeType.Unknow);
                            StatisticsManager.use((int)avatarID, (int)-9999, (int)DataPool.Player.GetMaxPassedFoePointID(1), 1, spendNum, 3
                                , 5 + "_" + avatarID
                                );
                        }
                        else
                        {
                            DataPool.OnBuySucess = ClickToLevelUp;
                            PointOutScript.ShowHint(WealthData.Type.Diamond, -spendNum);
                            return; 
                        }
                        break;
                    }
                default:
                    {
                        return; 
                    }
            }

            // Grants the experience listed in AvatarLevelExp for the current level, after the cost
            // has been paid.
            int exp = SheetManager.AvatarLevelExp.FindByLevel(currentLevel).Exp;
            DataPool.Player.GetAvatar(avatarID).AddExp(exp, AnalyzeType.RMBBuy);

            navigatePage(2, "角色界面", "升级", CommonFunc.GetAvatarNameById(avatarChoicePanel.currentAvatarId));
            UI_Hint.Show(CommonFunc.getCN("捕将等级提升"), UI_Hint.IconType.None);

            // Refills the views with isMainMenu false, refreshes the choice panel and plays its
            // level-up effect.
            InitPropertyView(PropertyEnum.PanelType.PLAYERLEVELUP, false);
            RefreshMainView(); 
            avatarChoicePanel.ShowLevelUpEffect();
        }
    }

    public void BuyAvatar()
    {
        ClickToBuyAvatar(false);
    }

    /// <summary>
    /// 当未开放此角色时检查其购买方式及条件
    /// </summary>
    public void ClickToBuyAvatar(bool _isMainMenu = true)
    {
        if (DataPool.Player.ContainAvatar(m_avatarID))
        {
            return;
        }
        // Remembered so RmbBuyAvatarSuccessCallBack can label the statistics event by the button
        // that started the purchase.
        isMainMenu = _isMainMenu;
        int buyType = SheetManager.AvatarBasic.FindByID(m_avatarID).BuyType;
        int gameMoneyCost = SheetManager.AvatarBasic.FindByID(m_avatarID).BuyPrice;
        if (!DataPool.Player.ContainAvatar(m_avatarID))
        {
            // Types 0 and 1 pay in gold or diamonds and add the avatar at once; type 2 starts a
            // recharge with code 7 and adds nothing here; any other type is only logged.
            if (buyType == 0)
            {
                if (DataPool.Player.SimAddMoney(-gameMoneyCost))
                {
                    DataPool.Player.AddMoney(-gameMoneyCost, AnalyzeType.Unknow);
                    DataPool.Player.AddNewAvatar(m_avatarID);
                    StatisticsManager.use((int)m_avatarID, (int)-9999, (int)DataPool.Player.GetMaxPassedFoePointID(1), 2, gameMoneyCost, 2
                        , 2 + "_" + m_avatarID //统计新角色购买成功的统计点
                        );
                    RmbBuyAvatarSuccessCallBack();
                }
                else
                {
                    // On a shortfall BuyAvatar is stored in OnBuySucess before the hint is
                    // shown.
                    DataPool.OnBuySucess = BuyAvatar;
                    PointOutScript.ShowHint(WealthData.Type.Gold, -gameMoneyCost, 1);
                }
            }
            else if (buyType == 1)
            {
                if (DataPool.Player.SimAddRMB(-gameMoneyCost))
                {
                    DataPool.Player.AddRMB(-gameMoneyCost, AnalyzeType.Unknow);
                    DataPool.Player.AddNewAvatar(m_avatarID);
                    StatisticsManager.use((int)m_avatarID, (int)-9999, (int)DataPool.Player.GetMaxPassedFoePointID(1), 1, gameMoneyCost, 2
                        , 2 + "_" + m_avatarID //统计新角色购买成功的统计点
                        );
                    RmbBuyAvatarSuccessCallBack();
                }
                else
                {
                    DataPool.OnBuySucess = BuyAvatar;
                    PointOutScript.ShowHint(WealthData.Type.Diamond, -gameMoneyCost, 1);
                }
            }
            else if (buyType == 2)
            {
                DataPool.Instance.RechargeBegin(7,m_avatarID, gameMoneyCost, 0);
            }
            else
            {
                Debug.Log("类型未处理" + buyType);
            }
        }
    }

    /// <summary>
    /// 金币购买成功回调函数
    /// </summary>
    public void RmbBuyAvatarSuccessCallBack()
    {
        // 显示信息
        InitPropertyView(PropertyEnum.PanelType.PLAYERLEVELUP);

        // Only avatars 2 and 3 record a navigation event, labelled by the button that started the
        // purchase.
        if (avatarChoicePanel.currentAvatarId == 2 || avatarChoicePanel.currentAvatarId == 3)
        {
            if (isMainMenu)
            {
                navigatePage(2, "角色界面", "购买角色", CommonFunc.GetAvatarNameById(avatarChoicePanel.currentAvatarId) + " 脚下按钮");
            }
            else
            {
                navigatePage(2, "角色界面", "购买角色", CommonFunc.GetAvatarNameById(avatarChoicePanel.currentAvatarId) + " 右边按钮");
            }
        }

        RefreshMainView();

        // The preview opens only on the actor menu node when EnableGoldenArmour equals 1.
        if (DataPool.Instance.m_currentNode == NodeType.ActorMenu && PopupGiftPakegeManage.Instance.EnableGoldenArmour == 1)
        {
            avatarChoicePanel.OnPreviewBtnClick();
        }
        avatarChoicePanel.PlayChuchangAnimator();
        AudioManager.PlayAvatarVoice(avatarChoicePanel.m_currentMainMenuBottomBtnAudioID);
    }

    public void RmbBuyOneKeytoMaxLevel()
    {
        // Same refresh sequence as the end of ClickToLevelUp.
        InitPropertyView(PropertyEnum.PanelType.PLAYERLEVELUP,false);
        RefreshMainView();
        avatarChoicePanel.ShowLevelUpEffect();
    }


    public void CreatePropertyView(EnumViewPos viewPos, PropertyEnum.ViewType viewType,bool isMainMenu = true)
    {
        // Both views are created on the first call, whichever position is asked for, each parented
        // to viewBody at unit scale.
        if (topPropertyView == null)
        {
            topPropertyView = GameObject.Instantiate(propertyPrefab) as GameObject;
            topPropertyView.transform.parent = viewBody;
            topPropertyView.transform.localScale = new Vector3(1, 1, 1);
        }

        if (bottomPropertyView == null)
        {
            bottomPropertyView = GameObject.Instantiate(propertyPrefab) as GameObject;
            bottomPropertyView.transform.parent = viewBody;
            bottomPropertyView.transform.localScale = new Vector3(1, 1, 1);
        }

        // UP sits at y 31 and BOTTOM at y -181; the flag passed to SetPropertyInfo is true only
        // for the top view.
        if (viewPos == EnumViewPos.UP)
        {
            topPropertyView.transform.localPosition = new Vector3(-5, 31, 0);
            topPropertyView.GetComponent<PropertyPreScripts>().SetPropertyInfo(viewType, true, m_avatarID,isMainMenu);
        }
        else
        {
            bottomPropertyView.transform.localPosition = new Vector3(-5, -181, 0);
            bottomPropertyView.GetComponent<PropertyPreScripts>().SetPropertyInfo(viewType, false, m_avatarID,isMainMenu);
        }


    }

    public void CloseView()
    {
        // Returns to the choice panel without the slide-out animation and without deactivating
        // this object.
        UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).BackToAvatarChoicePanel();

    }

    /// <summary>
    ///  刷新总界面
    /// </summary>
    public void RefreshMainView()
    {
        // Refreshes the choice panel's icons, info bar, bottom button and bottom price, so its
        // view matches the new ownership or level.
        avatarChoicePanel.RefreshIcons();
        avatarChoicePanel.avatarInfoBar.Refresh();
        avatarChoicePanel.RefreshAvatarBottomBtn();
        avatarChoicePanel.RefreshBottomPrice();
    }

    void navigatePage(int status, string uri, string name, string desc)
    {
        StatisticsManager.navigatePage(status, uri, name, desc);
    }

    void SetBillButtonType(GameObject par)
    {
        // When PayButtonStyle is 1, the claim button is shown in place of the given buy or
        // max-level button.
        if (PopupGiftPakegeManage.Instance.PayButtonStyle == 1)
        {
            GetButtonName.SetActive(true);
        }
        else
        {
            par.SetActive(true);
        }
    }
}
