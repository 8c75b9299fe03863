using UnityEngine;

/// <summary>
/// Per-NPC area settings set in the inspector; -1 in the patrol or limit rectangles marks a value
/// left unset.
/// </summary>
public class NPCAIBlockParam : MonoBehaviour {
	public float fPatrolX0_Idle = -1;
	public float fPatrolZ0_Idle = -1;
	public float fPatrolW_Idle = -1;
	public float fPatrolH_Idle = -1;

	public float fGotoLimitX0 = -1;
	public float fGotoLimitZ0 = -1;
	public float fGotoLimitW = -1;
	public float fGotoLimitH = -1;

	/// <summary>
	/// Distance at which the NPC starts to approach to attack, while fAttackRadius is the range at
	/// which it strikes.
	/// </summary>
	public float fAttackGotoRadius = 10;
	public float fAttackRadius = 3.5f;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
