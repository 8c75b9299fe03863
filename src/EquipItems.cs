/*
 * On Start, looks up each ID in itemIDs, builds an item with random quality and level, and equips
 * it on this object's InvEquipment, adding one if none exists. Unknown IDs are logged and skipped.
 */
using UnityEngine;

//Equips items with the specified IDs. Useful for testing.

public class EquipItems : MonoBehaviour
{
    public int[] itemIDs;

    void Start()
    {
        if (itemIDs != null && itemIDs.Length > 0)
        {
            InvEquipment inv = GetComponent<InvEquipment>();
            if (inv == null) inv = gameObject.AddComponent<InvEquipment>();

            int reso = 12;

            for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
            {
                int id = itemIDs[i];

                InvBaseItem baseItem = InvDatabase.FindByID(id);

                if (baseItem != null)
                {
                    InvGameItem item = new InvGameItem(id, baseItem);
                    // Random.Range with ints excludes the upper bound, so quality is cast from 0
                    // to 11.
                    item.quality = (InvGameItem.Quality)Random.Range(0, reso);
                    item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
                    inv.Equip(item);
                }
                else Debug.LogWarning("Can't resolve the item ID of " + id);
            }
        }
        // Destroy(this) removes only this component, and it runs even when itemIDs is null or
        // empty.
        Destroy(this);
    }
}
