/// <summary>
/// How the last battle ended, as the result screens record it.
/// </summary>
public enum EBattleState
{
	None = 0,
	IsWin = 1,
	isLose = 2,
}
