/*
 * Switches an avatar icon's sprite and effects by unlock state and by whether the player already
 * owns the avatar.
 */
using UnityEngine;

public class UI_AvatarIcon : UI_MarkButton
{
	public UI_SwitchSprite	m_sprite;					///< 角色头像图片
	public UI_GrayElement	m_gray;						///< 角色头像置灰控件
	public GameObject		m_LockedEffect;				///< 可点击获取时显示的特效
	public GameObject		m_NormalEffect;
	public GameObject		m_BecomeAvatarEffect;

	public void Set(int avatarID, bool unlocked)
	{
		m_sprite.switchItem	= unlocked;
		if (DataPool.Player.ContainAvatar(avatarID) && unlocked)
		{
			m_NormalEffect.SetActive(true);
			m_BecomeAvatarEffect.SetActive(false);
			m_LockedEffect.SetActive(true);
		}
		else if (!DataPool.Player.ContainAvatar(avatarID) && unlocked)
		{
			m_NormalEffect.SetActive(false);
			m_BecomeAvatarEffect.SetActive(true);
			m_LockedEffect.SetActive(true);
		}
		else
		{
			// Only the locked effect is turned off here; the other two keep whatever state they
			// were last given.
			m_LockedEffect.SetActive(false);
		}
	}

	/// <summary>
	/// Unity editor callback that fills the references from components on the same GameObject.
	/// </summary>
	void Reset()
	{
		m_sprite					= GetComponent<UI_SwitchSprite>();
		m_gray						= GetComponent<UI_GrayElement>();
		uibutton				= GetComponent<UIButton>();
	}
}
