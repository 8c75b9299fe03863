/*
 * Serializable level record holding an id, star ids and first-drop enemy ids, with StarType
 * numbering star condition kinds from 0 to 4.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

[Serializable]
public class LevelData
{
    public enum StarType
    {
        PassLevel = 0,		//  过关最为星级条件
        PassTime,			//  时间最为星级条件
        UnderDamage,        //  承受伤害最为星级条件
        ReviveCount,		//  复活次数最为星级条件
        ClearAll,			//  消灭所有敌人的星级条件
    }

    public int m_id;
    public List<int> m_starsID;
    public List<int> m_firstDropEnemies;

    /// <summary>
    /// Both lists start empty rather than null, so callers can add to them straight away.
    /// </summary>
    public LevelData()
    {
        m_id = 0;
        m_starsID = new List<int>();
        m_firstDropEnemies = new List<int>();
    }
}
