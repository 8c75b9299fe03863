using UnityEngine;

/// <summary>
/// The battle HUD on "Panel_Fighting": the team's head buttons (a tap asks StartInit to swap to
/// that hero), pause, the potion buttons, the wave countdown and the boss warning, and the
/// first-battle guide steps. StartInit reads the requests it leaves (mChangingHeroIndex, mUseItem,
/// the pause flags) every frame.
/// </summary>
public class UIpanel_Fighting : MonoBehaviour
{
	public bool isPause;
	public bool mNeedPause;
	public bool bGuidePause;
	public bool mBuySkillPause;
	public bool mBuyHeroPause;
	public bool bRefreshAvartarsData;
	/// <summary>-1: no swap asked; else the team index of the hero to swap to.</summary>
	public int mChangingHeroIndex = -1;
	/// <summary>0: none; 1 HP potion, 2 MP potion, 3 the third item.</summary>
	public int mUseItem;
	public float fConsumeTime;
	public float mCurBoConsumeTime;
	/// <summary>Hits the hero has landed in this battle.</summary>
	public int HitCount;
	/// <summary>The endless waves' score factor of the last batch.</summary>
	public float DeFenXiShu = 1f;

	public UILabel m_HPLabel;
	public UILabel m_WaveLabel;
	public UILabel m_CountdownLabel;
	public UILabel m_DefenLabel;
	public UILabel m_RewardTipLabel;
	public GameObject m_BossWarning;
	public GameObject m_ZhiYin;

	int[] m_AvatarIDs = new int[0];
	float m_fLimitTime = -1f;
	int m_iDefen;

	public int[] AvatarIDs { get { return m_AvatarIDs; } }
	public int ZhiYinStep { get; private set; }

	/// <summary>The heroes of the team, by team index (StartInit leaves -1 in an empty slot).</summary>
	public void SetAvartarsData(int[] avatarIDs)
	{
		m_AvatarIDs = (int[])avatarIDs.Clone();
		mChangingHeroIndex = -1;
	}

	/// <summary>A tap on a hero's head button.</summary>
	public void OnHeroClick(int index)
	{
		if (index < 0 || index >= m_AvatarIDs.Length || m_AvatarIDs[index] <= 0)
			return;
		mChangingHeroIndex = index;
		PlayerGuideControler.BattleSwitchAvatar();
	}

	public void OnPauseClick()
	{
		isPause = !isPause;
	}

	public void OnHPItemClick()
	{
		if (BattleManager.Instance.UseHPItem())
			mUseItem = 1;
	}

	public void OnMPItemClick()
	{
		if (BattleManager.Instance.UseMPItem())
			mUseItem = 2;
	}

	public void ClearButtonState()
	{
		mChangingHeroIndex = -1;
		mUseItem = 0;
	}

	/// <summary>
	/// A guide step of the first battle. The first time, the first-battle tip (UI_XinShouZhiYin)
	/// shows and the battle waits until it is tapped.
	/// </summary>
	public void SetBattleZhiYin(int step)
	{
		ZhiYinStep = step;
		if (m_ZhiYin != null)
			m_ZhiYin.SetActive(true);
		if (GameGlobalInfo.mnFirst == 0 && GameGlobalInfo.m_UI_XinShouZhiYin != null)
		{
			GameGlobalInfo.m_UI_XinShouZhiYin.SetActive(true);
			bGuidePause = true;
		}
	}

	public void HideBattleZhiYin(int step)
	{
		if (ZhiYinStep <= step && m_ZhiYin != null)
			m_ZhiYin.SetActive(false);
	}

	public void SetDefen(int defen)
	{
		m_iDefen = defen;
		if (m_DefenLabel != null)
			m_DefenLabel.text = defen.ToString();
	}

	public void ShowBossWarning()
	{
		if (m_BossWarning != null)
			m_BossWarning.SetActive(true);
	}

	/// <summary>The endless waves' countdown: a limit below 0 hides it.</summary>
	public void SetNextDaojishi(float limitTime, int wave, int orderType)
	{
		m_fLimitTime = limitTime;
		if (m_WaveLabel != null)
			m_WaveLabel.text = wave > 0 ? wave.ToString() : "";
		if (m_CountdownLabel != null)
			m_CountdownLabel.text = limitTime >= 0 ? ((int)limitTime).ToString() : "";
	}

	/// <summary>Shows the current hero's HP.</summary>
	public void SetPropValue(bool refresh)
	{
		PlayerProperty hero = PlayerPropertyUpdate.Instance.m_props;
		if (m_HPLabel != null && hero != null && hero.m_basicProp != null)
			m_HPLabel.text = hero.m_basicProp.CurHP + "/" + hero.m_basicProp.FinalMaxHP;
	}

	public void SetDeFenXiShu(float factor)
	{
		DeFenXiShu = factor;
	}

	/// <summary>Shows a reward notice, e.g. the exp of a kill.</summary>
	public void SetRewardTip(string name, int count, Color color)
	{
		if (m_RewardTipLabel != null)
		{
			m_RewardTipLabel.text = name + " +" + count;
			m_RewardTipLabel.color = color;
		}
	}

	/// <summary>
	/// A dropped item has reached the hero: it is granted through BattleManager and its notice
	/// shown.
	/// </summary>
	public void SetRewardTip(WealthData.Type type, int count, Color color)
	{
		WealthData data = new WealthData(type, count, 0);
		BattleManager.Instance.AddRewardRuntime(data);
		SetRewardTip(CommonFunc.GetWealthName(type), count, color);
	}

	public void RefreshSkill()
	{
	}

	public void HeroAdvance()
	{
	}

	public void UpdateHeroInfo()
	{
		SetPropValue(true);
	}

	void Update()
	{
		// The tip was tapped (it sets mnFirst and goes): the battle goes on.
		if (bGuidePause && (GameGlobalInfo.mnFirst != 0 || GameGlobalInfo.m_UI_XinShouZhiYin == null))
			bGuidePause = false;
		fConsumeTime += Time.deltaTime;
		mCurBoConsumeTime += Time.deltaTime;
	}
}
