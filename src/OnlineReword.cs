/*
 * Runs the online reward box: a countdown to the next free reward, and a panel that shows the free
 * reward and, when a gift is available, a paid gift offer. Init works out which reward row is next
 * and how many seconds remain from the stored last-claim time. Update then counts down once per
 * real second until the reward becomes claimable. Claiming through the free panel stores the new
 * claim time and id, then re-runs Init so the next countdown starts. Buying a gift is handed to
 * the gold callback passed to Init.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using VeldaRel.ArmourWarrior;

public class OnlineReword : MonoBehaviour
{
    public UILabel lab_uTime;
    public UIButton btn_return;
    public UnityEngine.GameObject o_effectCanReword;
    public UIButton btn_box;
    public FreeReword freeReword;
    public MoneyReword moneyRewrod;

    public UnityEngine.GameObject o_title;

    int m_cruentId;
    int m_maxId = 10;
    bool isCanReword = false;
    float m_RunsTime;
    float rememberTime;
    bool isInit = false;

    private UnityEngine.Events.UnityAction<int> callBackSetGold;
    public UnityEngine.GameObject root;

    Vector3 btPosShow = new Vector3(187.7f + 400, 237.6f, 0);
    Vector3 btPosHide = new Vector3(160, 233, 0);

    public void Init(UnityEngine.Events.UnityAction<int> aw)
    {
        callBackSetGold = aw;
        SheetManager.OnlineRewordRow[] all = SheetManager.OnlineReword.GetAll();
        // The last sheet row's ID is taken as the highest reward id; the ids after the last
        // claimed one wrap around to 1 past it, e.g. max 10 and last claimed 10 gives 11, so 1.
        m_maxId = all[all.Length - 1].ID;
        int i = DataPool.Player.m_lastOnlineRewordId + 1;
        m_cruentId = i > m_maxId ? 1 : i;
        // Remaining seconds are the row's SpaceTime in minutes minus the seconds since the last
        // claim, e.g. 5 minutes with 120 s passed gives 180, shown as 03:00; this can go negative
        // until the first tick clamps it to 0.
        m_RunsTime = SheetManager.OnlineReword.FindByID(m_cruentId).SpaceTime * 60 - GetPassTime();
        InitEvent();
        RefreshUI();
    }

    void InitEvent()
    {
        // Init runs again after every claim, so this guard keeps the click handlers from being
        // added twice.
        if (isInit)
        {
            return;
        }
        EventDelegate.Add(btn_return.onClick, ClickReturn);
        EventDelegate.Add(btn_box.onClick, ClickBox);
        isInit = true;
    }

    public void HidePanle()
    {
        // Undoes the node and currency-view changes made by ClickBox.
        SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.SelectLevel;
        SelectLevelManager.ChangeCurrencyView(true);
        freeReword.gameObject.SetActive(false);
        moneyRewrod.gameObject.SetActive(false);
        root.SetActive(false);
    }

    void Update()
    {
        // The countdown only advances while not yet claimable; once it reaches zero it stays
        // claimable until RewrodFree resets it.
        if (!isCanReword)
        {
            if (CheckReword())
            {
                isCanReword = true;
                RefreshUI();
            }
        }
    }

    void RefreshUI()
    {
        o_effectCanReword.SetActive(isCanReword);
        if (isCanReword)
        {
            lab_uTime.text = "可领取";
            RefreshBoxRewordUI();
        }
        else
        {
            SetShowTime();
        }
    }

    void SetShowTime()
    {
        // Whole minutes and seconds with two digits each, e.g. 75.4 becomes 01:15.
        lab_uTime.text = string.Format("{0:D2}:{1:D2}", (int)(m_RunsTime / 60), (int)(m_RunsTime % 60));
    }

    void RefreshTime()
    {
        // Uses real time so the countdown is measured in real seconds; rememberTime starts at 0,
        // so the first call ticks at once.
        if (Time.realtimeSinceStartup >= rememberTime + 1)
        {
            m_RunsTime--;
            rememberTime = Time.realtimeSinceStartup;

            m_RunsTime = m_RunsTime < 0 ? 0 : m_RunsTime;
            SetShowTime();

            if (freeReword.gameObject.activeSelf)
            {
                freeReword.Refresh(m_RunsTime);
            }
        }
    }

    bool CheckReword()
    {
        RefreshTime();
        return m_RunsTime <= 0;
    }

    public void SetFloatingBoxRewordIn()
    {
        bo_floatingBoxRword = true;
    }

    bool bo_floatingBoxRword = false;
    /// <summary>
    /// Opens the panel; if a gift id exists and online gifts are enabled, shows both panels with
    /// the return button at btPosShow, otherwise only the free panel with the button at btPosHide.
    /// </summary>
    public void ClickBox()
    {
        root.SetActive(true);
        if (bo_floatingBoxRword)
        {
            StatisticsManager.navigatePage(1, "悬浮宝箱界面", "在线宝箱界面", "悬浮宝箱界面跳转到在线宝箱界面");
            bo_floatingBoxRword = false;
        }
        UI_Manager.AddToTopRoot(transform);
        SelectLevelManager.ChangeCurrencyView(false);
        SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.OnlineRewordBox;
        // FindGiftId picks at random, so the id shown below comes from a second pick out of the
        // same filtered list.
        if (FindGiftId() != 0 && SingletonEx<PopupGiftPakegeManage>.Instance.EnableOnlineGift != 0)
        {
            btn_return.transform.localPosition = btPosShow;
            freeReword.Show(m_RunsTime, m_cruentId, RewrodFree, true);
            moneyRewrod.Show(FindGiftId(), RewordMoney);
        }
        else
        {
            btn_return.transform.localPosition = btPosHide;
            freeReword.Show(m_RunsTime, m_cruentId, RewrodFree, false);
        }
    }

    /// <summary>
    /// Moves the return button to the two-panel position and shows a randomly picked gift.
    /// </summary>
    private void ShowFreeMoveDone()
    {
        btn_return.transform.localPosition = btPosShow;
        int id = FindGiftId();
        moneyRewrod.Show(id, RewordMoney);
    }

    /// <summary>
    /// Collects the store item ids for which IsGiftEmpty returns 0 and returns one at random; 0
    /// means no gift and is the value ClickBox checks for.
    /// </summary>
    private int FindGiftId()
    {
        List<int> fitlerGift = new List<int>();
        for (int i = 0; i < DataPool.Player.QuataNexStoreItemsData.Count; i++)
        {
            if (CommonFunc.IsGiftEmpty(DataPool.Player.QuataNexStoreItemsData[i].id) == 0)
            {
                fitlerGift.Add(DataPool.Player.QuataNexStoreItemsData[i].id);
            }
        }
        if (fitlerGift.Count == 0)
        {
            return 0;
        };
        int id = fitlerGift[UnityEngine.Random.Range(0, fitlerGift.Count)];
        return id;
    }

    private void RefreshBoxRewordUI()
    {
        Color itemColor = new Color(1, 1, 1, 1f);
        UISprite icon = btn_box.transform.GetComponent<UISprite>();
        // When claimable the box sprite is made almost fully transparent in every button state;
        // otherwise it keeps full alpha with a tinted hover color.
        itemColor.a = isCanReword == true ? 0.01f : 1f;
        icon.color = itemColor;

        btn_box.hover = isCanReword == true ? itemColor : new Color(0.7176471f, 0.6392157f, 0.48235294f, 1);
        btn_box.pressed = itemColor;
        btn_box.disabledColor = itemColor;
    }

    void RewrodFree()
    {
        isCanReword = false;
        RefreshBoxRewordUI();
        // The claim time and id must be stored before Init, because Init reads both to pick the
        // next row and compute the new countdown, which then starts near its full length.
        DataPool.Player.m_lastOnlinRewordTime = System.DateTime.Now.Ticks.ToString();
        DataPool.Player.m_lastOnlineRewordId = m_cruentId;
        Init(callBackSetGold);
        freeReword.Refresh(m_RunsTime, m_cruentId);
    }

    void RewordMoney(int giftId)
    {
        callBackSetGold(giftId);
    }

    void ClickReturn()
    {
        HidePanle();
    }

    int GetPassTime()
    {
        // The stored value must be a DateTime tick count written as text, as RewrodFree stores it;
        // the result is whole seconds elapsed.
        System.DateTime dateTimes = new System.DateTime(long.Parse(DataPool.Player.m_lastOnlinRewordTime));
        return (int)((System.DateTime.Now.Subtract(dateTimes)).TotalSeconds);
    }
}
