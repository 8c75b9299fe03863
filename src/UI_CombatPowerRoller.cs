using UnityEngine;

/** @brief 战力变更显示滚动的数字 */
public class UI_CombatPowerRoller : MonoBehaviour
{
	public GameObject			m_addParent;

	[Space(10.0f)]
	public UI_LabelNumberRoll	m_baseNumber;
	public UI_LabelNumberRoll	m_additionNumber;

	[Space(10.0f)]
	public GameObject			m_effect;					///< 特效对象

	private float	_timeCache;

	// 放置于Root中便于遍历查找的对象
	private static UI_CombatPowerRoller		s_instance	= null;

	public static void Popup(int newPower)
	{
		// Look up the instance in the scene the first time Popup is called.
		if (null == s_instance)
		{
			s_instance = FindObjectOfType<UI_CombatPowerRoller>();
			if (null == s_instance)
				return;
		}

		// Only the base number is updated; the addition number and effect are left unchanged.
		s_instance.m_baseNumber.showNumber					= newPower;
	}
}
