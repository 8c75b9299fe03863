/// <summary>
/// An enemy's combat values, from its EnemyProp row; HP is its one HP store in battle.
/// </summary>
public class CNPCPropValues
{
	public int ID;
	public int HP;
	public int MaxHP;
	public int Attack;
	public int Defence;
	public float Hit;
	public float Dodge;
	public float Crit;
	public float CritHurt;
}
