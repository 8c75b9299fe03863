/*
 * Two serializable achievement records. NewAchData tracks one achievement's type, index and status
 * flags, and NewAchValue holds a progress value per type. Both cast their int type to AchType.
 */
using System;
using System.Xml.Serialization;

/// <summary>
/// 成就数据
/// </summary>
[Serializable]
public class NewAchData
{
    public int m_type;          //  成就类型
    public int m_index;			//  成就的id
    public bool m_haveGotten;	//  是否领取了
    public bool m_haveDone;     //  这个成就再次是否完成了
    public bool m_havePopedTip; //  是否弹出完成提示了
    #region Not Serializable
    /// <summary>
    /// Private, so XML serialization, which writes only public members, leaves it out.
    /// </summary>
    int maxIndex = -1;
    #endregion
    public NewAchData()
    {
        maxIndex = -1;
    }

    #region APIs Region
    /// <summary>
    /// The cast does no range check, so an m_type with no matching AchType member still comes back
    /// as that number.
    /// </summary>
    public AchType GetRealType() { return (AchType)m_type; }

    public int GetMaxIndex() { return maxIndex; }
    #endregion
}

/// <summary>
/// 成就的情况值
/// </summary>
[Serializable]
public class NewAchValue
{
    public int m_type;          //  成就类型
    public int m_value;			//  成就数值
    public bool m_allDone;		//  全部做完了的时候
    public NewAchValue()
    {
    }

    public AchType GetRealType() { return (AchType)m_type; }
}
