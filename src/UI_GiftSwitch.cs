/*
 * Holds a label and two strings; Reset fills the label from this object.
 */
using UnityEngine;

public class UI_GiftSwitch : MonoBehaviour
{
	//切换文字效果时需要改变值的组件
	public UILabel m_text;

	public string whiteText;

	public string blackText;

	//重置
	private void Reset()
	{
		m_text = GetComponent<UILabel>();
	}

	private void OnEnable()
	{
	}

	/// <summary>
	/// 目标类型
	/// </summary>
	public enum Type
	{
		Text,
	}
}
