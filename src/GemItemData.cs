/// <summary>
/// Gem item whose default constructor zeroes every field, while the two-argument form sets ID and
/// Stack and creates a new TypeEntityID.
/// </summary>
public class GemItemData : GemItemDataBase
{
    public GemItemData()
    {
        ID = 0;
        Stack = 0;
        EntityID = 0;
    }

    public GemItemData(int mID, int mStack)
    {
        ID = mID;
        Stack = mStack;
        EntityID = TypeEntityID.CreateInstance();
    }
}
