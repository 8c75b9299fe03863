/// <summary>
/// The answer to a hero order for the interface: whether the skill was used, and the MP it took.
/// </summary>
public class CPlayerCall_Out
{
	public bool IsSkillUsed;
	public int CostMP;
}
