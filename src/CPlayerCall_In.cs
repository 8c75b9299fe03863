/// <summary>
/// An order to the hero's combat values (PlayerProperty.CallActionOnce): which action, and the
/// skill it uses.
/// </summary>
public class CPlayerCall_In
{
	public enum PlayerMotionType
	{
		None = 0,
		PlayerUseSkill = 1,
	}

	public PlayerMotionType CallMotionType = PlayerMotionType.None;
	public int CallAttackSkillID;
}
