/*
 * Fields of one secret-store slot: wealth type, id, index and an empty flag.
 */
using UnityEngine;

[System.Serializable]
public class SecretItemDataBase : PropertiesBase
{
    public WealthData.Type type;
    public int id;
    public int index;
    public bool isEmpty;
}
