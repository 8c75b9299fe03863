namespace VeldaRel.ArmourWarrior
{
	/// <summary>
	/// 屏幕宽高比 (the screen shapes AutoAdapteResolution lays out for)
	/// </summary>
	public enum ASPECTRATIO
	{
		AR16T9,
		AR16T10,
		AR3T2,
		AR4T3,
		AR5T4
	}
}
