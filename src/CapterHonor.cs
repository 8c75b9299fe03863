/*
 * Marks one chapter honor as claimed, identified by chapter ID and difficulty.
 */
using System;

/// <summary>
/// 章节评分奖励：某章某难度的荣誉已领取
/// </summary>
[Serializable]
public class CapterHonor
{
	public int CapterID;
	public int DiffType;

	public CapterHonor()
	{
	}

	public CapterHonor(int capterID, int diffType)
	{
		CapterID = capterID;
		DiffType = diffType;
	}
}
