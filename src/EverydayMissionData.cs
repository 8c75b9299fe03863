/*
 * Adds the Type enum, which numbers daily mission kinds from 0 to 3, to the base mission record.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class EverydayMissionData : EverydayMissionDataBase
{
	public enum Type
	{
		KillMonster = 0,
		PassLevel = 1,
		PassEndlessLevel = 2,
		RankBattle = 3,
	}
}
