/*
 * Shows a growth value as a segment bar: value 3 switches sprites 0-2 on and the rest off.
 */
using UnityEngine;

/** @brief 显示角色属性的成长进度条 */
public class UI_AvatarPropertyBar : MonoBehaviour
{
	public UI_SwitchSprite[]	m_sprites;				///< 进度条

	public void Set(int value)
	{
		// 根据系数激活所需要的进度条数量
		for (int i = 0; i < m_sprites.Length; ++i)
		{
			m_sprites[i].switchItem	= i < value;
		}
	}
}
