/*
 * Defines plain data holders. StoreLimitDataBase, marked [Serializable], pairs a store id with a
 * count, and StoreLimitData adds constructors, including a copy constructor. WealthData describes
 * a resource entry as a type, a number and an id. The value Gold/0/0 acts as its empty marker, and
 * GetName turns a type into display text.
 */
using System;
using Table;

public class StoreLimitData : StoreLimitDataBase
{
    public StoreLimitData()
    {
    }

    public StoreLimitData(int storeId, int number)
    {
        this.id = storeId;
        this.number = number;
    }

    public StoreLimitData(StoreLimitData other)
    {
        // Copies both fields, so the new object is independent of the source.
        this.id = other.id;
        this.number = other.number;
    }

}

[Serializable]
public class StoreLimitDataBase : PropertiesBase 
{
    public int id;
    public int number;//count for today
}

[Serializable]
    public struct WealthData
    {
        public enum Type
        {
            Gold,
            Diamond,
            Gem,
            Exp,
            Item,
            Gift,
            BirdEgg,
            Equipment,
            Honor,
            Avatar
        }

        public WealthData.Type m_type;

        public int m_number;

        public int m_id;

        public WealthData(WealthData.Type type, int number, int id)
        {
            this.m_type = type;
            this.m_number = number;
            this.m_id = id;
        }

        public static WealthData GetEmpty()
        {
            // Gold with number 0 and id 0 is the empty marker. IsEmpty tests exactly these three
            // values, so a genuine zero-gold entry also counts as empty.
            return new WealthData(WealthData.Type.Gold, 0, 0);
        }

        public bool IsEmpty()
        {
            return ((this.m_id == 0) && (this.m_number == 0)) && (this.m_type == WealthData.Type.Gold);
        }

        public void ChangeNumber(int num)
        {
            // Replaces the number rather than adding to it. Because WealthData is a struct, the
            // call changes only the copy it is invoked on.
            this.m_number = num;
        }

        public string GetName(WealthData.Type type, int id = 0)
        {
            // The type and id come from the arguments, not from this value's own fields.
            switch (type)
            {
                case Type.Diamond:
                    return "钻石";
                case Type.Gold:
                    return "金币";
                case Type.Item:
                    // Only Item looks its name up, in the Item sheet by id. Diamond and Gold
                    // return fixed text, and every other type returns an empty string.
                    return SheetManager.Item.FindByID(id).Name;
                case Type.BirdEgg:
                    return string.Empty;
                case Type.Equipment:
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }
    }
