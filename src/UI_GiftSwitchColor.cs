/*
 * Holds a label and two colors; Reset grabs the label and sets both white.
 */
using UnityEngine;

public class UI_GiftSwitchColor : MonoBehaviour
{
	public Color m_normal;

	public Color m_dark;

	//切换文字效果时需要改变值的组件
	public UILabel m_text;

	//重置
	private void Reset()
	{
		m_text = GetComponent<UILabel>();
		m_normal = m_dark = Color.white; // 初始化用白色
	}

	private void OnEnable()
	{
	}
}
