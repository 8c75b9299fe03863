/*
 * Fills one mission reward slot: it makes its item icon once, then sets the icon, count and tips,
 * plus a progress label that shows current/total, claimable or claimed.
 */
using UnityEngine;

public class UI_MissionNode : MonoBehaviour 
{
	public GameObject m_itemIconPrefab;
	public GameObject m_itemParent;
	public GameObject m_progressParent;
	public UISprite m_line;
	public UILabel m_progress;


	private UI_ItemIcon m_itemIcon;

    /// <summary>
    /// 设置财富图标
    /// </summary>
    /// <param name="t"></param>
    /// <param name="num"></param>
	public void Set(WealthData t, int progress, int total, bool can_get_prize, bool got_prize)
    {
        #region 创建简析对象
        // The icon is created on the first Set call and reused afterwards; its extra and top texts
        // are cleared only at that point.
        if (null == m_itemIcon)
        {
            m_itemIcon = (Instantiate(m_itemIconPrefab) as GameObject).GetComponent<UI_ItemIcon>();
            UI_Manager.AddTo(m_itemIcon.transform, m_itemParent.transform);
            m_itemIcon.ExtraText = string.Empty;
            m_itemIcon.TopText = string.Empty;
        }
        #endregion
        #region 简析附加参数设置
        m_itemIcon.OtherFill(t);
        m_itemIcon.IconName = CommonFunc.GetWealthIconName(t.m_type, t.m_id);
        m_itemIcon.CountText = t.m_number.ToString();
        #endregion
        #region 领取进度设置
        if (can_get_prize)
        {
            m_progressParent.SetActive(true);
            
            // Reaching total counts as done. At 5/5 unclaimed, the label reads claimable in green
            // and the icon is grayed; once claimed, it reads claimed in white. At 3/5 it shows 3/5
            // and the icon is not grayed.
            bool can = progress >= total;
			m_progress.color = Color.white;
            if (can)
            {
				m_progress.text = got_prize?"已领取":"可领取";
				if (!got_prize)
				{
					m_progress.color = Color.green;
				}
                m_itemIcon._grayed = !got_prize;
            }
            else
            {
                m_progress.text = string.Format("{0}/{1}", progress, total);
                m_itemIcon._grayed = false;
            }
        }
        else
        {
            m_progressParent.SetActive(false);
            m_itemIcon._grayed = false;
        }
        #endregion
        m_itemIcon.showItemTips = true;
		m_itemIcon.UseItemTips(t.m_type, t.m_id);
    }
}
