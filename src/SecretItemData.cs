/*
 * Serializable secret-store slot; the parameterless constructor makes an empty slot with id and
 * index 0 and the type left at its default.
 */
using UnityEngine;

[System.Serializable]
public class SecretItemData : SecretItemDataBase
{
    public SecretItemData(WealthData.Type type, int id, int index, bool isEmpty)
    {
        this.type = type;
        this.id = id;
        this.index = index;
        this.isEmpty = isEmpty;
    }

    public SecretItemData()
    {
        id = 0;
        index = 0;
        isEmpty = true;
    }
}
