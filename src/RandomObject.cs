/// <summary>
/// Base for weighted random entries, holding one int weight behind the Weight1 property.
/// </summary>
public class RandomObject
{
    private int Weight;

    public RandomObject()
    {

    }

    public int Weight1
    {
        get
        {
            return this.Weight;
        }
        set
        {
            this.Weight = value;
        }
    }
}
