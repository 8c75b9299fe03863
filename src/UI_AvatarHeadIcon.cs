/*
 * Shows an avatar's head icon, grayed when locked. The level label appears only when the avatar is
 * unlocked and present in the player's data; otherwise the locked object is shown.
 */
using UnityEngine;

/** @brief 角色头像图标控件，显示头像，等级，或者解锁条件 */
public class UI_AvatarHeadIcon : UI_MarkButton
{
	public UISprite			m_icon;						///< 角色头像
	public UILabel			m_level;					///< 等级文字
	public GameObject		m_levelObject;				///< 等级图标与文字显示于获得状态时
	public GameObject		m_levelUpgradeObject;		///< 要升级所需显示的小红点
	public GameObject		m_levelLockedObject;		///< 等级图标与文字显示于未获得时

	public void Set(int avatarID, bool unlocked)
	{
		m_icon.spriteName			= CommonFunc.GetAvatarIconName(avatarID);
		// The gray flag is the inverse of unlocked.
		UI_Manager.GraySprite(m_icon.GetComponent<UI_GrayElement>(), !unlocked);

		// 获取状态且存在于数据库中，显示等级
		if (unlocked && DataPool.Player.ContainAvatar(avatarID))
		{
			m_levelObject.gameObject.SetActive(true);
			m_level.text				= DataPool.Player.GetAvatar(avatarID).Level.ToString();
			m_levelLockedObject.SetActive(false);
		}
		// 未获取
		else
		{
			m_levelObject.gameObject.SetActive(false);
			m_levelLockedObject.SetActive(true);
		}
	}
}
