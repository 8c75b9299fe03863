/*
 * Shows a timed free reward panel with a countdown label, a claim button and reward slots filled
 * from an OnlineReword row. The label text doubles as the claim state: ClickReword grants rewards
 * only after Refresh has cleared the label with a time of zero or less. Rewards come from three
 * comma-separated lists in the row, matched by position, and are credited as gold, diamonds or
 * items.
 */
using UnityEngine;
using static SheetManager;
using UnityEngine.Events;

/// <summary>
/// 免费奖励
/// </summary>
public class FreeReword : MonoBehaviour
{
    const int OFFSET_X = -430;
    public UIButton btn_reword;
    public UILabel lab_time;
    public GameObject pre_effect;
    public LevelStarRewordItem[] items;
    private bool isInit;
    private OnlineRewordRow config;
    private UnityAction callback;

    public void Show(float time,int onlineId,UnityAction _callback,bool isToLeft=true)
    {
        gameObject.SetActive(true);
        Init();
        // If isToLeft is set, the panel shifts 430 units left; otherwise it sits at its parent's
        // origin.
        transform.localPosition = isToLeft ? new Vector3(OFFSET_X, 0, 0) : Vector3.zero;
        Refresh(time);
        callback = _callback;
        config = SheetManager.OnlineReword.FindByID(onlineId);
        InitRewordProp();
    }

    public void Refresh(float time,int onlineId)
    {
        Refresh(time);
        config = SheetManager.OnlineReword.FindByID(onlineId);
        InitRewordProp();
    }

    public void Refresh(float time)
    {
        if (time <= 0)
        {
            lab_time.text = string.Empty;
        }
        else
        {
            // The time is split into minutes and seconds; for example, 125.7 becomes 02:05.
            lab_time.text = string.Format("{0:D2}:{1:D2}后可以免费领取奖励", (int)(time / 60), (int)(time % 60));
        }
    }

    private void Init()
    {
        if (isInit)
            return;
        // isInit keeps repeated Show calls from adding the click handler more than once.
        btn_reword.onClick.Add(new EventDelegate(ClickReword));
        isInit = true;
    }

    private void ClickReword()
    {
        // An empty label means the countdown has finished; otherwise the countdown text itself is
        // shown as the hint.
        if (string.IsNullOrEmpty(lab_time.text))
        {
            RewordInfo();
            UI_Hint.Show(CommonFunc.getCN("领取成功"), UI_Hint.IconType.None);
            if (callback != null)
                callback();
        }
        else
        {
            UI_Hint.Show(CommonFunc.getCN(lab_time.text), UI_Hint.IconType.None);
        }
    }

    /// <summary>
    /// 领取该奖励
    /// </summary>
    private void RewordInfo()
    {
        string[] itemids = this.config.ItemID.Split(',');
        string[] types = this.config.Count.Split(',');
        string[] counts = this.config.Type.Split(',');
        // If the three lists differ in length, nothing is credited, but the level-up effect still
        // plays and ClickReword still reports success.
        if (itemids.Length == types.Length && types.Length == counts.Length)
            for (int i = 0; i < itemids.Length; i++)
            {
                // int.Parse throws on any entry that is not a plain integer. The array named
                // counts holds the row's Type column, and types holds its Count column.
                int itemid = int.Parse(itemids[i]);
                int type = int.Parse(counts[i]);//type与count顺序有问题
                int count = int.Parse(types[i]);

                RewordWealthData(itemid, (WealthData.Type)type, count);
            }

        LevelUpEffShow.Show(true);
    }

    private WealthData RewordWealthData(int itemId, WealthData.Type type, int count)
    {
        WealthData data = new WealthData(type, count, itemId);
        // Only Item, Gold and Diamond are credited, all logged as Honor; any other type is
        // returned without being added.
        switch (type)
        {
            case WealthData.Type.Item:
                DataPool.Player.AddWealth(data, AnalyzeType.Honor, 0);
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

    /// <summary>
    /// 过滤掉不应显示的道具，显示真正奖励的道具
    /// </summary>
    private void InitRewordProp()
    {
        string[] itemids = this.config.ItemID.Split(',');
        string[] types = this.config.Count.Split(',');
        string[] counts = this.config.Type.Split(',');
        // Slots past the end of the lists are hidden; if the lists differ in length, every slot
        // keeps its previous state.
        if (itemids.Length == types.Length && types.Length == counts.Length)
            for (int i = 0; i < items.Length; i++)
            {
                if (i > itemids.Length - 1)
                {
                    items[i].gameObject.SetActive(false);
                }
                else
                {
                    int itemid = int.Parse(itemids[i]);
                    int type = int.Parse(counts[i]);//type与count顺序有问题
                    int count = int.Parse(types[i]);
                    items[i].gameObject.SetActive(true);
                    items[i].Init(itemid, count, type);
                }
            }
    }
}
