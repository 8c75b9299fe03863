/*
 * Fills the level-panel entry for an avatar with its icon, level and gained experience, then
 * animates the experience bar. Set must run before PlayAnim, because PlayAnim relies on the flags
 * and tween range that Set leaves behind. At max level the bar is filled and no tween plays.
 */
using UnityEngine;

/** @brief 角色等级与经验UI，在等级面板中显示 */
public class UI_AvatarExpIcon : MonoBehaviour
{
	public UISprite			m_icon;						///< 角色的图标
	public UISlider			m_expSilder;				///< 静态的经验值控件
	public UI_TweenGroup	m_upgradeTextGroup;			///< 升级时给出提示文字的推拉动画

	// 经验值推进动画
	public UI_SliderTween	m_expSilderTween;
	public UILabel			m_level;					///< 等级
	public UILabel			m_expBase;					///< 本次基础经验显示，固定为“经验+X”
	public UILabel			m_expAdd;					///< 本次附加经验显示，当有附加时显示“福利+X”

	public GameObject		m_upgradeEffect;			///< 升级特效

	private bool			_upgradeFlag;

	private bool			_reachTopLevelFlag;

	public void Set(int avatarID, int exp, int expAddition)
	{
		AvatarData	avatarData		= DataPool.Player.GetAvatar(avatarID);

		// 角色图标设置
		m_icon.spriteName			= CommonFunc.GetAvatarIconName(avatarID);
		// 设置等级文字
		int		expNow			= (int)avatarData.Level;
		m_level.text				= expNow.ToString();

		// 若已经是满级则直接显示满级
		if (expNow == AvatarData.GetMaxLevel())
		{
			_reachTopLevelFlag		= true;
			m_expBase.text			= "已满级";
			m_expAdd.gameObject.SetActive(false);

			return;
		}
		else
		{
			_reachTopLevelFlag		= false;
			m_expAdd.gameObject.SetActive(true);
			m_expAdd.text			= (0 != expAddition) ? string.Format("福利+{0}", expAddition) : string.Empty;
			m_expBase.text			= string.Format("经验+{0}", exp);
		}

		// 经验值相关换算
		float	expSum					= exp + expAddition;
		int		expTotalToUpgrade		= SheetManager.AvatarLevelExp.FindByLevel(expNow).CumulativeExpirence;
		// The gain counts as a level-up when it is larger than the avatar's current experience,
		// meaning the experience must have wrapped into a new level.
		bool	upgradeFlag				= ((int)avatarData.Exp - expSum) < 0;
		_upgradeFlag					= upgradeFlag;
		// 如果达到升级所需，static显示空条
		float	beginValue				= (int)avatarData.Exp / (float) expTotalToUpgrade;

		// The tween runs from the experience before the gain to the current experience, both
		// divided by the cumulative value for the level. With 300 exp, 100+20 gained and 1000
		// cumulative it goes from 0.18 to 0.3. On a level-up it starts from 0 instead.
		m_expSilderTween.fromValue			= upgradeFlag ? 0 : (((int)avatarData.Exp - expSum) / (float)expTotalToUpgrade);
		m_expSilderTween.toValue				= beginValue;

		m_expSilder.value				= m_expSilderTween.fromValue;
	}

	public void PlayAnim()
	{
		if (_reachTopLevelFlag)
		{
			m_expSilder.value	= 1;

			return;
		}

		m_expSilderTween.ResetToBeginning();
		m_expSilderTween.PlayForward();

		m_upgradeEffect.SetActive(_upgradeFlag);
		if (_upgradeFlag)
		{
			m_upgradeTextGroup.PlayForward();
		}
	}
}
