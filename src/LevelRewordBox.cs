/*
 * Shows one star reward box in a list, with the player's star count against the required count and
 * a highlight effect when the box can be claimed. A click passes the box to its owner. Boxes whose
 * ID is in the player's claimed levels hide themselves.
 */
using UnityEngine;
using static SheetManager;
using UnityEngine.Events;

public class LevelRewordBox:MonoBehaviour
{
    private UISprite m_Icon;
    private UILabel m_Count;
    private UIButton m_Btn;
    private GameObject m_Eff;
    private int HEIGHT = 140;
    

    public LevelRewordBoxRow config;

    private bool isGeted;
    private int m_starCount;
    private bool isMsg;

    private UnityAction<LevelRewordBox> m_onClick;

    public void Init(LevelRewordBoxRow config,int haveHonorNum,GameObject beforeOne,UnityAction<LevelRewordBox> onClick)
    {
        this.config = config;
        this.m_starCount = haveHonorNum;
        this.m_onClick = onClick;
        // Keeps beforeOne's x and z and places this box 140 units below it, so callers pass the
        // previous box in list order.
        this.transform.localPosition = new Vector3(beforeOne.transform.localPosition.x, beforeOne.transform.localPosition.y - HEIGHT, beforeOne.transform.localPosition.z);
        InitWidget();
        InitInfo();
    }

    public void Hide()
    {
        this.isMsg = false;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Both effect toggles do nothing unless InitInfo marked the box claimable.
    /// </summary>
    private void HideEffectMessage()
    {
        if (isMsg)
        {
            m_Eff.SetActive(false);
        }
    }

    private void ShowEffectMessage()
    {
        if (isMsg)
        {
            m_Eff.SetActive(true);
        }
    }

    private void InitInfo()
    {
        this.isGeted = DataPool.Player.rewordedLevels.Contains(config.ID);
        int reqHonorNum = config.boxLevel;
        isMsg = false;

        // Enough stars and not yet claimed lights the effect; already claimed hides the box and
        // skips the label; too few stars switches the icon to the Box1_A sprite.
        if (m_starCount >= reqHonorNum)
        {
            if (!isGeted)
            {
                isMsg = true;
                m_Eff.SetActive(true);
            }
            else
            {
                this.gameObject.SetActive(false);
                return;
            }


        }
        else
        {
            m_Icon.spriteName = "Box1_A";
        }
        // For example, 12 stars against 15 required shows 12/15.
        this.m_Count.text=string.Format("{0}/{1}",m_starCount,reqHonorNum);
        this.gameObject.SetActive(true);
    }

    private void InitWidget()
    {
        // The children are looked up once per instance, so the click handler is added only once
        // even when Init runs again.
        if (this.m_Icon != null)
            return;
        m_Icon = this.transform.FindChild("Icon").GetComponent<UISprite>();
        m_Count = this.transform.FindChild("Count").GetComponent<UILabel>();
        m_Btn = this.transform.FindChild("Icon").GetComponent<UIButton>();
        m_Btn.onClick.Add(new EventDelegate(this.ClickBox));
        m_Eff = this.transform.FindChild("IconEffect").gameObject;
    }

    private void ClickBox()
    {
        if (m_onClick != null)
            m_onClick(this);
        // Statistics are logged after the owner's handler runs.
        StatisticsManager.navigatePage(1, "大地图界面", "星级宝箱界面", "大地图界面跳转到星级宝箱界面");
    }


}
