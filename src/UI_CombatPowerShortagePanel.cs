/*
 * Offers ways to raise combat power: buttons open the skill, equipment or player-property panels,
 * and a dismiss button hides the panel and invokes the onFuckUButton callback. The skill and
 * equipment buttons depend on the player's HadPopupSkillOpen and HadPopupEquipmentOpen flags.
 * Refresh shows a Mask child over a locked button, and clicking a locked one shows a hint instead
 * of navigating. The toggle writes a static flag exposed as NotShow, which every instance of the
 * panel shares.
 */
using UnityEngine;
using UnityEngine.Events;

public class UI_CombatPowerShortagePanel : UI_BasePanel
{
	public UIToggle m_noShowToggle;
	public UIButton m_skillUpgradeButton;
	public UIButton m_equipMentButton;
	public UIButton m_nameUpgradeButton;
	public UIButton m_iKnowButton;
	/// <summary>
	/// Set by the caller; invoked after Hide when the dismiss button is clicked, if assigned.
	/// </summary>
	public UnityAction onFuckUButton;

	private static bool m_NotShow;

	private void Awake()
	{
		EventDelegate.Add(m_skillUpgradeButton.onClick, new EventDelegate.Callback(this.OnSkillUpgradeButton));
		EventDelegate.Add(m_equipMentButton.onClick, new EventDelegate.Callback(this.OnEquipmentButton));
		EventDelegate.Add(m_nameUpgradeButton.onClick, new EventDelegate.Callback(this.OnNameUpgradeButton));
		EventDelegate.Add(m_iKnowButton.onClick, new EventDelegate.Callback(this.OnFuckUButton));
		EventDelegate.Add(m_noShowToggle.onChange, new EventDelegate.Callback(this.OnNoShowToggle));
	}

	public override void Show()
	{
		this.gameObject.SetActive(true);
		UI_Manager.CreatePanelAlphaFade(this.gameObject, 0f, 1f, 0.45f, 0f, SingletonBehaviour<UI_Manager>.Instance.m_panelIn_0, null);
		this.Refresh();
	}

	public override void Hide()
	{
		UI_Manager.CreatePanelAlphaFade(this.gameObject, 1f, 0f, 0.45f, 0f, SingletonBehaviour<UI_Manager>.Instance.m_panelOut_0, delegate
		{
			this.gameObject.SetActive(false);
		});
	}

	public override void Refresh()
	{
		// Each button needs a child named Mask. The mask is shown while the matching feature is
		// locked and never for the name-upgrade button.
		this.m_skillUpgradeButton.transform.FindChild("Mask").gameObject.SetActive(!DataPool.Player.HadPopupSkillOpen);
		this.m_equipMentButton.transform.FindChild("Mask").gameObject.SetActive(!DataPool.Player.HadPopupEquipmentOpen);
		this.m_nameUpgradeButton.transform.FindChild("Mask").gameObject.SetActive(false);
	}

	private void OnSkillUpgradeButton()
	{
		if (!DataPool.Player.HadPopupSkillOpen)
		{
			UI_Hint.Show(CommonFunc.getCN("IsNoUnlock"), UI_Hint.IconType.None);
			return;
		}
		// Hide starts the fade-out before the panel switch.
		this.Hide();
		UI_Manager.ChangePanel(UI_Manager.PanelType.SkillPanel, false);
	}

	private void OnEquipmentButton()
	{
		if (!DataPool.Player.HadPopupEquipmentOpen)
		{
			UI_Hint.Show(CommonFunc.getCN("IsNoUnlock"), UI_Hint.IconType.None);
			return;
		}
		this.Hide();
		UI_Manager.ChangePanel(UI_Manager.PanelType.EquipmentPanel, false);
	}

	private void OnNameUpgradeButton()
	{
		this.Hide();
		UI_Manager.ChangePanel(UI_Manager.PanelType.PlayerPropPanel, false);
	}

	private void OnFuckUButton()
	{
		this.Hide();
		if (this.onFuckUButton != null)
		{
			this.onFuckUButton();
		}
	}

	private void OnNoShowToggle()
	{
		// Static, so the value outlives this instance and is read through NotShow.
		UI_CombatPowerShortagePanel.m_NotShow = this.m_noShowToggle.isChecked;
	}

	public static bool NotShow
	{
		get
		{
			return UI_CombatPowerShortagePanel.m_NotShow;
		}
	}
}
