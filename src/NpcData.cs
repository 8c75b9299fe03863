/*
 * Plain data holder for one NPC or monster: identity, stats, spawn position and facing, team and
 * destination positions, and movement-range values, all public fields with no behaviour.
 */
using UnityEngine;

public class NpcData
{
    public int npcMonsterId;
    public char[] npcMonsterName;
    public int charType;
    public float speed;
    public int hp;
    public int attr;
    public int bagRow;
    public int bagCol;
    public int levelId;
    public int deathCount;
    public Vector3 npcMonsterBornPos;
    public Vector2 Dir;
    public Vector3 TeamPos;
    public Vector2 TeamDir;
    public Vector3 Dest;
    /// <summary>
    /// Separate from Dest above, which is a Vector3; the two names differ only in letter case.
    /// </summary>
    public Vector2 dest;
    public float LastFiringTime;

    // One NPC slot of a refresh-table row.
    public int npcAmount;
    public float npcRadiusBestStep;
    public int m_BornRotationY;
    public int npcMonsterGenderID;
    public int npcCamp;
    public int npcWeapon;
    public int npcMoveSpeedLevel;
    public int npcMonsterLevel;
    public Vector2 moveTragetPos;
    public Vector3 m_targetPos;
    public Vector2 m_startPos;
    public Vector3 m_circleCenterPos;
    public Vector2 m_moveRange;
    public float m_circleR;

}
