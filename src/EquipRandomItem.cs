using UnityEngine;
using System.Collections.Generic;

//Equips a random item from the inventory.

public class EquipRandomItem : MonoBehaviour
{
    public InvEquipment equipment;

    void OnClick()
    {
        if (equipment == null) return;

        // Only the first database is used.
        List<InvBaseItem> items = InvDatabase.databases[0].items;

        // If for some reason there are no items, bail
        if (items.Count == 0) return;

        //Random reso
        int reso = 12;

        // Pick a random item
        int itemIndex = Random.Range(0, items.Count);
        InvBaseItem baseItem = items[itemIndex];

        // Create an inventory item
        InvGameItem item = new InvGameItem(itemIndex, baseItem);
        // Same quality range, 0 to 11, as EquipItems.
        item.quality = (InvGameItem.Quality)Random.Range(0, reso);
        item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

        // Equip it
        equipment.Equip(item);
    }
}
