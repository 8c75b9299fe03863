/// <summary>
/// What an enemy is built from: its EnemyProp row ID.
/// </summary>
public class CDataIn_Init
{
	public int NPCID;
}
