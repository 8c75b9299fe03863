using UnityEngine;

/// <summary>
/// What the NPC AI reads each tick: the NPC's position, the position it locks on (the hero),
/// its health fraction and whether it was hit or its attack timed out.
/// </summary>
public class AIData_InPut
{
	public Vector3 curPos;
	public Vector3 lockPos;
	public float HpForDec = 1f;
	public bool isAttacked;
	public bool isAttackingTimeOut;
	/// <summary>How far away EnemyMgr found its target; far targets shorten the attack's turn.</summary>
	public float m_found_target_distance;
}
