/*
 * Runs the red packet panel: it shows how many packets and how much gold remain and how long until
 * the next grab. A grab spins a number reel, pays the drawn gold in flying coins and records the
 * claim. Show reads the packet counts and the floating claim id from the player data, picks the
 * config row for the remaining grabs and draws the gold amount for this grab. RunNumber starts the
 * reel and Update stops it after rowTime seconds on that amount. The reel's end callback leads to
 * ShowReword, which writes the claim to the player data and launches the coins. Each landing coin
 * credits gold until the total is reached, and then Close pays any remainder and calls Show again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using VeldaRel.ArmourWarrior;

public class RedPacketHander : MonoBehaviour
{
    public UILabel lab_info;
    public UILabel lab_backTimeInfo;
    public UIButton btn_reword;
    public UIButton btn_return;

    public UnityEngine.GameObject effect;
    public GiftFloatingReword giftFloatingReword;
    public ScrollNumberHander scrollNumberHander;

    public RewordEffectHander rewordEffectHander;

    AudoDeleRedPacketHander redPacketHander;
    public static bool IsShowRedPacketHander = false;
    float rememberTime = 0;
    bool isRuns = false;
    int redpacket;
    int gold;
    int lastId;
    int maxCount;
    int bornGold;
    bool isInGift;
    float showTime;
    float timeRemember;
    bool isInit;
    bool isCanReword;

    int glodCounter;
    float rowTime = 3;
    public UnityEngine.Events.UnityAction eventOpenGift;

    static RedPacketHander()
    {
    }
    #region Logit

    public void Show()
    {
        Init();
        glodCounter = 0;
        isCanReword = false;
        IsShowRedPacketHander = true;
        gold = DataPool.Player.m_currentRedPacketGold;
        redpacket = DataPool.Player.m_currentRedPacket;
        // Remaining grabs equal the configured maximum minus the floating claims already made,
        // floored at 0, e.g. max 5 with 2 claims gives 3.
        lastId = SheetManager.Others.FindByName("RedPacketOwnMaxNum").BaseValueNum - DataPool.Player.m_lastOnlineRewordFloatingId;
        if (lastId < 0) lastId = 0;
        maxCount = SheetManager.Others.FindByName("RedPacketMaxNum").BaseValueNum;
        SheetManager.RedPacketConfigRow configSheet = SheetManager.RedPacketConfig.FindByownCount(lastId);
        showTime = configSheet.countTime - GetPassTime();
        // The drawn amount lies from minGold up to, but not including, maxGold.
        bornGold = UnityEngine.Random.Range(configSheet.minGold, configSheet.maxGold);
        redPacketHander = new AudoDeleRedPacketHander(lastId, redpacket, gold);
        this.gameObject.SetActive(true);
        RefreshInfo();
        Refresh();
    }

    public void Excute()
    {
        Show();
        RunNumber();
    }

    void ShowReword()
    {
        if (isCanReword)
        {
            return;
        }
        effect.SetActive(false);
        isCanReword = true;
        // The grab is recorded before the coins fly: claim time, claim count, and the pool reduced
        // by the drawn gold and one packet.
        DataPool.Player.m_lastOnlinRewordFloatingTime = System.DateTime.Now.Ticks.ToString();
        DataPool.Player.m_lastOnlineRewordFloatingId++;
        DataPool.Player.m_currentRedPacketGold = gold - bornGold;
        DataPool.Player.m_currentRedPacket = redpacket - 1;
        redPacketHander = new AudoDeleRedPacketHander(lastId, redpacket, gold);
        rewordEffectHander.Show(bornGold, FlayEndAddReword);
    }

    void Close()
    {
        // Pays whatever part of bornGold the landed coins have not yet credited, e.g. 40 of 120
        // when the panel is closed mid-flight, or 0 once all coins have landed. Show then reloads
        // the reduced counts from the player data.
        if (isCanReword)
        {
            isCanReword = false;
            AndroidBackButtonClick.activeF = false;
            DataPool.Player.AddMoney(bornGold - glodCounter, AnalyzeType.Honor);
            giftFloatingReword.Reset();
            SetBotton(true);
            Show();
        }
        if (DataPool.Player.m_currentRedPacket <= 0)
        {
            giftFloatingReword.gameObject.SetActive(false);
        }
    }

    private void FlayEndAddReword(int gold)
    {
        // Coins that land after the panel was hidden credit nothing here; Close has already paid
        // their share.
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        AudioManager.Play(401);
        glodCounter += gold;
        // Gold is credited per coin only while the running total stays within bornGold. The coin
        // sums from RewordEffectHander add up to exactly bornGold, so the last coin triggers
        // Close.
        if (glodCounter <= bornGold)
        {
            DataPool.Player.AddMoney(gold, AnalyzeType.Honor);
        }
        if (glodCounter >= bornGold)
        {
            Close();
        }
    }

    void EndCallBack()
    {
        ShowReword();
    }

    #endregion

    void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;
        UI_Manager.AddToTopRoot(this.gameObject.transform);
        giftFloatingReword.eventRefresh = Refresh;
        EventDelegate.Add(btn_reword.onClick, ClickReword);
        EventDelegate.Add(btn_return.onClick, ClicReturn);
    }

    void Refresh()
    {
        // The countdown comes from the static time on GiftFloatingReword, which overwrites the
        // value Show computed.
        showTime = GiftFloatingReword.time;
        SetTime();
        isInGift = giftFloatingReword.CanReword();
        if (isInGift)
        {
            RefreshInfo();
        }
    }

    void Update()
    {
        if (isRuns)
        {
            // The reel spins for rowTime seconds, 3 by default, from RunNumber before being
            // stopped on the drawn amount.
            if (rememberTime + rowTime < Time.time)
            {
                scrollNumberHander.StopScroll(bornGold);
                isRuns = false;
            }
        }
        // Runs every frame and passes the seconds since the last floating claim, along with a
        // callback that reloads the counts from the player data. This needs Show to have run first
        // so redPacketHander exists.
        redPacketHander.Refresh(GetPassTime(), AudoRefreshInfo);
    }

    void AudoRefreshInfo()
    {
        redpacket = DataPool.Player.m_currentRedPacket;
        gold = DataPool.Player.m_currentRedPacketGold;
        RefreshInfo();
    }

    void SetTime()
    {
        // Uses the first text before any floating claim has been made and the second one after.
        string state = DataPool.Player.m_lastOnlineRewordFloatingId == 0 ? "后开启抢红包活动" : "后可以继续抢红包";
        lab_backTimeInfo.text = string.Format("{0:D2}:{1:D2}" + state, (int)(showTime / 60), (int)(showTime % 60));
    }

    void RefreshInfo()
    {
        lab_info.text = string.Format("红包剩余:{0}/{1}个,金币剩余:{2}", this.redpacket, this.maxCount, this.gold);
        // Only one of the grab button and the countdown label is visible, depending on whether a
        // grab is currently possible.
        btn_reword.transform.parent.gameObject.SetActive(isInGift);
        lab_backTimeInfo.gameObject.SetActive(!isInGift);
    }

    float GetInfoWidth()
    {
        // Adds up the glyph widths of the label text, using the dynamic font behind the label's
        // bitmap font at the label's size.
        UnityEngine.Font font = lab_info.bitmapFont.dynamicFont;
        int fontSize = lab_info.fontSize;

        string text = lab_info.text;
        UnityEngine.CharacterInfo info;
        float width = 0;
        for (int i = 0; i < text.Length; i++)
        {
            font.GetCharacterInfo(text[i], out info, fontSize);
            width += info.width;
        }
        return width;
    }

    int GetPassTime()
    {
        System.DateTime dateTimes = new System.DateTime(long.Parse(DataPool.Player.m_lastOnlinRewordFloatingTime));
        return (int)((System.DateTime.Now.Subtract(dateTimes)).TotalSeconds);
    }

    private void OnDisable()
    {
        // Re-enables the buttons and hides the effect, so a panel hidden mid-spin works when it is
        // shown again.
        SetBotton(true);
        effect.SetActive(false);
    }

    void SetBotton(bool state)
    {
        btn_return.enabled = state;
        btn_reword.enabled = state;
    }

    #region Events

    bool IsGiftShow()
    {
        List<int> dataArr = new List<int>();
        for (int i = 0; i < DataPool.Player.QuataNexStoreItemsData.Count; i++)
        {
            if (CommonFunc.IsGiftEmpty(DataPool.Player.QuataNexStoreItemsData[i].id) == 0)
            {
                dataArr.Add(DataPool.Player.QuataNexStoreItemsData[i].id);
            }
        }
        // Uses the same gift filter as OnlineReword.FindGiftId, and also requires the floating
        // gift switch to equal 1.
        return dataArr.Count > 0 && SingletonEx<PopupGiftPakegeManage>.Instance.EnableFloatGift == 1;
    }

    void RunNumber()
    {
        if (redpacket <= 0)
        {
            UI_Hint.Show("红包已经抢光了", UI_Hint.IconType.None);
            return;
        }
        scrollNumberHander.Reset();
        // Sets the back-button flag and disables both buttons for the spin; Close clears the flag
        // and re-enables the buttons.
        AndroidBackButtonClick.activeF = true;
        SetBotton(false);
        isRuns = true;
        scrollNumberHander.ShowScroll(EndCallBack);
        effect.SetActive(true);
        rememberTime = Time.time;
    }

    void ClickReword()
    {
        // An available gift takes priority over a grab: the panel hides and eventOpenGift runs, so
        // it must be assigned before any click.
        if (IsGiftShow())
        {
            this.gameObject.SetActive(false);
            eventOpenGift();
            return;
        }

        // Ignores clicks while a drawn reward is still being paid out.
        if (isCanReword)
        {
            return;
        }

        RunNumber();
    }

    public void ClicReturn()
    {
        Close();
        scrollNumberHander.Reset();
        IsShowRedPacketHander = false;
        this.gameObject.SetActive(false);
    }

    #endregion
}
