/*
 * Decides which gift panels to pop up and in what order, based on switches in a static DarkPacket
 * and on which gift IDs the player has already collected. StartPopupQueue runs every GiftType
 * through CheckEnable, stores the ones that pass and pops the first. Each pop either shows a panel
 * or moves straight on through NextpopupQueue, and passing the last entry calls EndPopupQueue and
 * its endCallback. The static Popup… helpers work outside the queue, and each fires at most once,
 * recorded in flags on DataPool.Player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AutoPopupGifts : SingletonBehaviour<AutoPopupGifts>
{
    /// <summary>
    /// Each value is also the index into every DarkPacket array, so this order must match the
    /// packet's slots; the 12 members fit the 12-element arrays DarkPacket builds.
    /// </summary>
    public enum GiftType
    {
        Cheap = 0,
        FirstPay,
        TeHui,
        HaoHua,
        WangZhe,
        JiHuoMa,
        QQ,
        DiShi,
        HuangFeng,
        TianFu,
        WangSha,
        DiCi
    }

    /// <summary>
    /// Stays static so the static check helpers can reach it. Start sets an all-off default only
    /// when InitDarkPacket has set none.
    /// </summary>
    static DarkPacket m_darkPacket;
    /// <summary>
    /// Gifts that passed the checks for the current run, popped in enum order and tracked by
    /// popupIndex.
    /// </summary>
    List<GiftType> popupQueue;
    int popupIndex;
    public UnityEngine.Events.UnityAction endCallback;

    public enum CheckType
    {
        GiftOpen = 0,
        ButtonName,
        LoginPopup,
        LevelChoicePopup,
        LevelLeavePopup,
        FullScreenClick,
        SilenceShow,
        OtherPopup,
    }

    static public bool IsLeaveGift = false; //是否启动离场礼包

    /// <summary>
    /// With this all-false default, every gift fails the GiftOpen check, so nothing is queued until
    /// InitDarkPacket supplies real switches.
    /// </summary>
    void Start()
    {
        if (m_darkPacket == null)
        {
            m_darkPacket = new DarkPacket();
        }
    }

    public static void InitDarkPacket(DarkPacket _darkpacket)
    {
        m_darkPacket = _darkpacket;
    }

    //弹出队列
    public bool StartPopupQueue(CheckType _checkType, int _checkArg = 0)
    {
        //队列生成
        if (popupQueue == null)
        {
            popupQueue = new List<GiftType>();
        }

        // A gift must pass both the GiftOpen check and the caller's check type. For example, with
        // LevelChoicePopup and level 205, a gift is queued only if it is open, not yet collected,
        // and 205 is among its choice levels. JiHuoMa and QQ are never queued.
        foreach (GiftType _giftType in System.Enum.GetValues(typeof(GiftType)))
        {
            if (_giftType == GiftType.JiHuoMa || _giftType == GiftType.QQ)
            {
                continue;
            }

            //过滤
            if (!CheckEnable(_giftType, CheckType.GiftOpen, 0))
                continue;
            if (!CheckEnable(_giftType, _checkType, _checkArg))
                continue;

            popupQueue.Add(_giftType);
        }


        // When nothing is queued the method returns false without calling EndPopupQueue, so
        // endCallback does not fire.
        if (popupQueue.Count == 0)
        {
            return false;
        }
        popupIndex = 0;

        // Because gifts that advance by themselves call back into NextpopupQueue, this one call
        // can walk through much of the queue.
        Popup(popupQueue[popupIndex]);
        return true;
    }

    /// <summary>
    /// Advances one gift; after the last one it ends the run, and ending clears the list so the
    /// next StartPopupQueue builds it from scratch.
    /// </summary>
    public void NextpopupQueue()
    {
        popupIndex++;
        if (popupIndex >= popupQueue.Count)
        {
            EndPopupQueue();
        }
        else
        {
            Popup(popupQueue[popupIndex]);
        }
    }

    /// <summary>
    /// The list is cleared before endCallback runs, so a callback that starts a new queue begins
    /// with an empty list.
    /// </summary>
    public void EndPopupQueue()
    {
        //清理队列
        popupQueue.Clear();
        // 控制结束回调
        if (endCallback != null)
        {
            endCallback();
        }
        // 如果弹窗需要出现附加弹窗 放在此处
        if (UI_Manager.CurPanelType == UI_Manager.PanelType.ChoiceAvatarPanel)
        {
        }
    }

    /// <summary>
    /// Cheap shows its panel and does not advance the queue here, and FirstPay does nothing. The
    /// other listed types skip straight to the next queued gift. Since only Cheap, DiShi,
    /// HuangFeng, TianFu, WangSha and DiCi can pass GiftOpen, the Cheap panel is the only one a run
    /// can show.
    /// </summary>
    public static void Popup(GiftType _giftType)
    {
        switch (_giftType)
        {
            case GiftType.Cheap:
                {
                    UI_CheapBuyPanel cheapbuyPanel = UI_Manager.GetPanel<UI_CheapBuyPanel>(UI_Manager.PanelType.CheapBuyPanel);
                    cheapbuyPanel.Show();
                }
                break;
            case GiftType.FirstPay:
                break;
            case GiftType.TeHui:
            case GiftType.HaoHua:
            case GiftType.WangZhe:
            case GiftType.DiShi:
            case GiftType.HuangFeng:
            case GiftType.TianFu:
            case GiftType.WangSha:
            case GiftType.DiCi:
                {
                    SingletonBehaviour<AutoPopupGifts>.Instance.NextpopupQueue();
                }
                break;
        }
    }

    /// <summary>
    /// Reads the DarkPacket slot at the gift's enum value. The two level types use _arg as the
    /// level to look for, and the others ignore it. ButtonName and SilenceShow read a single switch
    /// that all gifts share.
    /// </summary>
    public static bool CheckEnable(GiftType _giftType, CheckType _checkType, int _arg = 0)
    {
        int index = (int)_giftType;

        switch (_checkType)
        {
            case CheckType.ButtonName:
                return m_darkPacket.isButtonName;
            case CheckType.LoginPopup:
                return m_darkPacket.login_popup[index];
            case CheckType.LevelChoicePopup:
                return CheckHaveLevel(m_darkPacket.level_popup_choice[index], _arg);
            case CheckType.LevelLeavePopup:
                return CheckHaveLevel(m_darkPacket.level_popup_leave[index], _arg);
            case CheckType.SilenceShow:
                return m_darkPacket.silenceShow;
            case CheckType.FullScreenClick:
                return m_darkPacket.fullscreen_click[index];
            case CheckType.OtherPopup:
                return m_darkPacket.other_popup[index];
            case CheckType.GiftOpen:
                // This is the master switch: a gift with gift_open off fails before any collection
                // check is made.
                if (!m_darkPacket.gift_open[index])
                {
                    return false;
                }

                // For the remaining gifts, the check passes only while a given ID is absent from
                // ThlbColled; for example, DiShi passes until 11 is recorded. FirstPay, TeHui,
                // HaoHua and WangZhe have no case here, so they break out and get false.
                switch (_giftType)
                {
                    case GiftType.Cheap:
                        return !DataPool.Player.ThlbColled.Contains(3);
                    case GiftType.JiHuoMa:
                        return true;
                    case GiftType.QQ:
                        return true;
                    case GiftType.DiShi:
                        return !DataPool.Player.ThlbColled.Contains(11);
                    case GiftType.HuangFeng:
                        return !DataPool.Player.ThlbColled.Contains(12);
                    case GiftType.TianFu:
                        return !DataPool.Player.ThlbColled.Contains(13);
                    case GiftType.WangSha:
                        return !DataPool.Player.ThlbColled.Contains(14);
                    case GiftType.DiCi:
                        return !DataPool.Player.ThlbColled.Contains(15);
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// Returns true when _lvl equals any int that SheetUtility.SplitByComma returns for the string.
    /// If it returns {101, 205}, then level 205 matches and 102 does not.
    /// </summary>
    static bool CheckHaveLevel(string name, int _lvl)
    {
        int[] tempArry = SheetUtility.SplitByComma(name);
        for (int i = 0; i < tempArry.Length; i++)
        {
            if (_lvl == tempArry[i])
            {
                return true;
            }
        }

        return false;
    }

    // util
    public static bool TempCheckTeHuiTextShow()
    {
        return m_darkPacket.teHuiDayShow;
    }

    // util
    public static bool TempCheckMonthCardPop()
    {
        return m_darkPacket.monthCardPopup;
    }

    /// <summary>
    /// 武器探险推礼包点 和限时礼包一个点
    /// 检查到点弹礼包等级
    /// </summary>
    public static bool PopupWeaponGift(int quickFightDungeonID)
    {
        // Only dungeons 104, 204 and 304 are tracked, each with its own once-only flag. Any other
        // ID, and any dungeon already flagged, returns false without showing anything.
        switch (quickFightDungeonID)
        {
            case 104:
                if (DataPool.Player.m_giftWeaponPopup104) return false;
                break;
            case 204:
                if (DataPool.Player.m_giftWeaponPopup204) return false;
                break;
            case 304:
                if (DataPool.Player.m_giftWeaponPopup304) return false;
                break;
            default:
                return false;
        }

        // The panel is skipped when ID 12 is collected, yet the dungeon is still flagged below and
        // true is returned, so this point never tries again.
        if (!DataPool.Player.ThlbColled.Contains(12))
        {
            UI_Manager.GetPanel<UI_GiftWeaponPanel>(UI_Manager.PanelType.WeaponGiftPanel).Show();
        }

        switch (quickFightDungeonID)
        {
            case 104:
                DataPool.Player.m_giftWeaponPopup104 = true;
                break;
            case 204:
                DataPool.Player.m_giftWeaponPopup204 = true;
                break;
            case 304:
                DataPool.Player.m_giftWeaponPopup304 = true;
                break;
        }

        return true;
    }

    /// <summary>
    /// 翅膀等级推礼包点
    /// 检查该等级是否已弹过
    /// </summary>
    public static bool PopupWingsGift(int wingLevel)
    {
        // The flag array is created on first use with five slots.
        if (DataPool.Player.m_giftWingsPopupArray == null || DataPool.Player.m_giftWingsPopupArray.Length == 0)
        {
            DataPool.Player.m_giftWingsPopupArray = new bool[5];
        }

        // Level 1 maps to slot 0, so with the default array wingLevel must be 1 to 5. The method
        // returns true the first time for each level and shows no panel itself.
        int index = wingLevel - 1;

        if (DataPool.Player.m_giftWingsPopupArray[index])
        {
            return false;
        }

        DataPool.Player.m_giftWingsPopupArray[index] = true;

        return true;
    }

    /// <summary>
    /// 守护女神等级推荐礼包
    /// </summary>
    public static bool PopupDefendGift()
    {
        // Unlike the weapon gift, a collected ID 13 returns before the flag is set, so this check
        // is repeated on later calls.
        if (DataPool.Player.m_giftDefendPopup) return false;
        if (DataPool.Player.ThlbColled.Contains(13)) return false;

        UI_Manager.GetPanel<UI_GiftDefendePanel>(UI_Manager.PanelType.DefendGiftPanel).Show();
        DataPool.Player.m_giftDefendPopup = true;

        return true;
    }

    /// <summary>
    /// 强化弹出特惠礼包
    /// </summary>
    public static bool PopupCheapBuyByQiangHua()
    {
        // The QiangHua and ShengJi variants keep separate flags, so the cheap panel can show once
        // through each of them. A collected ID 3 blocks both.
        if (DataPool.Player.m_giftCheapBuyPopupQiangHua) return false;
        if (DataPool.Player.ThlbColled.Contains(3)) return false;

        UI_Manager.GetPanel<UI_CheapBuyPanel>(UI_Manager.PanelType.CheapBuyPanel).Show();
        DataPool.Player.m_giftCheapBuyPopupQiangHua = true;

        return true;
    }

    /// <summary>
    /// 升级弹出特惠礼包
    /// </summary>
    public static bool PopupCheapBuyByShengJi()
    {
        if (DataPool.Player.m_giftCheapBuyPopupShengJi) return false;
        if (DataPool.Player.ThlbColled.Contains(3)) return false;

        UI_Manager.GetPanel<UI_CheapBuyPanel>(UI_Manager.PanelType.CheapBuyPanel).Show();
        DataPool.Player.m_giftCheapBuyPopupShengJi = true;

        return true;
    }
}

public class DarkPacket
{
    //今日特惠显示开关
    public bool teHuiDayShow;
    //月卡着陆弹窗
    public bool monthCardPopup;

    //是否开启按钮功能
    public bool isButtonName;
    //各礼包开关 把下标对应起来就可以了
    public bool[] gift_open;
    //登录弹礼包开关
    public bool[] login_popup;
    //特定关卡选择弹窗
    public string[] level_popup_choice;
    //特定关卡退出弹窗
    public string[] level_popup_leave;
    //全屏点击
    public bool[] fullscreen_click;
    //沉默出现
    public bool silenceShow;
    //其他弹出
    public bool[] other_popup;

    /// <summary>
    /// Starts with every switch off and with 12-slot arrays; the level strings are left null.
    /// </summary>
    public DarkPacket()
    {
        //各礼包开关 把下标对应起来就可以了
        isButtonName = false;
        gift_open = new bool[12];
        login_popup = new bool[12];
        level_popup_choice = new string[12];
        level_popup_leave = new string[12];
        fullscreen_click = new bool[12];
        silenceShow = false;
        other_popup = new bool[12];
        //月卡着陆弹窗
        monthCardPopup = false;

        teHuiDayShow = false;
    }
}
