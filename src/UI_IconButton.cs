/*
 * Mark button exposing its label text and icon sprite name as read-write properties; Reset finds
 * the button plus the first child sprite and label.
 */
using UnityEngine;

public class UI_IconButton : UI_MarkButton
{
	//按钮功能文本
	[SerializeField]
	private UILabel m_label;

	//按钮图标
	[SerializeField]
	private UISprite m_icon;

	public string Text
	{
		get
		{
			return m_label.text;
		}
		set
		{
			m_label.text = value;
		}
	}

	public string IconName
	{
		get
		{
			return m_icon.spriteName;
		}
		set
		{
			m_icon.spriteName = value;
		}
	}

	protected override void Awake()
	{
		base.Awake();
	}

	private void Reset()
	{
		uibutton = GetComponent<UIButton>();
		m_icon = GetComponentInChildren<UISprite>();
		m_label = GetComponentInChildren<UILabel>();
	}
}
