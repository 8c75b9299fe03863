/*
 * Keeps the selected index of a store function info panel and routes its arrow and get button
 * clicks. Awake registers the three click handlers, Select stores a new index and calls Refresh,
 * and the left arrow moves the selection down by one.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_StoreFunctionInfo : MonoBehaviour
{
	public GameObject m_itemIconPrefab;
	public GameObject m_dotLabelPrefab;
	
	[Space(10)]
	public UILabel m_giftName;
	public UILabel m_functionName;
	
	public UILabel m_getButtonText;
	
	[Space(10)]
	public UIButton m_leftArrowButton;
	public UIButton m_rightArrowButton;
	public UIButton m_getButton;
	
	[Space(10)]
	public UIGrid m_itemsGrid;
	public UIGrid m_dotLabelGrid;
	
	private List<UI_ItemIcon> m_icons;
	private List<UI_DotLabel> m_dotLabels;
	
	private int m_currSelectedIndex = 0;
	
	void Awake()
	{
		EventDelegate.Add(m_leftArrowButton.onClick, OnLeftArrowButtonClick);
		EventDelegate.Add(m_rightArrowButton.onClick, OnRightArrowButtonClick);
		EventDelegate.Add(m_getButton.onClick, OnGetButtonClick);
	}
	
	public void Show()
	{
		Refresh();
	}
	
	public void Refresh()
	{
	}
	
	/// <summary>
	/// Returns without calling Refresh when index equals the current selection, so reselecting
	/// costs nothing.
	/// </summary>
	public void Select(int index)
	{
		if (index == m_currSelectedIndex)
			return;
		m_currSelectedIndex = index;
		Refresh();
	}
	
	void OnLeftArrowButtonClick()
	{
		if (m_currSelectedIndex > 0)
			Select(m_currSelectedIndex - 1);
	}
	
	void OnRightArrowButtonClick()
	{
	}
	
	void OnGetButtonClick()
	{
	}
}
