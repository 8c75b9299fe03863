// Replacement for NGUI's example inventory classes, written for this project from EquipItems' and EquipRandomItem's calls.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
    public int id;
    public string name;
    public int minItemLevel = 1;
    public int maxItemLevel = 50;
}

public class InvGameItem
{
    public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

    public readonly int baseItemID;
    public readonly InvBaseItem baseItem;
    public Quality quality = Quality.Sturdy;
    public int itemLevel = 1;

    public InvGameItem(int id, InvBaseItem bi) { baseItemID = id; baseItem = bi; }
}

/// <summary>A list of item definitions; every live one is in databases.</summary>
public class InvDatabase : MonoBehaviour
{
    public static readonly List<InvDatabase> databases = new List<InvDatabase>();
    public List<InvBaseItem> items = new List<InvBaseItem>();

    void OnEnable() { databases.Add(this); }
    void OnDisable() { databases.Remove(this); }

    public static InvBaseItem FindByID(int id)
    {
        foreach (InvDatabase db in databases)
            foreach (InvBaseItem item in db.items)
                if (item.id == id) return item;
        return null;
    }
}

/// <summary>What a character wears: the last item equipped is kept.</summary>
public class InvEquipment : MonoBehaviour
{
    readonly List<InvGameItem> m_items = new List<InvGameItem>();

    public InvGameItem Equip(InvGameItem item)
    {
        m_items.RemoveAll(i => i.baseItem == item.baseItem);
        m_items.Add(item);
        return item;
    }
}
