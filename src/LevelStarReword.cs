/*
 * Pops up one star reward box, showing the required star count and its rewards. A claim credits
 * the rewards, records the box's ID as claimed and closes the popup. Whether a claim is allowed is
 * fixed at Show time from the player's honor count. Closing always runs the caller's callback and
 * returns the current node to level selection.
 */
using UnityEngine;
using static SheetManager;
using UnityEngine.Events;

public class LevelStarReword : MonoBehaviour
{
    private UIButton m_btnClose;
    private UIButton m_btnReword;
    private UILabel m_labCount;
    public LevelStarRewordItem[] items;
    private string RULE_HAVE1 = "获得{0}颗评价星星可以领取该奖励";
    private string RULE_HAVE2 = "需要{0}颗评价星星可以领取该奖励";
    private LevelRewordBoxRow config;
    private LevelRewordBox box;
    private bool isCanReword;
    private UnityAction callback;
    public GameObject pre_effect;

    public void Show(LevelRewordBox box,UnityAction callback=null)
    {
        this.gameObject.SetActive(true);
        this.box = box;
        this.config = box.config;
        this.callback = callback;
        InitWidget();
        // The label uses the "obtain" wording; the "need" wording appears only in the refusal
        // hint.
        m_labCount.text = string.Format(RULE_HAVE1,config.boxLevel);
        // For example, a boxLevel of 15 with 15 honor allows the claim, and 14 does not.
        isCanReword = config.boxLevel<=DataPool.Player.GetHonorNum();
        InitRewordProp();
    }

    private void InitWidget()
    {
        // The controls are looked up once, so the close and claim handlers are added only on the
        // first call.
        if (this.m_btnClose != null)
            return;
        this.m_btnClose = this.transform.FindChild("Button/ButtonClose").GetComponent<UIButton>();
        this.m_btnReword = this.transform.FindChild("Button/ButtonReword").GetComponent<UIButton>();
        this.m_labCount = this.transform.FindChild("CountInfo").GetComponent<UILabel>();
        this.m_btnClose.onClick.Add(new EventDelegate(this.Close));
        this.m_btnReword.onClick.Add(new EventDelegate(this.Reword));
    }

    /// <summary>
    /// 过滤掉不应显示的道具，显示真正奖励的道具
    /// </summary>
    private void InitRewordProp()
    { 
        string[] itemids=this.config.itemID.Split(',');
        string[] types=this.config.type.Split(',');
        string[] counts=this.config.count.Split(',');

        // Slots past the lists' length are hidden; if the three lists differ in length, the slots
        // stay as they were.
        if(itemids.Length==types.Length&&types.Length==counts.Length)
        for (int i = 0; i < items.Length; i++)
        {
            if (i > itemids.Length - 1)
            {
                items[i].gameObject.SetActive(false);
            }
            else
            {
                int itemid = int.Parse(itemids[i]);
                // Each entry takes its type from the row's count list and its amount from its type
                // list, by position; int.Parse throws on non-integer entries.
                int type = int.Parse(counts[i]);
                int count = int.Parse(types[i]);
                items[i].gameObject.SetActive(true);
                items[i].Init(itemid,count,type);
            }
        }
        
    }

    public void Close()
    {
        if(callback!=null)
            callback();
        // The callback runs before the node is reset and the popup is hidden.
        SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.SelectLevel;
        this.gameObject.SetActive(false);
    }

    private void Reword()
    {
        if (isCanReword)
        {
            StatisticsManager.navigatePage(2, "星级宝箱界面", "领取", "星级宝箱界面领取星级奖励");
            RewordInfo();
            
        }
        else
        {
            UI_Hint.Show(CommonFunc.getCN(string.Format(RULE_HAVE2, config.boxLevel)), UI_Hint.IconType.None);
        }
    }

    private void RewordInfo()
    {
        string[] itemids = this.config.itemID.Split(',');
        string[] types = this.config.type.Split(',');
        string[] counts = this.config.count.Split(',');
        if (itemids.Length == types.Length && types.Length == counts.Length)
            for (int i = 0; i < itemids.Length; i++)
            {
                int itemid = int.Parse(itemids[i]);
                int type = int.Parse(counts[i]);
                int count = int.Parse(types[i]);

              RewordWealthData(itemid, (WealthData.Type)type, count);
            }
        // Recording the ID makes LevelRewordBox hide this box the next time it is initialised;
        // this happens even when the lists differ and nothing was credited.
        box.Hide();
        DataPool.Player.rewordedLevels.Add(this.config.ID);
        LevelUpEffShow.Show(true);
        // Close also runs the callback, so a claim ends the same way as a manual close.
        Close();
    }

    private WealthData RewordWealthData(int itemId,WealthData.Type type,int count)
    {
        WealthData data = new WealthData(type, count, itemId);
        // Only Item, Gold and Diamond are credited, all logged as Honor; other types are created
        // but not added.
        switch (type)
        {
            case WealthData.Type.Item:
               DataPool.Player.AddWealth(data, AnalyzeType.Honor,0);
                break;
            case WealthData.Type.Gold:
                DataPool.Player.AddMoney(count, AnalyzeType.Honor);
                break;
            case WealthData.Type.Diamond:
                DataPool.Player.AddRMB(count, AnalyzeType.Honor);
                break;
        }
        return data;
    }


}
