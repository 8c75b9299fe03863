using System;

/// <summary>
/// 旧成就数据：存档里保留的列表（新成就用NewAchData）
/// </summary>
[Serializable]
public class AchievementData
{
}
