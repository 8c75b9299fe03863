/*
 * Runs the panel shown after a combat level is lost. Init looks up the level's row to see whether
 * it offers a try avatar: the row's flySmokeLocalY is above 0 and the level is not yet passed. It
 * then shows either the main-menu button or the free-try button, picks the reward item for
 * showItemPanel, runs the guide steps and fills the four stat sliders from that item. The free-try
 * click re-enters the same level with the try avatar, and the main-menu click records the battle
 * result and switches scene. Two flags block a second free-try entry and a second scene switch;
 * Init does not clear either flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VeldaRel.ArmourWarrior;

/// <summary>
///   UI element in clearing panel scene: handles fail layout
/// </summary>
public class UI_LevelFailPanel : UI_BasePanel {

    /// <summary>
    ///   sub panel to display reward items
    /// </summary>
    public ShowItemPanel showItemPanel;

    /// <summary>
    /// Init shows mainMenuBtn only when no try avatar is offered, and shows freeTryBtn's parent
    /// object only when one is.
    /// </summary>
    public UIButton mainMenuBtn;
    public UIButton freeTryBtn;

    /// <summary>
    ///   decide wing panel content
    /// </summary>
    public GameObject Level3_WingTip;

    /// <summary>
    ///   decide who will be a free try avatar
    /// </summary>
    public GameObject Level4_AvatarTip;

    /// <summary>
    /// SetProperty reads slots 0 to 3 as HP, defense, attack and crit, so the array needs at least
    /// four entries.
    /// </summary>
    public PropertySlider[] propertys;

    /// <summary>
    /// 购买角色道具后直接关闭此界面
    /// </summary>
    public GameObject m_buyBtns;

#region cached data

    private int m_curCombatLevelID;
    /// <summary>
    /// Filled from the level row's flySmokeLocalY; CanTryAvatar treats any value above 0 as a try
    /// avatar.
    /// </summary>
    private int m_curCombatAvatarID; //combat level includes the id of try avatar
    /// <summary>
    /// Only OnFreeTryClick sets and reads this flag, so a second free-try click does not start a
    /// second battle.
    /// </summary>
    private bool m_hasClickedMainMenu;
    /// <summary>
    /// Set by BackToMenu before the scene change, so the scene is switched at most once.
    /// </summary>
    private bool m_hasBackToMenu;

#endregion

    /// <summary>
    /// Static, so ForceShowWingItem's tip appears only for the first panel that reaches it; nothing
    /// in this class clears the flag.
    /// </summary>
    public static bool isShowed=false;
	
	private void Awake()
	{
        // Awake runs once per instance, so each handler is added only once.
        EventDelegate.Add(mainMenuBtn.onClick, OnMainMenuClick);
        EventDelegate.Add(freeTryBtn.onClick, OnFreeTryClick);    
	}
		
    public override void Show() {
        gameObject.SetActive(true);
    }

    public override void Hide() {
        gameObject.SetActive(false);
    }

    public override void Refresh() {
    }

    //--------------------------------------private functions------------------------//
    private void ShowWingTip() {
        // The wing tip and the avatar tip are never both active; each show method hides the other.
        Level3_WingTip.SetActive(true);
        Level4_AvatarTip.SetActive(false);
    }

    private void ShowAvatarTip() {
        Level4_AvatarTip.SetActive(true);
        Level3_WingTip.SetActive(false);
    }

    private void HideAllTips() {
        Level4_AvatarTip.SetActive(false);
        Level3_WingTip.SetActive(false);
    }

    #region public methods

    /// <summary>
    /// Steps run in a fixed order. The level row and the try check come first, then the buttons and
    /// Show. Item selection must come before SetProperty, because the sliders read
    /// showItemPanel.ItemStruck.
    /// </summary>
    public void Init(int combatLevelID) {
              
        // Resets time scale to normal; WaitForSeconds in WaitAndForceFreeTry runs on scaled time
        // and would stall at zero.
        Time.timeScale = 1.0f;
        m_curCombatLevelID = combatLevelID;
        SheetManager.FoePointRow combatRow = SheetManager.FoePoint.FindByID(combatLevelID);
        m_curCombatAvatarID = combatRow.flySmokeLocalY;

        bool canTryAvatar = CanTryAvatar(combatLevelID);

        HideAllTips();
        mainMenuBtn.gameObject.SetActive(!canTryAvatar);
        freeTryBtn.transform.parent.gameObject.SetActive(canTryAvatar);
        showItemPanel.isWin = false;

        Show();

        //无解锁的宠物时，角色道具会不断显示前弹窗。
        if (Singleton<BattleManager>.Instance.m_curCombatChapter <= 3)
        {
            // In chapters 1 to 3 the buy buttons appear only when OpenOneYuanGift is nonzero. From
            // chapter 4 on they always appear.
            if (SingletonEx<PopupGiftPakegeManage>.Instance.OpenOneYuanGift == 0)
            {
                //没有的时候显示
                m_buyBtns.SetActive(false);
            }
            else
            {
                //有的时候不显示
                m_buyBtns.SetActive(true);
            }
        }
        else
        {
            m_buyBtns.SetActive(true);
        }

		#region 游戏引导Diamond战斗失败
		
        //新手引导--------- 关卡1-2失败解锁可鄙的喷火恐龙（根据次数逻辑）
        if (m_curCombatLevelID == 102)
        {
            // Level 102 guide, taken while STEP_6 is undone. If avatar 1 is owned outright, the
            // step is just marked done. If avatar 1 is missing or only on trial, the guide can
            // fire. For example, a cached try for avatar 1 with 2 uses left keeps guild false, so
            // the normal flow continues.
            if (!PlayerGuideControler.IsStepDone(eGuideStep.STEP_6))
            {
                AvatarData avatar = DataPool.Player.GetAvatar(1);//可鄙碎星怪兽Fufu
                if (avatar == null || avatar.isTryAvatar)
                {
                    bool guild = true;
                    CacheTryData ctd = DataPool.Player.m_cacheTryData;
                    //继续操作时需根据试用怪兽的规则对是否试用的判断条件进行增加
                    if (ctd.m_avatarID == 1)
                        guild = ctd.m_tryLeaveTimes <= 0;
                    if (guild)
                    {
                        // This branch returns early, so it skips the wing guide, the usual item
                        // choice, SetProperty and the Step_5 coroutine; the sliders are not
                        // refreshed.
                        ForceShowKapoAvatar();
                        //无解锁的宠物时，角色道具会不断显示前弹窗。
                        if (Singleton<BattleManager>.Instance.m_curCombatChapter <= 3)
                        {
                            if (SingletonEx<PopupGiftPakegeManage>.Instance.OpenOneYuanGift == 0)
                            {
                                //没有的时候显示
                                m_buyBtns.SetActive(false);
                            }
                            else
                            {
                                //有的时候不显示
                                m_buyBtns.SetActive(true);
                            }
                        }
                        else
                        {
                            m_buyBtns.SetActive(true);
                        }
                        return;  //这分支只强制显示可鄙碎星怪兽解锁，不能强制显示翅膀解锁，所以这里做一个回滚
                    }
                }
                else
                {
                    //引导完成
                    PlayerGuideControler.UIGuideStepDone(eGuideStep.STEP_6);
                }
            }
        }



        //翅膀引导
        eGuideStep guideStep=PlayerGuideControler.CheckUIGuideStep();

        // While the wing guide step is active, the forced wing item replaces the try avatar item
        // and the random item.
        if (guideStep == eGuideStep.STEP_4)
        {
            ForceShowWingItem();
        }
        else
        {
            if (!canTryAvatar)
            {
                showItemPanel.InitRandomItem();
            }
            else
            {
                showItemPanel.SetTryAvatarItem(m_curCombatAvatarID);
            }
        }



        //新手引导--------- 关卡11-1失败后强制试用
        SetProperty(canTryAvatar);

        // Step_5 waits a second, then points the guide at the free-try button.
        if (guideStep == eGuideStep.Step_5)
        {
            StartCoroutine(WaitAndForceFreeTry());
        }



#endregion
    }

	#region  
	   IEnumerator WaitAndForceFreeTry()
    {
        yield return new WaitForSeconds(1f);
        // The guide panel is anchored on freeTryBtn's sprite and calls OnForceFreeTryClick when it
        // is completed.
        PlayerGuideControler.ShowGuidePanle(freeTryBtn.gameObject.GetComponent<UISprite>(), OnForceFreeTryClick, false, 2);
    }
	#endregion
    public void OnBuySuccess()
    {
        showItemPanel.OnBuySuccess();
    }

    /// <summary>
    /// For example, flySmokeLocalY 3 on an unpassed level gives true; after the level is passed, or
    /// when the value is 0, it gives false.
    /// </summary>
    private bool CanTryAvatar(int combatLevelID) {
        SheetManager.FoePointRow combatRow = SheetManager.FoePoint.FindByID(combatLevelID);
        bool isForceTry = combatRow.flySmokeLocalY > 0;
        bool isPassedThisLevel = DataPool.Player.CheckLevelIsPassed(combatLevelID);
        return (isForceTry && !isPassedThisLevel);
    }

    // The rows the stat sliders read: the hero at max level, its wings and weapons at their level
    // (at least 1, the level an unlock gives).
    private static SheetManager.AvatarLevelPropRow LevelPropRow(int avatarID) {
        // Always uses the max-level row, whatever level the player's hero has reached.
        return SheetManager.AvatarLevelProp.FindByID_Level(avatarID, AvatarData.GetMaxLevel());
    }

    private static SheetManager.WingsRow WingRow(int avatarID) {
        List<int> levels = DataPool.Player.m_wingsLevel;
        // Player levels are indexed by avatarID minus 1. For example, avatar 2 with levels [3, 0]
        // reads 0 and clamps to 1; an ID outside the list also uses level 1.
        int level = (avatarID >= 1 && avatarID <= levels.Count) ? Mathf.Max(1, levels[avatarID - 1]) : 1;
        return SheetManager.Wings.FindByAvatarID_Level(avatarID, level);
    }

    private static SheetManager.WeaponConfigRow WeaponRow(int avatarID, int weaponType) {
        // Weapon type 1 reads the normal weapon levels; any other type reads the money weapon
        // levels.
        int[] levels = weaponType == 1 ? DataPool.Player.m_nomalWeaponLevel : DataPool.Player.m_moneyWeaponLevel;
        int level = (avatarID >= 1 && avatarID <= levels.Length) ? Mathf.Max(1, levels[avatarID - 1]) : 1;
        return SheetManager.WeaponConfig.FindByroleId_level_weaponType(avatarID, level, weaponType);
    }

    /// <summary>
    /// Builds the four slider values from the item showItemPanel currently shows. For a try avatar
    /// the values are summed from the hero row, the wing row and both weapon rows. Each float is
    /// rounded up on its own, so fEHP 10.2 adds 11. Item types not listed below leave all four
    /// values at 0.
    /// </summary>
    private void SetProperty(bool isTryAvatar) {
        int avatarID = showItemPanel.ItemStruck.id;
        ShowItemPanel.ShowItemType itemType = showItemPanel.ItemStruck.showType;

        int hp = 0;
        int dfs = 0;
        int atk = 0;
        int spd = 0;

        if (isTryAvatar) {
            SheetManager.AvatarLevelPropRow row = LevelPropRow(avatarID);
            hp = row.HP;
            dfs = row.CP;
            atk = row.AP;
            spd = row.CRT;

            SheetManager.WingsRow wingRow = WingRow(avatarID);
            hp += Mathf.CeilToInt(wingRow.fEHP);
            dfs += Mathf.CeilToInt(wingRow.fDodgeRate);
            atk += Mathf.CeilToInt(wingRow.fBunsDamage);
            spd += Mathf.CeilToInt(wingRow.fHitRate);

            SheetManager.WeaponConfigRow weaponRow0 = WeaponRow(avatarID, 1);
            hp += Mathf.CeilToInt(weaponRow0.HP);
            dfs += Mathf.CeilToInt(weaponRow0.Defence);
            atk += Mathf.CeilToInt(weaponRow0.Power);
            spd += Mathf.CeilToInt(weaponRow0.CriticalRate);

            SheetManager.WeaponConfigRow weaponRow1 = WeaponRow(avatarID, 2);
            hp += Mathf.CeilToInt(weaponRow1.HP);
            dfs += Mathf.CeilToInt(weaponRow1.Defence);
            atk += Mathf.CeilToInt(weaponRow1.Power);
            spd += Mathf.CeilToInt(weaponRow1.CriticalRate);

        } else if (itemType == ShowItemPanel.ShowItemType.AvatarUnlock || itemType == ShowItemPanel.ShowItemType.AvatarUpgrade) {
            SheetManager.AvatarLevelPropRow row = LevelPropRow(avatarID);
            hp = row.HP;
            dfs = row.CP;
            atk = row.AP;
            spd = row.CRT;

        } else if(itemType == ShowItemPanel.ShowItemType.WingUnlock || itemType == ShowItemPanel.ShowItemType.WingUpgrade) {
            SheetManager.WingsRow row = WingRow(avatarID);
            hp = Mathf.CeilToInt(row.fEHP);
            dfs = Mathf.CeilToInt(row.fDodgeRate);
            atk = Mathf.CeilToInt(row.fBunsDamage);
            spd = Mathf.CeilToInt(row.fHitRate);

        }  else if(itemType == ShowItemPanel.ShowItemType.WeaponUnlock || itemType == ShowItemPanel.ShowItemType.WeaponUpgrade ) {
            // Weapon items show only the type 2 weapon row.
            SheetManager.WeaponConfigRow weaponRow1 = WeaponRow(avatarID, 2);
            hp = Mathf.CeilToInt(weaponRow1.HP);
            dfs = Mathf.CeilToInt(weaponRow1.Defence);
            atk = Mathf.CeilToInt(weaponRow1.Power);
            spd = Mathf.CeilToInt(weaponRow1.CriticalRate);

        }  else if(itemType == ShowItemPanel.ShowItemType.MaxAvatar && !isTryAvatar) {
            SheetManager.AvatarLevelPropRow row = LevelPropRow(avatarID);
            hp = row.HP;
            dfs = row.CP;
            atk = row.AP;
            spd = row.CRT;
        }

        // The same value is passed to all three numeric arguments of each slider.
        propertys[0].SetPropertySlider(PropertyEnum.PropertyType.HP, hp, hp, hp, true, true);
        propertys[1].SetPropertySlider(PropertyEnum.PropertyType.DEFENSE, dfs, dfs, dfs, true, true);
        propertys[2].SetPropertySlider(PropertyEnum.PropertyType.ATTACK, atk, atk, atk, true, true);
        propertys[3].SetPropertySlider(PropertyEnum.PropertyType.CRIT, spd, spd, spd, true, true);
    }


    #endregion 

    #region events callback

    private void OnFreeTryClick() {
        // Clicks are ignored while DataPool reports a recharge in progress.
        if (SingletonBehaviour<DataPool>.Instance.m_isRecharging) return;
        if (m_hasClickedMainMenu) return;
        m_hasClickedMainMenu = true;

        // The try avatar is registered before the battle starts, and it is the only avatar in the
        // list, on Easy difficulty.
        Singleton<BattleManager>.Instance.AddTryAvatar(m_curCombatAvatarID, true);
        List<int> avatars = new List<int>();
        avatars.Add(m_curCombatAvatarID);
        Singleton<BattleManager>.Instance.EnterDramaBattle(avatars, m_curCombatLevelID, BattleManager.CombatFoePointDiff.Easy);
    }

    private void OnMainMenuClick() {
        if (SingletonBehaviour<DataPool>.Instance.m_isRecharging) return;

        // The target node and the return type are written before BackToMenu so that they are
        // already set when the scene changes.
        SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.MainMenu;
        SingletonBehaviour<DataPool>.Instance.m_backToMenuType = DataPool.BackToMenuType.AvatarChoice;
        BackToMenu();
    }

    //the function must be called after clicking the mainMenuBtn
    private void BackToMenu() {
        if (m_hasBackToMenu) return;

        // The result is recorded as a loss whenever the battle was not won; otherwise as a win.
        Singleton<BattleManager>.Instance.IsSuccess = EBattleState.IsWin;
        if (!Singleton<BattleManager>.Instance.Result) {
            Singleton<BattleManager>.Instance.IsSuccess = EBattleState.isLose;
        }
        m_hasBackToMenu = true;
        // FromUI is set right after the scene change is requested.
        SingletonBehaviour<SceneSwitch>.Instance.ChangeScene(new PreloadSceneData(4, null, false, 0), true);
        SingletonBehaviour<DataPool>.Instance.FromUI = NodeType.Clearing;
    }

    //from diamond to continue .強制試用
    private void OnForceFreeTryClick() {
        // Step_5 is marked done even when OnFreeTryClick returned early because of the recharge
        // check or the click flag.
        OnFreeTryClick();
        PlayerGuideControler.UIGuideStepDone(eGuideStep.Step_5);
    }

    /// <summary>
    /// Picks the first battle avatar whose wing is still locked. data.id stays 0 when none is
    /// locked, so a random item is shown instead; this relies on real avatar IDs being above 0.
    /// </summary>
    private void ForceShowWingItem() {
        ShowItemPanel.ShowItemStruck data = new  ShowItemPanel.ShowItemStruck();
        List<int> wings = Singleton<BattleManager>.Instance.m_battleAvatarID;
        for (int i = 0; i < wings.Count; i++) {
            if (!DataPool.IsWingUnlocked(wings[i])) {
                data.id = wings[i];
                data.type = ShowItemPanel.ItemType.Wing;
                data.showType = ShowItemPanel.ShowItemType.WingUnlock;
                //翅膀引导
                if (!isShowed)
                {
                    ShowWingTip();
                    isShowed = true;
                }
                break;
            }
        }

        if (data.id > 0) {
            showItemPanel.InitItem(data);
        } else {
            showItemPanel.InitRandomItem();
        }
    }

    private void ForceShowKapoAvatar() {
        // Always shows avatar 1 as an unlock and closes guide step 6 at the same time.
        showItemPanel.InitItem(1, ShowItemPanel.ShowItemType.AvatarUnlock, ShowItemPanel.ItemType.Avatar);
        PlayerGuideControler.UIGuideStepDone(eGuideStep.STEP_6);
    }
    
    #endregion
}
