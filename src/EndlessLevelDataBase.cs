/*
 * Serializable record of an endless level's current and best time and score, keyed by level id.
 */
using System;
using System.Xml.Serialization;
using System.Security.Cryptography;


[Serializable]
public class EndlessLevelDataBase : PropertiesBase
{
    public int m_levelID;
    public int m_currentTime;
    public int m_currentScore;
    public int m_bestTime;
    public int m_bestScore;
}
