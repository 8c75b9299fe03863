/// <summary>
/// Serializable record of one endless level: its id, entry count, won flag and unlocked flag.
/// </summary>
[System.Serializable]
public class EndlessLevelData
{
    public int m_id;                 
    public int m_enterTimes;       
    public bool m_haveWon;          
    public bool m_unlocked;

    public EndlessLevelData()
    {
        m_id = 0;
        m_enterTimes = 0;
        m_haveWon = false;
        m_unlocked = false;
    }

    /// <summary>
    /// Fills id, entries and won flag from the arguments, and always starts the level locked.
    /// </summary>
    public EndlessLevelData(int mId, int mEnter, bool mWon)
    {
        m_id = mId;
        m_enterTimes = mEnter;
        m_haveWon = mWon;
        m_unlocked = false;
    }
}
