using UnityEngine;

/// <summary>
/// The battle's attack button and its four skill buttons. A tap asks the hero's controller to
/// attack (or use that skill) on this frame's Update; the request is cleared after the frame,
/// and a skill also when it was used.
/// </summary>
public class AttackButtonUI : MonoBehaviour
{
	int m_iAttackState;
	int[] m_SkillStateArray = new int[4];

	void Awake()
	{
		GameGlobalInfo.PlayerJoystick = this;
	}

	void OnDestroy()
	{
		if (GameGlobalInfo.PlayerJoystick == this)
			GameGlobalInfo.PlayerJoystick = null;
	}

	/// <summary>A tap on the attack button.</summary>
	void OnClick()
	{
		m_iAttackState = 1;
	}

	/// <summary>A tap on skill button 0 to 3.</summary>
	public void OnSkillClick(int index)
	{
		if (index >= 0 && index < m_SkillStateArray.Length)
			m_SkillStateArray[index] = 1;
	}

	/// <summary>1 on the frame the attack button was tapped, else 0.</summary>
	public int GetAttackState()
	{
		return m_iAttackState;
	}

	public int GetSkillState(int index)
	{
		if (index < 0 || index >= m_SkillStateArray.Length)
			return 0;
		return m_SkillStateArray[index];
	}

	/// <summary>The skill was used: its button is free again.</summary>
	public void Releaseskills(int index)
	{
		if (index >= 0 && index < m_SkillStateArray.Length)
			m_SkillStateArray[index] = 0;
	}

	void LateUpdate()
	{
		m_iAttackState = 0;
		for (int i = 0; i < m_SkillStateArray.Length; i++)
			m_SkillStateArray[i] = 0;
	}
}
