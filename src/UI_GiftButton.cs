/*
 * Mark button whose Text setter writes straight into its label.
 */
using UnityEngine;

public class UI_GiftButton : UI_MarkButton
{
	public UILabel m_label;
	public UI_SwitchSprite m_switchSprite;
	public GameObject m_mark;

	public string Text
	{
		set
		{
			m_label.text = value;
		}
	}
}
