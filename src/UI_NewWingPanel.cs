using UnityEngine;

/// <summary>
/// The wing screen of the avatar panel: the shown hero's wings, their level and the cost of the
/// next level. Buying the wings and raising them to the top level are real-money offers and go to
/// billing; one level at a time is paid with gold or diamonds as the wing table says.
/// </summary>
public class UI_NewWingPanel : MonoBehaviour
{
	public UILabel m_nameLabel;				//战翅名称
	public UILabel m_levelLabel;			//等级 "1/2"
	public UILabel m_costLabel;				//下一级的价格
	public UISprite m_costIcon;				//价格货币图标
	public UISprite m_wingIcon;				//战翅图标
	public GameObject m_maxLevelTip;		//满级提示

	private int m_avatarID = 1;

	public int avatarID { get { return m_avatarID; } }

	/// <summary>
	/// Fills the labels from the shown hero's wing level and the wing table.
	/// </summary>
	public void Init()
	{
		int level = DataPool.GetAvatarWingLevel(m_avatarID);
		int maxLevel = DataPool.wingMaxLevel;
		SheetManager.WingsRow row = SheetManager.Wings.FindByAvatarID_Level(m_avatarID, level > 0 ? level : 1);
		if (row != null)
		{
			m_nameLabel.text = row.sName;
			m_wingIcon.spriteName = row.sIcon;
		}
		m_levelLabel.text = string.Format("{0}/{1}", level, maxLevel);
		m_maxLevelTip.SetActive(level >= maxLevel);
		if (row == null || level >= maxLevel)
		{
			m_costLabel.text = string.Empty;
			m_costIcon.spriteName = string.Empty;
		}
		else if (level == 0)
		{
			// Not owned yet: the wings are bought for real money.
			m_costLabel.text = row.iRMB + "元";
			m_costIcon.spriteName = string.Empty;
		}
		else
		{
			m_costLabel.text = "x " + row.iUsingCost;
			m_costIcon.spriteName = row.iCostType == 0 ? "IconGold" : "IconDiamond";
		}
	}

	public void Show()
	{
		base.gameObject.SetActive(true);
		UI_AvatarChoicePanel panel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
		if (panel != null && panel.isInitAvatar)
		{
			m_avatarID = panel.currentAvatarId;
		}
		Init();
	}

	/// <summary>
	/// Closing the screen returns the avatar panel to its main menu (as the other sub-screens do when
	/// their closing slide ends).
	/// </summary>
	public void Hide()
	{
		base.gameObject.SetActive(false);
		UI_AvatarChoicePanel panel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
		if (panel != null)
		{
			panel.BackToAvatarChoicePanel();
		}
	}

	public void ChangeAvatar(int avatarID)
	{
		m_avatarID = avatarID;
		Init();
	}

	/// <summary>
	/// Buying the wings starts a recharge (type 10); they come only when billing answers paid.
	/// </summary>
	public void OnBuyWingClick()
	{
		CommonFunc.BuyWing(m_avatarID);
	}

	/// <summary>
	/// One level up, paid with gold or diamonds; on a shortfall the top-up prompt opens and this
	/// click is tried again after a paid top-up.
	/// </summary>
	public void OnLevelupClick()
	{
		if (CommonFunc.NormalLevelupWing(m_avatarID, OnLevelupClick))
		{
			OnLevelupSuccess();
		}
	}

	/// <summary>
	/// Raising the wings to the top level is a real-money offer (type 11).
	/// </summary>
	public void OnOneKeyLevelupClick()
	{
		CommonFunc.OneKeyLevelupWing(m_avatarID);
	}

	public void OnBuyWingSuccess()
	{
		Init();
		RefreshAvatarPanel();
	}

	public void OnOneKeyLevelupSuccess()
	{
		Init();
		RefreshAvatarPanel();
	}

	private void OnLevelupSuccess()
	{
		Init();
		RefreshAvatarPanel();
	}

	private void RefreshAvatarPanel()
	{
		UI_AvatarChoicePanel panel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
		if (panel == null)
		{
			return;
		}
		panel.avatarInfoBar.Refresh();
		panel.RefreshAvatarBottomBtn();
		panel.RefreshBottomPrice();
	}
}
