/// <summary>
/// The stage of the story a battle belongs to; the fourth chapter begins at L4_Beg.
/// </summary>
public enum BattleMode
{
	L1_Beg = 0,
	L2_Beg = 1,
	L3_Beg = 2,
	L4_Beg = 3,
}
