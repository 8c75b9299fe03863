using UnityEngine;

/// <summary>
/// What the refresh table reads from the battle each frame: the battle time, the watched boss
/// and its health in percent, and the hero's position.
/// </summary>
public class Data_IN
{
	public float battle_time;
	public int checkBossId;
	public float checkBossHp;
	public Vector3 m_huguTransform;
}
