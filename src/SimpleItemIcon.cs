/*
 * Shows one reward item on the level detail panel. SetIcon writes a reward's type, ID and count
 * into the wrapped UI_ItemIcon, with its icon name, count text and tips. Any onPress handler set
 * beforehand is passed on to that icon. The optional effect objects stay hidden from Awake until
 * OnAniFinished turns them on.
 */
using UnityEngine;
using UnityEngine.Events;

public class SimpleItemIcon : MonoBehaviour
{
    public UISprite frame;
    public UISprite image;
    public UILabel number;
    public UILabel itemName;
    public UI_ItemIcon itemIcon;
    public GameObject effectRoot;
    public GameObject effectLoop;
    /// <summary>
    /// Must be assigned before SetIcon, since SetIcon copies it onto itemIcon; a null value leaves
    /// the icon's earlier handler in place.
    /// </summary>
    public UnityAction<bool> onPress;

    /// <summary>
    /// Starts as the empty wealth value so the int-based SetIcon overload has a reward object whose
    /// fields it can overwrite.
    /// </summary>
    private WealthData reward = WealthData.GetEmpty();
    void Awake()
    {
        if (effectRoot != null)
        {
            effectRoot.SetActive(false);
        }
        if (effectLoop != null)
        {
            effectLoop.SetActive(false);
        }
    }

    public void SetIcon(int rewardType, int rewardId, int rewardNum)
    {
        reward.m_id = rewardId;
        // The raw int is cast straight to WealthData.Type, so callers must pass a value from that
        // enum's range.
        reward.m_type = (WealthData.Type)rewardType;
        reward.m_number = rewardNum;
        itemIcon.IconName = CommonFunc.GetWealthIconName(reward.m_type, reward.m_id);
        itemIcon.CountText = reward.m_number.ToString();
        itemIcon.UseItemTips(reward.m_type, reward.m_id);

        if (onPress != null)
        {
            itemIcon.onPress = onPress;
        }
    }

    public void SetIcon(WealthData rewardData)
    {
        // This overload replaces the stored reward with the one passed in instead of writing its
        // fields.
        reward = rewardData;
        itemIcon.IconName = CommonFunc.GetWealthIconName(reward.m_type, reward.m_id);
        itemIcon.CountText = reward.m_number.ToString();
        itemIcon.UseItemTips(reward.m_type, reward.m_id);

        if (onPress != null)
        {
            itemIcon.onPress = onPress;
        }
    }

    /// <summary>
    /// Both effect objects are optional, hence the null checks here and in Awake.
    /// </summary>
    public void OnAniFinished()
    {
        if(effectRoot != null)
        {
            effectRoot.SetActive(true);
        }

        if(effectLoop != null)
        {
            effectLoop.SetActive(true);
        }
    }
}
