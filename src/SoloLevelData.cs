/*
 * Serializable per-level record of an ID, an entry count and m_firstDropEnemies, which the
 * constructor creates empty rather than null.
 */
using UnityEngine;
using System;using System.Collections.Generic;

using UnityEngine;

using System.Xml.Serialization;

[System.Serializable]
public class SoloLevelData
{
    public int m_id;
    public int m_enterTimes;
    public List<int> m_firstDropEnemies;

    public SoloLevelData()
    {
        m_id = 0;
        m_enterTimes = 0;
        m_firstDropEnemies = new List<int>();
    }
}
