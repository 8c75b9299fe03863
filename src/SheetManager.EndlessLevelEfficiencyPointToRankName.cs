/*
 * Loads game data tables from ".dat" sheets into arrays of plain row objects and offers keyed
 * lookups over them, as nested types of SheetManager. Each loader's ReadData gets the sheet text
 * from ReadSheetData and reads a row count. It then reads every row's columns in declaration order
 * through ReadInt, ReadFloat, ReadBool and ReadString, and fills string-keyed indices as it goes.
 * A key is one column value, or several joined by "_", plus a suffix. "_1" marks an index that
 * maps to one row position and "_2" an index that maps to a list of positions. The Find methods
 * rebuild the same key from their arguments, so ReadData must run first: before it, Container is
 * null and the named index has not been added, so a Find call throws KeyNotFoundException.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

public partial class SheetManager
{

	public partial class _EndlessLevel
	{
		/// <summary>
		/// Looks up one row in the unique "ID_1" index of _EndlessLevel, so ID 7 gives key "7_1".
		/// Returns null when the key is absent, otherwise the row at the stored position in _All.
		/// </summary>
		public EndlessLevelRow FindByID (int ID)
		{
			string subkey = ID.ToString () + "_1";
			if (!_Index ["ID_1"].ContainsKey (subkey))
				return null;
			int ret = _Index ["ID_1"] [subkey];
			return _All [ret];
		}


		/// <summary>
		/// Gathers every row whose IsTryCombat matches, from the multi-row "IsTryCombat_2" index.
		/// bool.ToString yields "True" or "False", so true gives key "True_2". An absent key yields
		/// a new empty list rather than null. Each call builds a fresh list in index order, so
		/// callers may change it without touching the index.
		/// </summary>
		public List<EndlessLevelRow> FindByIsTryCombat (bool IsTryCombat)
		{
			string subkey = IsTryCombat.ToString () + "_2";
			if (!_KeyIndex ["IsTryCombat_2"].ContainsKey (subkey))
				return new List<EndlessLevelRow> ();
			List<int> ret = _KeyIndex ["IsTryCombat_2"] [subkey];
			List<EndlessLevelRow> table = new List<EndlessLevelRow> ();
			for (int i = 0; i < ret.Count; i++)
				table.Add (_All [ret [i]]);
			return table;
		}
	}

	/// <summary>
	/// One row of EndlessLevelEfficiencyPoint.dat. Field order matches the read order in
	/// _EndlessLevelEfficiencyPoint.ReadData.
	/// </summary>
	public class EndlessLevelEfficiencyPointRow
	{
		//int,1,ID
		public int ID;
		//int,1,关卡ID
		public int LevelID;
		//int,1,图标ID
		public int IconPointID;
		//float,1,连续战斗时间
		public float ContinueCombatTime;
		//float,1,默认战斗时间
		public float DefaultCombatTime;
	}

	/// <summary>
	/// Loads EndlessLevelEfficiencyPoint.dat and finds a row by LevelID through a unique index.
	/// </summary>
	public class _EndlessLevelEfficiencyPoint
	{
		/// <summary>
		/// Rows in file order, null until ReadData reaches the allocation. Every index value is a
		/// position in this array.
		/// </summary>
		EndlessLevelEfficiencyPointRow[] Container;

		/// <summary>
		/// Unique indices: index name to a map from key to one Container position.
		/// </summary>
		Dictionary<string,Dictionary<string,int>> m_indices = new Dictionary<string,Dictionary<string, int>> ();
		/// <summary>
		/// Multi-row indices: index name to a map from key to the Container positions, kept in file
		/// order.
		/// </summary>
		Dictionary<string,Dictionary<string,List<int>>> m_indices2 = new Dictionary<string,Dictionary<string,List<int>>> ();

		/// <summary>
		/// Returns the stored array itself rather than a copy, so a caller's writes change what the
		/// Find methods return. It is null before ReadData has allocated it.
		/// </summary>
		public SheetManager.EndlessLevelEfficiencyPointRow[] GetAll ()
		{
			return Container;
		}

		/// <summary>
		/// Rebuilds the table and its index. The index is cleared and re-added before the sheet is
		/// read, so on a missing sheet FindByLevelID returns null for every level, while Container
		/// keeps whatever an earlier load left there.
		/// </summary>
		public void ReadData ()
		{
			m_indices.Clear ();
			m_indices2.Clear ();
			Dictionary<string,int> LevelID_index = new Dictionary<string, int> ();
			m_indices.Add ("LevelID_1", LevelID_index);
			// A null result means the sheet could not be had; the load logs it and stops with an
			// empty index.
			string tableContent = ReadSheetData ("EndlessLevelEfficiencyPoint.dat");
			if (tableContent == null) {
				GlobalDebug.LogError ("no sheet EndlessLevelEfficiencyPoint");
				return;
			}
			StringReader reader=new StringReader(tableContent);
			// The first value is the row count, and the array is sized from it. A count of zero
			// gives an empty table and an empty index.
			int size = ReadInt (reader);
			Container = new EndlessLevelEfficiencyPointRow[size];
			for (int i=0; i<Container.Length; i++) {
				Container [i] = new EndlessLevelEfficiencyPointRow ();
				// The columns must be read in exactly this order, because each Read call takes the
				// next value from the shared reader. Swapping two reads would shift every later
				// field of every row.
				Container [i].ID = ReadInt (reader);
				Container [i].LevelID = ReadInt (reader);
				Container [i].IconPointID = ReadInt (reader);
				Container [i].ContinueCombatTime = ReadFloat (reader);
				Container [i].DefaultCombatTime = ReadFloat (reader);
				string LevelID_subkey;
				// LevelID 3001 gives key "3001_1", the same form FindByLevelID builds.
				LevelID_subkey = Container [i].LevelID.ToString () + "_1";
				// A repeated LevelID logs the key and ends the load. This row stays filled but
				// unindexed, later rows stay null in Container, and earlier rows remain findable.
				if (m_indices ["LevelID_1"].ContainsKey (LevelID_subkey)) {
					GlobalDebug.LogError ("repeat idx LevelID_1:" + LevelID_subkey);
					return;
				}
				m_indices ["LevelID_1"].Add (LevelID_subkey, i);
			}
		}

		/// <summary>
		/// Exact-match lookup. Returns null for an unknown LevelID; the index must already exist
		/// from ReadData.
		/// </summary>
		public EndlessLevelEfficiencyPointRow FindByLevelID (int LevelID)
		{
			string subkey = LevelID.ToString () + "_1";
			if (!m_indices ["LevelID_1"].ContainsKey (subkey))
				return null;
			int ret = m_indices ["LevelID_1"] [subkey];
			return Container [ret];
		}

	}

	/// <summary>
	/// One row of ArenaChallengAward.dat, read in the declared field order.
	/// </summary>
	public class ArenaChallengAwardRow
	{
		//int,1,挑战类型
		public int ChallengType;
		//int,1,暂无用处
		public int Num;
		//int,1,道具数量
		public int DaojuNum;
	}

	/// <summary>
	/// Loads ArenaChallengAward.dat without building any index, so rows are reachable only through
	/// GetAll.
	/// </summary>
	public class _ArenaChallengAward
	{
		ArenaChallengAwardRow[] Container;

		Dictionary<string,Dictionary<string,int>> m_indices = new Dictionary<string,Dictionary<string, int>> ();
		Dictionary<string,Dictionary<string,List<int>>> m_indices2 = new Dictionary<string,Dictionary<string,List<int>>> ();

		public SheetManager.ArenaChallengAwardRow[] GetAll ()
		{
			return Container;
		}

		public void ReadData ()
		{
			m_indices.Clear ();
			m_indices2.Clear ();
			// On a missing sheet this logs and returns before Container is assigned.
			string tableContent = ReadSheetData ("ArenaChallengAward.dat");
			if (tableContent == null) {
				GlobalDebug.LogError ("no sheet ArenaChallengAward");
				return;
			}
			StringReader reader=new StringReader(tableContent);
			// Row count first, then three ints per row in field order.
			int size = ReadInt (reader);
			Container = new ArenaChallengAwardRow[size];
			for (int i=0; i<Container.Length; i++) {
				Container [i] = new ArenaChallengAwardRow ();
				Container [i].ChallengType = ReadInt (reader);
				Container [i].Num = ReadInt (reader);
				Container [i].DaojuNum = ReadInt (reader);
			}
		}

	}

	/// <summary>
	/// One row of ArenaChallengerRangeConfig.dat. RankingRange is kept as the raw string read from
	/// the sheet.
	/// </summary>
	public class ArenaChallengerRangeConfigRow
	{
		//int,1,排行榜名次
		public int Ranking;
		//string,1,挑战者名次范围
		public string RankingRange;
	}

	/// <summary>
	/// Loads ArenaChallengerRangeConfig.dat with no index. Callers scan GetAll and interpret
	/// RankingRange themselves, since no parsing of it happens here.
	/// </summary>
	public class _ArenaChallengerRangeConfig
	{
		ArenaChallengerRangeConfigRow[] Container;

		Dictionary<string,Dictionary<string,int>> m_indices = new Dictionary<string,Dictionary<string, int>> ();
		Dictionary<string,Dictionary<string,List<int>>> m_indices2 = new Dictionary<string,Dictionary<string,List<int>>> ();

		public SheetManager.ArenaChallengerRangeConfigRow[] GetAll ()
		{
			return Container;
		}

		public void ReadData ()
		{
			m_indices.Clear ();
			m_indices2.Clear ();
			string tableContent = ReadSheetData ("ArenaChallengerRangeConfig.dat");
			if (tableContent == null) {
				GlobalDebug.LogError ("no sheet ArenaChallengerRangeConfig");
				return;
			}
			StringReader reader=new StringReader(tableContent);
			int size = ReadInt (reader);
			Container = new ArenaChallengerRangeConfigRow[size];
			for (int i=0; i<Container.Length; i++) {
				Container [i] = new ArenaChallengerRangeConfigRow ();
				Container [i].Ranking = ReadInt (reader);
				// The string column follows the int, matching the row's field order.
				Container [i].RankingRange = ReadString (reader);
			}
		}

	}

	/// <summary>
	/// One row of ArenaBuyChallengeConfig.dat.
	/// </summary>
	public class ArenaBuyChallengeConfigRow
	{
		//int,1,次数下限
		public int Number;
		//int,1,仙钻价格
		public int GoldPrice;
	}

	/// <summary>
	/// Loads ArenaBuyChallengeConfig.dat and indexes it uniquely by Number.
	/// </summary>
	public class _ArenaBuyChallengeConfig
	{
		ArenaBuyChallengeConfigRow[] Container;

		Dictionary<string,Dictionary<string,int>> m_indices = new Dictionary<string,Dictionary<string, int>> ();
		Dictionary<string,Dictionary<string,List<int>>> m_indices2 = new Dictionary<string,Dictionary<string,List<int>>> ();

		public SheetManager.ArenaBuyChallengeConfigRow[] GetAll ()
		{
			return Container;
		}

		public void ReadData ()
		{
			m_indices.Clear ();
			m_indices2.Clear ();
			Dictionary<string,int> Number_index = new Dictionary<string, int> ();
			m_indices.Add ("Number_1", Number_index);
			string tableContent = ReadSheetData ("ArenaBuyChallengeConfig.dat");
			if (tableContent == null) {
				GlobalDebug.LogError ("no sheet ArenaBuyChallengeConfig");
				return;
			}
			StringReader reader=new StringReader(tableContent);
			int size = ReadInt (reader);
			Container = new ArenaBuyChallengeConfigRow[size];
			for (int i=0; i<Container.Length; i++) {
				Container [i] = new ArenaBuyChallengeConfigRow ();
				Container [i].Number = ReadInt (reader);
				Container [i].GoldPrice = ReadInt (reader);
				string Number_subkey;
				// Number 10 gives key "10_1". Two rows with the same Number end the load at the
				// second one.
				Number_subkey = Container [i].Number.ToString () + "_1";
				if (m_indices ["Number_1"].ContainsKey (Number_subkey)) {
					GlobalDebug.LogError ("repeat idx Number_1:" + Number_subkey);
					return;
				}
				m_indices ["Number_1"].Add (Number_subkey, i);
			}
		}

		/// <summary>
		/// Only exact keys match. A Number lying between two configured values returns null,
		/// because no nearest or range search is done here.
		/// </summary>
		public ArenaBuyChallengeConfigRow FindByNumber (int Number)
		{
			string subkey = Number.ToString () + "_1";
			if (!m_indices ["Number_1"].ContainsKey (subkey))
				return null;
			int ret = m_indices ["Number_1"] [subkey];
			return Container [ret];
		}

	}

	/// <summary>
	/// One row of AvatarBasic.dat. The fields without column notes are read too, in the order shown
	/// in _AvatarBasic.ReadData.
	/// </summary>
	public class AvatarBasicRow
	{
		//int,1,ID
		public int ID;
		//string,1,名称
		public string Name;
		//string,1,短名字
		public string ShortName;
		//string,1,资源名字
		public string ResName;
		//bool,1,是否为侠客
		public bool IsXiake;
		//int,1,品阶
		public int Grade;
		//int,1,星级
		public int StarLevel;
		//int,1,主副仙标识
		public int MainOrSlave;
		//bool,1,是否有大招
		public bool HaveStrongerSkill;
		//bool,1,是否可招募
		public bool CanSummon;
		//float,1,大小
		public float Scale;
		//float,1,碰撞体半径
		public float OccupyRadius;
		//float,1,碰撞高度
		public float OccupyHeight;
		//string,1,碰撞矩形长宽高[]
		public string OccupyBox;
		//string,1,选框和血条偏移[]
		public string OffsetPose;
		//string,1,选择时等级里程碑区间
		public string CombatLimitScope;
		//string,1,属性
		public string Prop;
		//string,1,普通攻击
		public string StandardAttack;
		//int,1,普通攻击1准备时间
		public int StandardAttackReady1;
		//int,1,普通攻击2准备时间
		public int StandardAttackReady2;
		//int,1,普通攻击1后摇时间
		public int StandardAttackAffter1;
		//int,1,普通攻击2后摇时间
		public int StandardAttackAffter2;
		//string,1,技能组1,技能1
		public string SkillTeam1Skill1;
		//string,1,技能组2,技能1
		public string SkillTeam2Skill1;

		/// <summary>
		/// Read as an int, unlike the two string skill fields before it.
		/// </summary>
		public int SkillTeam2Skill2;

		public int CombinationTeam;

		public int BuyType;

		public int BuyPrice;

		public int Evaluate;

		public string Story;

		public bool Active;

		public string SkillPropID;
	}

	/// <summary>
	/// Loads AvatarBasic.dat and indexes it uniquely by ID.
	/// </summary>
	public class _AvatarBasic
	{
		AvatarBasicRow[] Container;

		Dictionary<string,Dictionary<string,int>> m_indices = new Dictionary<string,Dictionary<string, int>> ();
		Dictionary<string,Dictionary<string,List<int>>> m_indices2 = new Dictionary<string,Dictionary<string,List<int>>> ();

		public SheetManager.AvatarBasicRow[] GetAll ()
		{
			return Container;
		}

		public void ReadData ()
		{
			m_indices.Clear ();
			m_indices2.Clear ();
			Dictionary<string,int> ID_index = new Dictionary<string, int> ();
			m_indices.Add ("ID_1", ID_index);
			string tableContent = ReadSheetData ("AvatarBasic.dat");
			if (tableContent == null) {
				GlobalDebug.LogError ("no sheet AvatarBasic");
				return;
			}
			StringReader reader=new StringReader(tableContent);
			// Each row then takes 32 values from the reader, one per field of AvatarBasicRow, in
			// declaration order.
			int size = ReadInt (reader);
			Container = new AvatarBasicRow[size];
			for (int i=0; i<Container.Length; i++) {
				Container [i] = new AvatarBasicRow ();
				Container [i].ID = ReadInt (reader);
				Container [i].Name = ReadString (reader);
				Container [i].ShortName = ReadString (reader);
				Container [i].ResName = ReadString (reader);
				Container [i].IsXiake = ReadBool (reader);
				Container [i].Grade = ReadInt (reader);
				Container [i].StarLevel = ReadInt (reader);
				Container [i].MainOrSlave = ReadInt (reader);
				Container [i].HaveStrongerSkill = ReadBool (reader);
				Container [i].CanSummon = ReadBool (reader);
				Container [i].Scale = ReadFloat (reader);
				Container [i].OccupyRadius = ReadFloat (reader);
				Container [i].OccupyHeight = ReadFloat (reader);
				Container [i].OccupyBox = ReadString (reader);
				Container [i].OffsetPose = ReadString (reader);
				Container [i].CombatLimitScope = ReadString (reader);
				Container [i].Prop = ReadString (reader);
				Container [i].StandardAttack = ReadString (reader);
				Container [i].StandardAttackReady1 = ReadInt (reader);
				Container [i].StandardAttackReady2 = ReadInt (reader);
				Container [i].StandardAttackAffter1 = ReadInt (reader);
				Container [i].StandardAttackAffter2 = ReadInt (reader);
				Container [i].SkillTeam1Skill1 = ReadString (reader);
				Container [i].SkillTeam2Skill1 = ReadString (reader);
				Container [i].SkillTeam2Skill2 = ReadInt (reader);
				Container [i].CombinationTeam = ReadInt (reader);
				Container [i].BuyType = ReadInt (reader);
				Container [i].BuyPrice = ReadInt (reader);
				Container [i].Evaluate = ReadInt (reader);
				Container [i].Story = ReadString (reader);
				Container [i].Active = ReadBool (reader);
				Container [i].SkillPropID = ReadString (reader);
				string ID_subkey;
				// ID 1001 gives key "1001_1". A repeated ID ends the load and leaves later rows
				// null.
				ID_subkey = Container [i].ID.ToString () + "_1";
				if (m_indices ["ID_1"].ContainsKey (ID_subkey)) {
					GlobalDebug.LogError ("repeat idx ID_1:" + ID_subkey);
					return;
				}
				m_indices ["ID_1"].Add (ID_subkey, i);
			}
		}

		/// <summary>
		/// Returns the row for an exact ID, or null when no row carries it.
		/// </summary>
		public AvatarBasicRow FindByID (int ID)
		{
			string subkey = ID.ToString () + "_1";
			if (!m_indices ["ID_1"].ContainsKey (subkey))
				return null;
			int ret = m_indices ["ID_1"] [subkey];
			return Container [ret];
		}

	}

	/// <summary>
	/// One row of AvatarLevelProp.dat. ID and StarLevel together are unique per row; ID alone may
	/// repeat.
	/// </summary>
	public class AvatarLevelPropRow
	{
		//int,1,仙人ID
		public int ID;
		//int,1,星级
		public int StarLevel;
		//int,1,等级
		public int Level;
		//int,1,生命
		public int HP;
		//int,1,攻击
		public int AP;
		//int,1,AP_MAX
		public int AP_MAX;
		//int,1,CP
		public int CP;
		//int,1,CP_MAX
		public int CP_MAX;
		//int,1,战力
		public int Power;
		//int,1,打造装备的装备ID
		public int EquipID;
		//int,1,打造装备的
		public int EquipCount;
		//float,1,爆伤扩展
		public float ExplodeHurt;
		/// <summary>
		/// Read last, after ExplodeHurt.
		/// </summary>
		public int CRT;
	}

	/// <summary>
	/// Loads AvatarLevelProp.dat with two indices: all rows per ID, and one row per ID and
	/// StarLevel pair.
	/// </summary>
	public class _AvatarLevelProp
	{
		AvatarLevelPropRow[] Container;

		Dictionary<string,Dictionary<string,int>> m_indices = new Dictionary<string,Dictionary<string, int>> ();
		Dictionary<string,Dictionary<string,List<int>>> m_indices2 = new Dictionary<string,Dictionary<string,List<int>>> ();

		public SheetManager.AvatarLevelPropRow[] GetAll ()
		{
			return Container;
		}

		public void ReadData ()
		{
			m_indices.Clear ();
			m_indices2.Clear ();
			// Both indices are added before the sheet is read, so they exist, if empty, even when
			// the sheet is missing.
			Dictionary<string,List<int>> ID_index2 = new Dictionary<string, List<int>> ();
			m_indices2.Add ("ID_2", ID_index2);
			Dictionary<string,int> ID_Level_index = new Dictionary<string, int> ();
			m_indices.Add ("ID_Level_1", ID_Level_index);
			string tableContent = ReadSheetData ("AvatarLevelProp.dat");
			if (tableContent == null) {
				GlobalDebug.LogError ("no sheet AvatarLevelProp");
				return;
			}
			StringReader reader=new StringReader(tableContent);
			int size = ReadInt (reader);
			Container = new AvatarLevelPropRow[size];
			for (int i=0; i<Container.Length; i++) {
				Container [i] = new AvatarLevelPropRow ();
				Container [i].ID = ReadInt (reader);
				Container [i].StarLevel = ReadInt (reader);
				Container [i].Level = ReadInt (reader);
				Container [i].HP = ReadInt (reader);
				Container [i].AP = ReadInt (reader);
				Container [i].AP_MAX = ReadInt (reader);
				Container [i].CP = ReadInt (reader);
				Container [i].CP_MAX = ReadInt (reader);
				Container [i].Power = ReadInt (reader);
				Container [i].EquipID = ReadInt (reader);
				Container [i].EquipCount = ReadInt (reader);
				Container [i].ExplodeHurt = ReadFloat (reader);
				Container [i].CRT = ReadInt (reader);
				string ID_subkey;
				// Rows with ID 5 at positions 0, 1 and 2 give key "5_2" mapped to [0, 1, 2]. A new
				// list is created on the first occurrence.
				ID_subkey = Container [i].ID.ToString () + "_2";
				if (!m_indices2 ["ID_2"].ContainsKey (ID_subkey)) {
					m_indices2 ["ID_2"].Add (ID_subkey, new List<int> ());
				}
				m_indices2 ["ID_2"] [ID_subkey].Add (i);
				string ID_Level_subkey;
				// The pair key is built from ID and StarLevel, not the Level column, so ID 5 with
				// StarLevel 3 gives "5_3_1". On a duplicate, this row has already been added to
				// "ID_2" before the load ends.
				ID_Level_subkey = Container [i].ID.ToString () + "_" + Container [i].StarLevel.ToString () + "_1";
				if (m_indices ["ID_Level_1"].ContainsKey (ID_Level_subkey)) {
					GlobalDebug.LogError ("repeat idx ID_Level_1:" + ID_Level_subkey);
					return;
				}
				m_indices ["ID_Level_1"].Add (ID_Level_subkey, i);
			}
		}

		/// <summary>
		/// Returns every row for the ID in file order as a fresh list, or an empty list when the ID
		/// is unknown.
		/// </summary>
		public List<SheetManager.AvatarLevelPropRow> FindByID (int ID)
		{
			string subkey = ID.ToString () + "_2";
			if (!m_indices2 ["ID_2"].ContainsKey (subkey))
				return new List<AvatarLevelPropRow> ();
			List<int> ret = m_indices2 ["ID_2"] [subkey];
			List<AvatarLevelPropRow> table = new List<AvatarLevelPropRow> ();
			for (int i = 0; i < ret.Count; i++)
				table.Add (Container [ret [i]]);
			return table;
		}

		/// <summary>
		/// The Level argument is matched against the StarLevel column, because that is how ReadData
		/// built the key. FindByID_Level(5, 3) returns the row with ID 5 and StarLevel 3, whatever
		/// its Level field holds.
		/// </summary>
		public AvatarLevelPropRow FindByID_Level (int ID, int Level)
		{
			string subkey = ID.ToString () + "_" + Level.ToString () + "_1";
			if (!m_indices ["ID_Level_1"].ContainsKey (subkey))
				return null;
			int ret = m_indices ["ID_Level_1"] [subkey];
			return Container [ret];
		}

	}

	/// <summary>
	/// One row of AvatarLevelExp.dat, unique by Level.
	/// </summary>
	public class AvatarLevelExpRow
	{
		//int,1,等级
		public int Level;
		//int,1,经验
		public int Exp;
		/// <summary>
		/// Read as the third column, after Exp.
		/// </summary>
		public int CumulativeExpirence;
	}

	/// <summary>
	/// Loads AvatarLevelExp.dat and indexes it uniquely by Level.
	/// </summary>
	public class _AvatarLevelExp
	{
		AvatarLevelExpRow[] Container;

		Dictionary<string,Dictionary<string,int>> m_indices = new Dictionary<string,Dictionary<string, int>> ();
		Dictionary<string,Dictionary<string,List<int>>> m_indices2 = new Dictionary<string,Dictionary<string,List<int>>> ();

		public SheetManager.AvatarLevelExpRow[] GetAll ()
		{
			return Container;
		}

		public void ReadData ()
		{
			m_indices.Clear ();
			m_indices2.Clear ();
			Dictionary<string,int> Level_index = new Dictionary<string, int> ();
			m_indices.Add ("Level_1", Level_index);
			string tableContent = ReadSheetData ("AvatarLevelExp.dat");
			if (tableContent == null) {
				GlobalDebug.LogError ("no sheet AvatarLevelExp");
				return;
			}
			StringReader reader=new StringReader(tableContent);
			int size = ReadInt (reader);
			Container = new AvatarLevelExpRow[size];
			for (int i=0; i<Container.Length; i++) {
				Container [i] = new AvatarLevelExpRow ();
				Container [i].Level = ReadInt (reader);
				Container [i].Exp = ReadInt (reader);
				Container [i].CumulativeExpirence = ReadInt (reader);
				string Level_subkey;
				// Level 20 gives key "20_1". A repeated level ends the load at that row.
				Level_subkey = Container [i].Level.ToString () + "_1";
				if (m_indices ["Level_1"].ContainsKey (Level_subkey)) {
					GlobalDebug.LogError ("repeat idx Level_1:" + Level_subkey);
					return;
				}
				m_indices ["Level_1"].Add (Level_subkey, i);
			}
		}

		/// <summary>
		/// Returns the row for an exact level, or null when that level is not in the sheet.
		/// </summary>
		public AvatarLevelExpRow FindByLevel (int Level)
		{
			string subkey = Level.ToString () + "_1";
			if (!m_indices ["Level_1"].ContainsKey (subkey))
				return null;
			int ret = m_indices ["Level_1"] [subkey];
			return Container [ret];
		}

	}

	/// <summary>
	/// One row of AvatarUpgrade.dat.
	/// </summary>
	public class AvatarUpgradeRow
	{
		//int,1,星级
		public int StarLevel;
		//int,1,最大级数
		public int MaxLevel;
		//int,1,解除开关
		public int UnlockSwitch;
		//int,1,仙人ID
		public int AvatarID;
		//int,1,等级
		public int Level;
		/// <summary>
		/// These three are read after Level, in this order.
		/// </summary>
		public int UpgradeCostType;
		public int UpgradeCost;
		public int OneKeyToMaxPrice;
	}

	/// <summary>
	/// Loads AvatarUpgrade.dat with one unique index on AvatarID and StarLevel.
	/// </summary>
	public class _AvatarUpgrade
	{
		AvatarUpgradeRow[] Container;

		Dictionary<string,Dictionary<string,int>> m_indices = new Dictionary<string,Dictionary<string, int>> ();
		Dictionary<string,Dictionary<string,List<int>>> m_indices2 = new Dictionary<string,Dictionary<string,List<int>>> ();

		public SheetManager.AvatarUpgradeRow[] GetAll ()
		{
			return Container;
		}

		public void ReadData ()
		{
			m_indices.Clear ();
			m_indices2.Clear ();
			Dictionary<string,int> AvatarID_Level_index = new Dictionary<string, int> ();
			m_indices.Add ("AvatarID_Level_1", AvatarID_Level_index);
			string tableContent = ReadSheetData ("AvatarUpgrade.dat");
			if (tableContent == null) {
				GlobalDebug.LogError ("no sheet AvatarUpgrade");
				return;
			}
			StringReader reader=new StringReader(tableContent);
			int size = ReadInt (reader);
			Container = new AvatarUpgradeRow[size];
			for (int i=0; i<Container.Length; i++) {
				Container [i] = new AvatarUpgradeRow ();
				Container [i].StarLevel = ReadInt (reader);
				Container [i].MaxLevel = ReadInt (reader);
				Container [i].UnlockSwitch = ReadInt (reader);
				Container [i].AvatarID = ReadInt (reader);
				Container [i].Level = ReadInt (reader);
				Container [i].UpgradeCostType = ReadInt (reader);
				Container [i].UpgradeCost = ReadInt (reader);
				Container [i].OneKeyToMaxPrice = ReadInt (reader);
				string AvatarID_Level_subkey;
				// The key joins AvatarID and StarLevel; neither the Level column nor MaxLevel
				// takes part. AvatarID 12 with StarLevel 2 gives "12_2_1".
				AvatarID_Level_subkey = Container [i].AvatarID.ToString () + "_" + Container [i].StarLevel.ToString () + "_1";
				if (m_indices ["AvatarID_Level_1"].ContainsKey (AvatarID_Level_subkey)) {
					GlobalDebug.LogError ("repeat idx AvatarID_Level_1:" + AvatarID_Level_subkey);
					return;
				}
				m_indices ["AvatarID_Level_1"].Add (AvatarID_Level_subkey, i);
			}
		}

		/// <summary>
		/// The Level argument is compared with the StarLevel column, following the key built in
		/// ReadData. Returns null when no row has that pair.
		/// </summary>
		public AvatarUpgradeRow FindByAvatarID_Level (int AvatarID, int Level)
		{
			string subkey = AvatarID.ToString () + "_" + Level.ToString () + "_1";
			if (!m_indices ["AvatarID_Level_1"].ContainsKey (subkey))
				return null;
			int ret = m_indices ["AvatarID_Level_1"] [subkey];
			return Container [ret];
		}

	}

	/// <summary>
	/// One row of AvatarAdvance.dat. AvatarID and Lv together are unique per row.
	/// </summary>
	public class AvatarAdvanceRow
	{
		//int,1,仙人ID
		public int AvatarID;
		//int,1,等级
		public int Lv;
		//string,1,消耗
		public string Cost;
		//int,1,最大星级
		public int MaxStarLevel;
		//int,1,进阶后仙人ID
		public int AdvanceUnlockAvatarID;
		//float,1,进阶后仙人资源大小
		public float AdvanceUnlockAvatarScale;
		//string,1,已进阶所需要额外添加的异动
		public string AdvanceAddBuff;
		//string,1,进阶后异动
		public string AdvanceUnlockBuff;
		//string,1,皮肤资源 (the model name, also the SDataTable file of its animation events)
		public string strSkinRes;
	}

	/// <summary>
	/// Loads AvatarAdvance.dat with a multi-row index on AvatarID and a unique index on AvatarID
	/// and Lv.
	/// </summary>
	public class _AvatarAdvance
	{
		AvatarAdvanceRow[] Container;

		Dictionary<string,Dictionary<string,int>> m_indices = new Dictionary<string,Dictionary<string, int>> ();
		Dictionary<string,Dictionary<string,List<int>>> m_indices2 = new Dictionary<string,Dictionary<string,List<int>>> ();

		public SheetManager.AvatarAdvanceRow[] GetAll ()
		{
			return Container;
		}

		public void ReadData ()
		{
			m_indices.Clear ();
			m_indices2.Clear ();
			// Both indices exist as soon as ReadData starts, even if the sheet then turns out to
			// be missing.
			Dictionary<string,List<int>> AvatarID_index2 = new Dictionary<string, List<int>> ();
			m_indices2.Add ("AvatarID_2", AvatarID_index2);
			Dictionary<string,int> AvatarID_Lv_index = new Dictionary<string, int> ();
			m_indices.Add ("AvatarID_Lv_1", AvatarID_Lv_index);
			string tableContent = ReadSheetData ("AvatarAdvance.dat");
			if (tableContent == null) {
				GlobalDebug.LogError ("no sheet AvatarAdvance");
				return;
			}
			StringReader reader=new StringReader(tableContent);
			int size = ReadInt (reader);
			Container = new AvatarAdvanceRow[size];
			for (int i=0; i<Container.Length; i++) {
				Container [i] = new AvatarAdvanceRow ();
				Container [i].AvatarID = ReadInt (reader);
				Container [i].Lv = ReadInt (reader);
				Container [i].Cost = ReadString (reader);
				Container [i].MaxStarLevel = ReadInt (reader);
				Container [i].AdvanceUnlockAvatarID = ReadInt (reader);
				Container [i].AdvanceUnlockAvatarScale = ReadFloat (reader);
				Container [i].AdvanceAddBuff = ReadString (reader);
				Container [i].AdvanceUnlockBuff = ReadString (reader);
				Container [i].strSkinRes = ReadString (reader);
				string AvatarID_subkey;
				// Every row of an avatar is appended under "AvatarID_2" in file order, so
				// FindByAvatarID returns them in sheet order.
				AvatarID_subkey = Container [i].AvatarID.ToString () + "_2";
				if (!m_indices2 ["AvatarID_2"].ContainsKey (AvatarID_subkey)) {
					m_indices2 ["AvatarID_2"].Add (AvatarID_subkey, new List<int> ());
				}
				m_indices2 ["AvatarID_2"] [AvatarID_subkey].Add (i);
				string AvatarID_Lv_subkey;
				// Unlike the other pair keys, this one uses the Lv column as named. AvatarID 12
				// with Lv 2 gives "12_2_1". A repeat ends the load after the row was already added
				// to "AvatarID_2".
				AvatarID_Lv_subkey = Container [i].AvatarID.ToString () + "_" + Container [i].Lv.ToString () + "_1";
				if (m_indices ["AvatarID_Lv_1"].ContainsKey (AvatarID_Lv_subkey)) {
					GlobalDebug.LogError ("repeat idx AvatarID_Lv_1:" + AvatarID_Lv_subkey);
					return;
				}
				m_indices ["AvatarID_Lv_1"].Add (AvatarID_Lv_subkey, i);
			}
		}

		/// <summary>
		/// Returns a fresh list of all rows for the avatar, or an empty list when none exist.
		/// </summary>
		public List<SheetManager.AvatarAdvanceRow> FindByAvatarID (int AvatarID)
		{
			string subkey = AvatarID.ToString () + "_2";
			if (!m_indices2 ["AvatarID_2"].ContainsKey (subkey))
				return new List<AvatarAdvanceRow> ();
			List<int> ret = m_indices2 ["AvatarID_2"] [subkey];
			List<AvatarAdvanceRow> table = new List<AvatarAdvanceRow> ();
			for (int i = 0; i < ret.Count; i++)
				table.Add (Container [ret [i]]);
			return table;
		}

		/// <summary>
		/// Returns the one row for the exact AvatarID and Lv pair, or null.
		/// </summary>
		public AvatarAdvanceRow FindByAvatarID_Lv (int AvatarID, int Lv)
		{
			string subkey = AvatarID.ToString () + "_" + Lv.ToString () + "_1";
			if (!m_indices ["AvatarID_Lv_1"].ContainsKey (subkey))
				return null;
			int ret = m_indices ["AvatarID_Lv_1"] [subkey];
			return Container [ret];
		}

	}

	/// <summary>
	/// One row of Aword.dat, unique by ID.
	/// </summary>
	public class AwordRow
	{
		//int,1,称号ID
		public int ID;
		//string,1,名称
		public string Name;
		//string,1,资源图标
		public string IconRes;
		//string,1,解锁描述
		public string UnlockDesc;
		//string,1,称号简介名称
		public string Desc;
		//string,1,解除发佈的条件[..]
		public string Cond;
		//string,1,属性
		public string AttribRequire;
		//string,1,Avatar标志符列表
		public string AttribAvatarLableList;
		//string,1,称号属性
		public string AwordAttrib;
		//int,1,排序列号
		public int SortNum;
		/// <summary>
		/// The reward columns from here on are all kept as raw strings, even the numeric-sounding
		/// ones; nothing here splits or converts them.
		/// </summary>
		public string defaultItem;
		public string defaultItemType;
		public string defaultNumber;
		public string chanceItem;
		public string chanceItemType;
		public string chanceNumber;
		public string chance;
	}

	/// <summary>
	/// Loads Aword.dat and indexes it uniquely by ID.
	/// </summary>
	public class _Aword
	{
		AwordRow[] Container;

		Dictionary<string,Dictionary<string,int>> m_indices = new Dictionary<string,Dictionary<string, int>> ();
		Dictionary<string,Dictionary<string,List<int>>> m_indices2 = new Dictionary<string,Dictionary<string,List<int>>> ();

		public SheetManager.AwordRow[] GetAll ()
		{
			return Container;
		}

		public void ReadData ()
		{
			m_indices.Clear ();
			m_indices2.Clear ();
			Dictionary<string,int> ID_index = new Dictionary<string, int> ();
			m_indices.Add ("ID_1", ID_index);
			string tableContent = ReadSheetData ("Aword.dat");
			if (tableContent == null) {
				GlobalDebug.LogError ("no sheet Aword");
				return;
			}
			StringReader reader=new StringReader(tableContent);
			int size = ReadInt (reader);
			Container = new AwordRow[size];
			for (int i=0; i<Container.Length; i++) {
				Container [i] = new AwordRow ();
				Container [i].ID = ReadInt (reader);
				Container [i].Name = ReadString (reader);
				Container [i].IconRes = ReadString (reader);
				Container [i].UnlockDesc = ReadString (reader);
				Container [i].Desc = ReadString (reader);
				Container [i].Cond = ReadString (reader);
				Container [i].AttribRequire = ReadString (reader);
				Container [i].AttribAvatarLableList = ReadString (reader);
				Container [i].AwordAttrib = ReadString (reader);
				Container [i].SortNum = ReadInt (reader);
				Container [i].defaultItem = ReadString (reader);
				Container [i].defaultItemType = ReadString (reader);
				Container [i].defaultNumber = ReadString (reader);
				Container [i].chanceItem = ReadString (reader);
				Container [i].chanceItemType = ReadString (reader);
				Container [i].chanceNumber = ReadString (reader);
				Container [i].chance = ReadString (reader);
				string ID_subkey;
				// ID 3 gives key "3_1". A repeated ID logs and ends the load, so later rows are
				// null in Container.
				ID_subkey = Container [i].ID.ToString () + "_1";
				if (m_indices ["ID_1"].ContainsKey (ID_subkey)) {
					GlobalDebug.LogError ("repeat idx ID_1:" + ID_subkey);
					return;
				}
				m_indices ["ID_1"].Add (ID_subkey, i);
			}
		}

		/// <summary>
		/// Returns the row for an exact ID, or null when the ID is unknown.
		/// </summary>
		public AwordRow FindByID (int ID)
		{
			string subkey = ID.ToString () + "_1";
			if (!m_indices ["ID_1"].ContainsKey (subkey))
				return null;
			int ret = m_indices ["ID_1"] [subkey];
			return Container [ret];
		}

	}

	/// <summary>
	/// One row of ArenaRankingAwardConfig.dat.
	/// </summary>
	public class ArenaRankingAwardConfigRow
	{
		//int,1,排名
		public int Rank;
		//int,1,仙钻
		public int GoldNum;
	}

	/// <summary>
	/// Loads ArenaRankingAwardConfig.dat with no index, so lookup by Rank means scanning GetAll.
	/// </summary>
	public class _ArenaRankingAwardConfig
	{
		ArenaRankingAwardConfigRow[] Container;

		Dictionary<string,Dictionary<string,int>> m_indices = new Dictionary<string,Dictionary<string, int>> ();
		Dictionary<string,Dictionary<string,List<int>>> m_indices2 = new Dictionary<string,Dictionary<string,List<int>>> ();

		public SheetManager.ArenaRankingAwardConfigRow[] GetAll ()
		{
			return Container;
		}

		public void ReadData ()
		{
			m_indices.Clear ();
			m_indices2.Clear ();
			// A missing sheet logs and returns before Container is assigned.
			string tableContent = ReadSheetData ("ArenaRankingAwardConfig.dat");
			if (tableContent == null) {
				GlobalDebug.LogError ("no sheet ArenaRankingAwardConfig");
				return;
			}
			StringReader reader=new StringReader(tableContent);
			// Row count first, then two ints per row, Rank and then GoldNum.
			int size = ReadInt (reader);
			Container = new ArenaRankingAwardConfigRow[size];
			for (int i=0; i<Container.Length; i++) {
				Container [i] = new ArenaRankingAwardConfigRow ();
				Container [i].Rank = ReadInt (reader);
				Container [i].GoldNum = ReadInt (reader);
			}
		}

	}

	/// <summary>
	/// One row of the rank-name table: an ID and its name.
	/// </summary>
	public class RankNameRow
	{
		//int,1,ID
		public int ID;
		//string,1,段位名
		public string Name;
	}

	public partial class _RankName
	{
		/// <summary>
		/// Holds the RankNameRow rows of this table.
		/// </summary>
		RankNameRow[] Container;
	}

}
