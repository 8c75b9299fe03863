using System.Collections.Generic;

/// <summary>
/// A hero's combat values in battle, built by FunctionCombat.InitAvatarBasProp from the hero's
/// level row, wings and the global rates. CurHP is the hero's one HP store in battle: the death
/// check, the HUD and the result all read it.
/// </summary>
public class CPlayerPropValues
{
	public int ID;
	public int Level;
	public int CurHP;
	public int FinalMaxHP;
	public int CurMP;
	public int FinalMaxMP;
	public int Charge;
	public int FinalAttack;
	public int FinalDefence;
	public float Hit;
	public float Dodge;
	public float Crit;
	public float CritHurt;
	public float BonusDamage;
	// The damage the hero took this frame (the battle scene zeroes it each frame).
	public float m_fDamage;
	// Ids of the hero's skills, set up by InitAvatarBasProp; skill button n uses the n-th.
	public List<int> m_Props = new List<int>();
}
