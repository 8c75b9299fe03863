/// <summary>
/// One call to an enemy's combat values: its type, and for an attack who strikes
/// (ShifterHneck true: the enemy strikes the hero; false: the hero strikes the enemy) and
/// with which skill (0 for the plain attack).
/// </summary>
public class CDataIn_Update
{
	public enum CallType
	{
		None = 0,
		Atack = 1,
	}

	public CallType m_Type = CallType.None;
	public bool ShifterHneck;
	public int SkillID;
}
