/*
 * Help group button whose Selected setter toggles both the switch sprite and mark.
 */
using UnityEngine;

public class UI_HelpGroupButton : UI_MarkButton
{
	public UI_SwitchSprite m_switchSprite;

	public UILabel m_label;

	public GameObject m_selectedMark;

	public bool Selected
	{
		set
		{
			m_switchSprite.switchItem = value;
			m_selectedMark.SetActive(value);
		}
	}
}
