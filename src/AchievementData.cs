using System;

/// <summary>
/// 旧成就数据（存档保留）
/// </summary>
[Serializable]
public class AchievementData
{
	public int m_id;
	public int m_value;
	public bool m_haveGotten;

	public AchievementData()
	{
	}
}
