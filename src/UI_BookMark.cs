/*
 * A page tab whose sprite switches on selection and whose title comes from a wealth type. Both are
 * refreshed together whenever showSecondSprite is assigned.
 */
using UnityEngine;

/** @brief 书签，某个分页的点击按钮，通常在标题栏的下侧，显示对应的分页名称 */
public class UI_BookMark : UI_MarkButton
{
	public UI_SwitchSprite	m_switchSprite;						///< 是否被点击的状态
	public UILabel			m_title;							///< 分页名称

	private bool			_flag			= false;
	private WealthData.Type	_type			= WealthData.Type.Diamond;

	public bool				showSecondSprite
	{
		set
		{
			_flag						= value;
			RefreshState();
		}
	}

	/// <summary>
	/// Only stores the type; the title text changes on the next showSecondSprite assignment.
	/// </summary>
	public void Set(WealthData.Type type)
	{
		_type							= type;
	}

	private void RefreshState()
	{
		// 设置开关
		m_switchSprite.switchItem	= _flag;
		// 设置标题
		m_title.text					= GetTitleName(_type);
	}

	private string GetTitleName(WealthData.Type type)
	{
		switch (type)
		{
			case WealthData.Type.Diamond:
				return "钻石";
			case WealthData.Type.Gold:
				return "金币";
			case WealthData.Type.Gem:
				return "晶石";
			case WealthData.Type.Item:
				return "道具";
			case WealthData.Type.Gift:
				return "礼包";
			// Unlisted types give an empty title.
			default:
				return string.Empty;
		}
	}
}
