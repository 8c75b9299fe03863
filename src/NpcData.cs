using UnityEngine;

public class NpcData
{
    public int objectId;
    /// <summary>
    /// A mutable array, not a string; copying the field shares the same characters.
    /// </summary>
    public char[] name;
    public int charType;
    public float speed;
    public int hp;
    public int attr;
    public int bagRow;
    public int bagCol;
    public int levelId;
    public int deathCount;
    public Vector3 Pos;
    public Vector2 Dir;
    public Vector3 TeamPos;
    public Vector2 TeamDir;
    public Vector3 Dest;
    public Vector2 dest;
    public float LastFiringTime;

}
