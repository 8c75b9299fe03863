using UnityEngine;

/// <summary>
/// An enemy's movement settings as StartInit sets them per model after spawning it: the run
/// speed of its animation and of its controller, its size and avatar type, and the reach of its
/// attack and of its third skill.
/// </summary>
public class EnemyScript
{
	public class ESAnimation
	{
		public float m_fRunSpeed = 2.5f;
	}

	public class ESCtrl
	{
		public float m_fRunSpeed = 2.5f;
		public float m_fMaxRunSpeed = 2.5f;
		public int m_iOutAvatarType = 1;
		public float m_fNPCScale = 1.0f;
	}

	public ESAnimation m_ESAnimation = new ESAnimation();
	public ESCtrl m_ESCtrl = new ESCtrl();
	public float m_fAttackRange = 3.5f;
	public float m_fSkill3Range = 3.5f;
}
