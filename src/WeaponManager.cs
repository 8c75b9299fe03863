using UnityEngine;

/// <summary>
/// The gold weapon screen of the avatar panel: the shown hero's gold weapon, its level and the
/// price of the next level. The weapon itself is a real-money offer and goes to billing; each
/// level after that is paid with diamonds as the weapon table says.
/// </summary>
public class WeaponManager : MonoBehaviour
{
	public UILabel m_levelLabel;			//等级 "1/2"
	public UILabel m_costLabel;				//下一级的价格
	public UISprite m_weaponIcon;			//武器图标
	public GameObject m_maxLevelTip;		//满级提示

	private int m_avatarID = 1;

	public int avatarID { get { return m_avatarID; } }

	public void Show()
	{
		base.gameObject.SetActive(true);
		Refresh();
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

	/// <summary>
	/// Reads the shown hero and fills the labels from its gold weapon level and the weapon table.
	/// </summary>
	public void Refresh()
	{
		UI_AvatarChoicePanel panel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
		if (panel != null && panel.isInitAvatar)
		{
			m_avatarID = panel.currentAvatarId;
		}
		int level = DataPool.Player.GetMoneyWeaponLevel(m_avatarID);
		int maxLevel = DataPool.weaponMaxLevel;
		SheetManager.WeaponConfigRow row = SheetManager.WeaponConfig.FindByroleId_level_weaponType(m_avatarID, level > 0 ? level : 1, 2);
		if (row != null)
		{
			m_weaponIcon.spriteName = row.SpriteName;
		}
		m_levelLabel.text = string.Format("{0}/{1}", level < 0 ? 0 : level, maxLevel);
		m_maxLevelTip.SetActive(level >= maxLevel);
		if (row == null || level >= maxLevel)
		{
			m_costLabel.text = string.Empty;
		}
		else if (level <= 0)
		{
			m_costLabel.text = row.RMB + "元";
		}
		else
		{
			m_costLabel.text = "x " + row.PetalNum;
		}
	}

	/// <summary>
	/// Buying the gold weapon starts a recharge (type 5); it comes only when billing answers paid.
	/// </summary>
	public void OnBuyClick()
	{
		CommonFunc.BuyMoneyWeapon(m_avatarID);
	}

	/// <summary>
	/// One level up, paid with diamonds; on a shortfall the top-up prompt opens and this click is
	/// tried again after a paid top-up.
	/// </summary>
	public void OnLevelupClick()
	{
		if (CommonFunc.OneKeyMoneyWeaponStrengthen(m_avatarID, OnLevelupClick))
		{
			MoneyLevelUpSuccess();
		}
	}

	public void MoneyLevelUpSuccess()
	{
		Refresh();
		UI_AvatarChoicePanel panel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
		if (panel == null)
		{
			return;
		}
		panel.avatarInfoBar.Refresh();
		panel.RefreshWeaponEffect();
	}
}
