using UnityEngine;

/// <summary>
/// What the NPC AI answers each tick: the state to show and the position to move to.
/// </summary>
public class AIData_OutPut
{
	public NPCAIState npcState = NPCAIState.Stand;
	public Vector3 targetPosition;
}
