/// <summary>
/// Holds an actor's stat values as public fields. The copy constructor copies all fifteen fields
/// one by one, and all of them are value types, so changing the copy leaves the source unchanged.
/// </summary>
public class ActorAttribute
{
	public int atk;
	public int def;
	public int magic;
	public int soulatk;
	public int souldef;
	public int cri;
	public int tot;
	public int hit;
	public int dod;
	public int str;
	public int agi;
	public int vit;
	public int inte;
	public int spi;
	public double moveSpeed;

    public ActorAttribute() { }
	public ActorAttribute(ActorAttribute copy)
	{
		atk = copy.atk;
		souldef = copy.souldef;
		def = copy.def;
		magic = copy.magic;
		hit = copy.hit;
		soulatk = copy.soulatk;
		cri = copy.cri;
		tot = copy.tot;
		str = copy.str;
		agi = copy.agi;
		moveSpeed = copy.moveSpeed;
		dod = copy.dod;
		vit = copy.vit;
		inte = copy.inte;
		spi = copy.spi;
	}
}
