/*
 * Turns '$'-delimited text sheets into in-memory row tables that can be looked up by key. The raw
 * text for each sheet file is first handed in through initDataWWW and held in wwwData. A table's
 * ReadData then takes that text out once through ReadSheetData. It reads a row count, then each
 * row's fields in a fixed order with ReadString, ReadInt, ReadFloat and ReadBool, and records each
 * row's position under a string key built from its key column. Static properties build each table
 * on first access and cache it, so initDataWWW for a file must run before the first get of that
 * table's property.
 */
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public partial class SheetManager
{
	/// <summary>
	/// Raw sheet text keyed by file name, such as "Buff.dat". initDataWWW fills it, and
	/// ReadSheetData removes each entry as it hands the text out, so an entry lives only until its
	/// table is first built.
	/// </summary>
	static Dictionary<string, string> wwwData = new Dictionary<string, string>();

	/// <summary>
	/// One parsed Buff sheet row. ReadData fills the fields in the order they are declared here,
	/// and that order must match the column order in Buff.dat. Reordering or inserting a field here
	/// without the matching ReadData change shifts every later value.
	/// </summary>
	public class BuffRow
	{
		public int ID;
		public string Name;
		public string AttributeLevelString;
		public int AttributeLevel;
		public bool IsFoe;
		public int BuffType;
		public int CalcType;
		public int Att;
		public int DefPercent;
		public int BuffPercent;
		public int SuperPercent;
		public float BuffBaseTime;
		public float UpdateTime;
		public string ColorType;
		public string Stacking;
		public string Particle;
		public int ShowCount;
	}

	/// <summary>
	/// Cached Buff table. It is null until the Buff property first builds it, and nothing here
	/// resets it.
	/// </summary>
	static _Buff m_Buff = null;

	public class _Buff
	{
		/// <summary>
		/// Rows in file order. This stays null if the sheet text was absent when ReadData ran.
		/// After a duplicate key, every slot after the duplicate's slot stays null.
		/// </summary>
		private BuffRow[] data;

		public BuffRow[] GetAll ()
		{
			// Hands out the internal array itself, not a copy, so a caller writing into it changes
			// what FindByID returns.
			return data;
		}

		/// <summary>
		/// The outer key is the fixed name "ID_1". The inner map goes from "&lt;ID&gt;_1" to the
		/// row's index in data; for example, ID 1001 at row 0 gives "1001_1" -&gt; 0.
		/// </summary>
		private Dictionary<string, Dictionary<string, int>> dict1_ID_1 = new Dictionary<string, Dictionary<string, int>> ();
		private Dictionary<string, Dictionary<string, List<int>>> indexs1_ID_1 = new Dictionary<string, Dictionary<string, System.Collections.Generic.List<int>>> ();

		public void ReadData ()
		{
			// Clearing first lets ReadData run again on the same instance without Add failing on
			// the "ID_1" key.
			dict1_ID_1.Clear ();
			indexs1_ID_1.Clear ();
			Dictionary<string, int> dict0_ID_1 = new Dictionary<string, int> ();
			// The inner map is registered before the sheet text is fetched. That way FindByID can
			// index "ID_1" without a KeyNotFoundException even when the text is missing and
			// ReadData returns early.
			dict1_ID_1.Add ("ID_1", dict0_ID_1);
			// This consumes the text. A second ReadData on any instance gets null unless
			// initDataWWW has registered "Buff.dat" again.
			string sheetData = SheetManager.ReadSheetData ("Buff.dat");
			// Null means "Buff.dat" is not in wwwData: it was never registered or its text was
			// already read out. data then stays null, so GetAll returns null and FindByID finds
			// nothing.
			if (sheetData == null) {
				GlobalDebug.LogError ("no sheet Buff");
				return;
			}
			// One reader walks the whole text in sequence, and every Read* call advances it. The
			// call order below is therefore the file's column order.
			StringReader strReader = new StringReader (sheetData);

			// The first '$'-terminated field is the row count. An empty or non-numeric field gives
			// 0, and so an empty, non-null table.
			int rowCnt = SheetManager.ReadInt (strReader);
			data = new BuffRow[rowCnt];
			// Each row consumes exactly 17 fields in the order below. If the text runs out early,
			// ReadString yields empty strings, so the remaining fields become 0, 0.0, false or
			// empty instead of failing.
			for (int i = 0; i < data.Length; i++) {
				BuffRow row = new BuffRow ();
				row.ID = SheetManager.ReadInt (strReader);
				row.Name = SheetManager.ReadString (strReader);
				row.AttributeLevelString = SheetManager.ReadString (strReader);
				row.AttributeLevel = SheetManager.ReadInt (strReader);
				row.IsFoe = SheetManager.ReadBool (strReader);
				row.BuffType = SheetManager.ReadInt (strReader);
				row.CalcType = SheetManager.ReadInt (strReader);
				row.Att = SheetManager.ReadInt (strReader);
				row.DefPercent = SheetManager.ReadInt (strReader);
				row.BuffPercent = SheetManager.ReadInt (strReader);
				row.SuperPercent = SheetManager.ReadInt (strReader);
				row.BuffBaseTime = SheetManager.ReadFloat (strReader);
				row.UpdateTime = SheetManager.ReadFloat (strReader);
				row.ColorType = SheetManager.ReadString (strReader);
				row.Stacking = SheetManager.ReadString (strReader);
				row.Particle = SheetManager.ReadString (strReader);
				row.ShowCount = SheetManager.ReadInt (strReader);
				// The row is stored before the duplicate check. A row whose ID repeats therefore
				// stays in data but is never indexed.
				data [i] = row;

				// FindByID must build the key the same way, e.g. ID 42 -> "42_1".
				string index_1 = data [i].ID + "_1";
				// The ContainsKey check comes first because Dictionary.Add would throw
				// ArgumentException on a repeated key.
				if (dict1_ID_1 ["ID_1"].ContainsKey (index_1)) {
					GlobalDebug.LogError ("repeat idx ID_1:" + index_1);
					// Stopping here leaves the later slots of data null and their IDs unindexed.
					// The first occurrence of the repeated ID keeps its index.
					return;
				}
				dict1_ID_1 ["ID_1"].Add (index_1, i);
			}
		}

		/// <summary>
		/// Returns null for an ID that is not indexed. This includes a missing sheet, or a load
		/// that stopped at a duplicate before reaching the ID.
		/// </summary>
		public BuffRow FindByID (int id)
		{
			string index_1 = id + "_1";
			if (!dict1_ID_1 ["ID_1"].ContainsKey (index_1)) {
				return null;
			}
			// The stored index is always within data, because each key is added only after its row
			// is placed at that index.
			return this.data [dict1_ID_1 ["ID_1"] [index_1]];
		}
	}

	/// <summary>
	/// Builds and loads the table on the first get and returns the same instance afterwards. m_Buff
	/// is set before ReadData runs, so the instance is cached even when ReadData returns early. A
	/// later initDataWWW for "Buff.dat" does not reload it through this property.
	/// </summary>
	public static _Buff Buff {
		get {
			if (m_Buff == null) {
				m_Buff = new _Buff ();
				m_Buff.ReadData ();
			}
			return m_Buff;
		}
	}

	/// <summary>
	/// Row of PowerBuyCost.dat: two integer fields read in declared order, with Time also serving
	/// as the unique lookup key.
	/// </summary>
	public class PowerBuyCostRow
	{
		public int Time;
		public int Cost;
	}

	/// <summary>
	/// Cached PowerBuyCost table, built on the first get of the PowerBuyCost property.
	/// </summary>
	static _PowerBuyCost m_PowerBuyCost = null;

	/// <summary>
	/// Uses the same loading scheme as _Buff with Time as the key column: one count field, then two
	/// fields per row.
	/// </summary>
	public class _PowerBuyCost
	{
		private PowerBuyCostRow[] data;

		public PowerBuyCostRow[] GetAll ()
		{
			return data;
		}

		/// <summary>
		/// Inner map from "&lt;Time&gt;_1" to row index; for example, Time 3 at row 2 gives "3_1"
		/// -&gt; 2.
		/// </summary>
		private Dictionary<string, Dictionary<string, int>> dict1_Time_1 = new Dictionary<string, Dictionary<string, int>> ();
		private Dictionary<string, Dictionary<string, List<int>>> indexs1_Time_1 = new Dictionary<string, Dictionary<string, List<int>>> ();

		public void ReadData ()
		{
			dict1_Time_1.Clear ();
			indexs1_Time_1.Clear ();
			Dictionary<string, int> dict0_Time_1 = new Dictionary<string, int> ();
			// Registered before the text is fetched, so FindByTime always finds the "Time_1"
			// entry.
			dict1_Time_1.Add ("Time_1", dict0_Time_1);
			string sheetData = SheetManager.ReadSheetData ("PowerBuyCost.dat");
			// A missing sheet leaves data null, unlike a count of 0, which gives an empty array.
			if (sheetData == null) {
				GlobalDebug.LogError ("no sheet PowerBuyCost");
				return;
			}
			StringReader strReader = new StringReader (sheetData);

			int rowCnt = SheetManager.ReadInt (strReader);
			// The array is sized from the count field alone, so a count larger than the rows
			// present yields trailing rows whose fields are all 0.
			data = new PowerBuyCostRow[rowCnt];
			for (int i = 0; i < data.Length; i++) {
				PowerBuyCostRow row = new PowerBuyCostRow ();
				row.Time = SheetManager.ReadInt (strReader);
				row.Cost = SheetManager.ReadInt (strReader);
				data [i] = row;

				// Time values are matched exactly. FindByTime does no range or nearest-value
				// search, so a Time that falls between two rows' values returns null.
				string index_1 = data [i].Time + "_1";
				if (dict1_Time_1 ["Time_1"].ContainsKey (index_1)) {
					GlobalDebug.LogError ("repeat idx Time_1:" + index_1);
					// As in _Buff, the rows after a duplicate Time stay null in data.
					return;
				}
				dict1_Time_1 ["Time_1"].Add (index_1, i);
			}
		}

		public PowerBuyCostRow FindByTime (int time)
		{
			// The key must be built exactly as ReadData built it, e.g. 5 -> "5_1".
			string index_1 = time + "_1";
			if (!dict1_Time_1 ["Time_1"].ContainsKey (index_1)) {
				return null;
			}
			return this.data [dict1_Time_1 ["Time_1"] [index_1]];
		}
	}

	/// <summary>
	/// Built lazily like Buff, reading PowerBuyCost.dat's text once.
	/// </summary>
	public static _PowerBuyCost PowerBuyCost {
		get {
			if (m_PowerBuyCost == null) {
				m_PowerBuyCost = new _PowerBuyCost ();
				m_PowerBuyCost.ReadData ();
			}
			return m_PowerBuyCost;
		}
	}

	/// <summary>
	/// Same two integer columns as PowerBuyCostRow, kept as a separate type for the KeyBuyCost
	/// table.
	/// </summary>
	public class KeyBuyCostRow
	{
		public int Time;
		public int Cost;
	}

	/// <summary>
	/// Cached KeyBuyCost table; null until the KeyBuyCost property first builds it.
	/// </summary>
	static _KeyBuyCost m_KeyBuyCost = null;

	public partial class _KeyBuyCost
	{
		private KeyBuyCostRow[] data;

		/// <summary>
		/// Returns the row array itself, not a copy.
		/// </summary>
		public KeyBuyCostRow[] GetAll ()
		{
			return data;
		}

		private Dictionary<string, Dictionary<string, int>> dict1 = new Dictionary<string, Dictionary<string, int>> ();
		private Dictionary<string, Dictionary<string, List<int>>> indexs1 = new Dictionary<string, Dictionary<string, List<int>>> ();
	}

	/// <summary>
	/// As with the other properties, the field is assigned before ReadData runs, so the new
	/// instance is cached whatever ReadData does.
	/// </summary>
	public static _KeyBuyCost KeyBuyCost {
		get {
			if (m_KeyBuyCost == null) {
				m_KeyBuyCost = new _KeyBuyCost ();
				m_KeyBuyCost.ReadData ();
			}
			return m_KeyBuyCost;
		}
	}

	/// <summary>
	/// One cache field per further table. Each stays null until its property below first builds the
	/// table and calls its ReadData; after that, every get returns that same instance.
	/// </summary>
	static _OnlineFloatingReword m_OnlineFloatingReword = null;
	static _RedeemCode m_RedeemCode = null;
	static _PublicResources m_PublicResources = null;
	static _FoePointCompose m_FoePointCompose = null;
	static _FoePoint m_FoePoint = null;
	static _LevelRewordBox m_LevelRewordBox = null;
	static _Levels m_Levels = null;
	static _Chapters m_Chapters = null;
	static _LevelsStar m_LevelsStar = null;
	static _LevelGoods m_LevelGoods = null;
	static _FoeRush m_FoeRush = null;
	static _Drama m_Drama = null;
	static _FunctionOpen m_FunctionOpen = null;
	static _SalutationLevel m_SalutationLevel = null;
	static _SalutationInfo m_SalutationInfo = null;
	static _RandNameXin m_RandNameXin = null;
	static _RandNameMing m_RandNameMing = null;
	static _RandNameForbidden m_RandNameForbidden = null;
	static _StoreGiftFun m_StoreGiftFun = null;
	static _Store m_Store = null;
	static _StoreGift m_StoreGift = null;
	static _OnlineReword m_OnlineReword = null;
	static _ScenePrefabs m_ScenePrefabs = null;
	static _CHNToEng m_CHNToEng = null;
	static _RewardList m_RewardList = null;
	static _LoadingTips m_LoadingTips = null;
	static _Help m_Help = null;
	static _Guide m_Guide = null;
	static _EnemyProp m_EnemyProp = null;
	static _Achievement m_Achievement = null;
	static _CombatFormula m_CombatFormula = null;
	static _Sweep m_Sweep = null;
	static _SkillProp m_SkillProp = null;
	static _SkillMPCost m_SkillMPCost = null;
	static _SkillDZStage m_SkillDZStage = null;
	static _SkillUpgrade m_SkillUpgrade = null;
	static _SkillHitProp m_SkillHitProp = null;
	static _DrawCardCfg m_DrawCardCfg = null;
	static _EndlessLevel m_EndlessLevel = null;
	static _EndlessLevelEfficiencyPoint m_EndlessLevelEfficiencyPoint = null;
	static _ArenaChallengAward m_ArenaChallengAward = null;
	static _ArenaChallengerRangeConfig m_ArenaChallengerRangeConfig = null;
	static _ArenaBuyChallengeConfig m_ArenaBuyChallengeConfig = null;
	static _AvatarBasic m_AvatarBasic = null;
	static _AvatarLevelProp m_AvatarLevelProp = null;
	static _AvatarLevelExp m_AvatarLevelExp = null;
	static _AvatarUpgrade m_AvatarUpgrade = null;
	static _AvatarAdvance m_AvatarAdvance = null;
	static _Aword m_Aword = null;
	static _ArenaRankingAwardConfig m_ArenaRankingAwardConfig = null;
	static _RankName m_RankName = null;
	static _Tutorial m_Tutorial = null;
	static _GemCompound m_GemCompound = null;
	static _Others m_Others = null;
	static _ConditionalTip m_ConditionalTip = null;
	static _WeaponConfig m_WeaponConfig = null;
	static _EverydayMission m_EverydayMission = null;
	static _Activity m_Activity = null;
	static _ActiveCoding m_ActiveCoding = null;
	static _DianZanGold m_DianZanGold = null;
	static _EffectProp m_EffectProp = null;
	static _PopupGift m_PopupGift = null;
	static _ButtonStyle m_ButtonStyle = null;
	static _Gifts m_Gifts = null;
	static _SecretStore m_SecretStore = null;
	static _SecretStoreRefreshTimePoint m_SecretStoreRefreshTimePoint = null;
	static _SecretStoreRefreshTime m_SecretStoreRefreshTime = null;
	static _ArenaShopProductConfig m_ArenaShopProductConfig = null;
	static _QianDao m_QianDao = null;
	static _RedPacketConfig m_RedPacketConfig = null;
	static _Wings m_Wings = null;
	static _HonorAword m_HonorAword = null;
	static _Equipment m_Equipment = null;
	static _EquipmentCultivate m_EquipmentCultivate = null;
	static _EquipmentUpgrade m_EquipmentUpgrade = null;
	static _EquipmentSuit m_EquipmentSuit = null;
	static _EquipmentStrengthenAtt m_EquipmentStrengthenAtt = null;
	static _EquipmentStrengthenCost m_EquipmentStrengthenCost = null;
	static _ChargingPoint m_ChargingPoint = null;
	static _GemAttributeType m_GemAttributeType = null;
	static _GemItem m_GemItem = null;
	static _TurnTableCfg m_TurnTableCfg = null;
	static _SkillGroup m_SkillGroup = null;
	static _Item m_Item = null;
	static _Audios m_Audios = null;
	static _FirstDropItems m_FirstDropItems = null;
	static _SoloLevel m_SoloLevel = null;
	static _BirdEgg m_BirdEgg = null;

	/// <summary>
	/// Each property from here on repeats the create, ReadData, cache pattern of Buff for its own
	/// table type.
	/// </summary>
	public static _OnlineFloatingReword OnlineFloatingReword {
		get {
			if (m_OnlineFloatingReword == null) {
				m_OnlineFloatingReword = new _OnlineFloatingReword ();
				m_OnlineFloatingReword.ReadData ();
			}
			return m_OnlineFloatingReword;
		}
	}

	public static _RedeemCode RedeemCode {
		get {
			if (m_RedeemCode == null) {
				m_RedeemCode = new _RedeemCode ();
				m_RedeemCode.ReadData ();
			}
			return m_RedeemCode;
		}
	}

	public static _PublicResources PublicResources {
		get {
			if (m_PublicResources == null) {
				m_PublicResources = new _PublicResources ();
				m_PublicResources.ReadData ();
			}
			return m_PublicResources;
		}
	}

	public static _FoePointCompose FoePointCompose {
		get {
			if (m_FoePointCompose == null) {
				m_FoePointCompose = new _FoePointCompose ();
				m_FoePointCompose.ReadData ();
			}
			return m_FoePointCompose;
		}
	}

	public static _FoePoint FoePoint {
		get {
			if (m_FoePoint == null) {
				m_FoePoint = new _FoePoint ();
				m_FoePoint.ReadData ();
			}
			return m_FoePoint;
		}
	}

	public static _LevelRewordBox LevelRewordBox {
		get {
			if (m_LevelRewordBox == null) {
				m_LevelRewordBox = new _LevelRewordBox ();
				m_LevelRewordBox.ReadData ();
			}
			return m_LevelRewordBox;
		}
	}

	public static _Levels Levels {
		get {
			if (m_Levels == null) {
				m_Levels = new _Levels ();
				m_Levels.ReadData ();
			}
			return m_Levels;
		}
	}

	public static _Chapters Chapters {
		get {
			if (m_Chapters == null) {
				m_Chapters = new _Chapters ();
				m_Chapters.ReadData ();
			}
			return m_Chapters;
		}
	}

	public static _LevelsStar LevelsStar {
		get {
			if (m_LevelsStar == null) {
				m_LevelsStar = new _LevelsStar ();
				m_LevelsStar.ReadData ();
			}
			return m_LevelsStar;
		}
	}

	public static _LevelGoods LevelGoods {
		get {
			if (m_LevelGoods == null) {
				m_LevelGoods = new _LevelGoods ();
				m_LevelGoods.ReadData ();
			}
			return m_LevelGoods;
		}
	}

	public static _FoeRush FoeRush {
		get {
			if (m_FoeRush == null) {
				m_FoeRush = new _FoeRush ();
				m_FoeRush.ReadData ();
			}
			return m_FoeRush;
		}
	}

	public static _Drama Drama {
		get {
			if (m_Drama == null) {
				m_Drama = new _Drama ();
				m_Drama.ReadData ();
			}
			return m_Drama;
		}
	}

	public static _FunctionOpen FunctionOpen {
		get {
			if (m_FunctionOpen == null) {
				m_FunctionOpen = new _FunctionOpen ();
				m_FunctionOpen.ReadData ();
			}
			return m_FunctionOpen;
		}
	}

	public static _SalutationLevel SalutationLevel {
		get {
			if (m_SalutationLevel == null) {
				m_SalutationLevel = new _SalutationLevel ();
				m_SalutationLevel.ReadData ();
			}
			return m_SalutationLevel;
		}
	}

	public static _SalutationInfo SalutationInfo {
		get {
			if (m_SalutationInfo == null) {
				m_SalutationInfo = new _SalutationInfo ();
				m_SalutationInfo.ReadData ();
			}
			return m_SalutationInfo;
		}
	}

	public static _RandNameXin RandNameXin {
		get {
			if (m_RandNameXin == null) {
				m_RandNameXin = new _RandNameXin ();
				m_RandNameXin.ReadData ();
			}
			return m_RandNameXin;
		}
	}

	public static _RandNameMing RandNameMing {
		get {
			if (m_RandNameMing == null) {
				m_RandNameMing = new _RandNameMing ();
				m_RandNameMing.ReadData ();
			}
			return m_RandNameMing;
		}
	}

	public static _RandNameForbidden RandNameForbidden {
		get {
			if (m_RandNameForbidden == null) {
				m_RandNameForbidden = new _RandNameForbidden ();
				m_RandNameForbidden.ReadData ();
			}
			return m_RandNameForbidden;
		}
	}

	public static _StoreGiftFun StoreGiftFun {
		get {
			if (m_StoreGiftFun == null) {
				m_StoreGiftFun = new _StoreGiftFun ();
				m_StoreGiftFun.ReadData ();
			}
			return m_StoreGiftFun;
		}
	}

	public static _Store Store {
		get {
			if (m_Store == null) {
				m_Store = new _Store ();
				m_Store.ReadData ();
			}
			return m_Store;
		}
	}

	public static _StoreGift StoreGift {
		get {
			if (m_StoreGift == null) {
				m_StoreGift = new _StoreGift ();
				m_StoreGift.ReadData ();
			}
			return m_StoreGift;
		}
	}

	public static _OnlineReword OnlineReword {
		get {
			if (m_OnlineReword == null) {
				m_OnlineReword = new _OnlineReword ();
				m_OnlineReword.ReadData ();
			}
			return m_OnlineReword;
		}
	}

	public static _ScenePrefabs ScenePrefabs {
		get {
			if (m_ScenePrefabs == null) {
				m_ScenePrefabs = new _ScenePrefabs ();
				m_ScenePrefabs.ReadData ();
			}
			return m_ScenePrefabs;
		}
	}

	public static _CHNToEng CHNToEng {
		get {
			if (m_CHNToEng == null) {
				m_CHNToEng = new _CHNToEng ();
				m_CHNToEng.ReadData ();
			}
			return m_CHNToEng;
		}
	}

	public static _RewardList RewardList {
		get {
			if (m_RewardList == null) {
				m_RewardList = new _RewardList ();
				m_RewardList.ReadData ();
			}
			return m_RewardList;
		}
	}

	public static _LoadingTips LoadingTips {
		get {
			if (m_LoadingTips == null) {
				m_LoadingTips = new _LoadingTips ();
				m_LoadingTips.ReadData ();
			}
			return m_LoadingTips;
		}
	}

	public static _Help Help {
		get {
			if (m_Help == null) {
				m_Help = new _Help ();
				m_Help.ReadData ();
			}
			return m_Help;
		}
	}

	public static _Guide Guide {
		get {
			if (m_Guide == null) {
				m_Guide = new _Guide ();
				m_Guide.ReadData ();
			}
			return m_Guide;
		}
	}

	public static _EnemyProp EnemyProp {
		get {
			if (m_EnemyProp == null) {
				m_EnemyProp = new _EnemyProp ();
				m_EnemyProp.ReadData ();
			}
			return m_EnemyProp;
		}
	}

	public static _Achievement Achievement {
		get {
			if (m_Achievement == null) {
				m_Achievement = new _Achievement ();
				m_Achievement.ReadData ();
			}
			return m_Achievement;
		}
	}

	public static _CombatFormula CombatFormula {
		get {
			if (m_CombatFormula == null) {
				m_CombatFormula = new _CombatFormula ();
				m_CombatFormula.ReadData ();
			}
			return m_CombatFormula;
		}
	}

	public static _Sweep Sweep {
		get {
			if (m_Sweep == null) {
				m_Sweep = new _Sweep ();
				m_Sweep.ReadData ();
			}
			return m_Sweep;
		}
	}

	public static _SkillProp SkillProp {
		get {
			if (m_SkillProp == null) {
				m_SkillProp = new _SkillProp ();
				m_SkillProp.ReadData ();
			}
			return m_SkillProp;
		}
	}

	public static _SkillMPCost SkillMPCost {
		get {
			if (m_SkillMPCost == null) {
				m_SkillMPCost = new _SkillMPCost ();
				m_SkillMPCost.ReadData ();
			}
			return m_SkillMPCost;
		}
	}

	public static _SkillDZStage SkillDZStage {
		get {
			if (m_SkillDZStage == null) {
				m_SkillDZStage = new _SkillDZStage ();
				m_SkillDZStage.ReadData ();
			}
			return m_SkillDZStage;
		}
	}

	public static _SkillUpgrade SkillUpgrade {
		get {
			if (m_SkillUpgrade == null) {
				m_SkillUpgrade = new _SkillUpgrade ();
				m_SkillUpgrade.ReadData ();
			}
			return m_SkillUpgrade;
		}
	}

	public static _SkillHitProp SkillHitProp {
		get {
			if (m_SkillHitProp == null) {
				m_SkillHitProp = new _SkillHitProp ();
				m_SkillHitProp.ReadData ();
			}
			return m_SkillHitProp;
		}
	}

	public static _DrawCardCfg DrawCardCfg {
		get {
			if (m_DrawCardCfg == null) {
				m_DrawCardCfg = new _DrawCardCfg ();
				m_DrawCardCfg.ReadData ();
			}
			return m_DrawCardCfg;
		}
	}

	public static _EndlessLevel EndlessLevel {
		get {
			if (m_EndlessLevel == null) {
				m_EndlessLevel = new _EndlessLevel ();
				m_EndlessLevel.ReadData ();
			}
			return m_EndlessLevel;
		}
	}

	public static _EndlessLevelEfficiencyPoint EndlessLevelEfficiencyPoint {
		get {
			if (m_EndlessLevelEfficiencyPoint == null) {
				m_EndlessLevelEfficiencyPoint = new _EndlessLevelEfficiencyPoint ();
				m_EndlessLevelEfficiencyPoint.ReadData ();
			}
			return m_EndlessLevelEfficiencyPoint;
		}
	}

	public static _ArenaChallengAward ArenaChallengAward {
		get {
			if (m_ArenaChallengAward == null) {
				m_ArenaChallengAward = new _ArenaChallengAward ();
				m_ArenaChallengAward.ReadData ();
			}
			return m_ArenaChallengAward;
		}
	}

	public static _ArenaChallengerRangeConfig ArenaChallengerRangeConfig {
		get {
			if (m_ArenaChallengerRangeConfig == null) {
				m_ArenaChallengerRangeConfig = new _ArenaChallengerRangeConfig ();
				m_ArenaChallengerRangeConfig.ReadData ();
			}
			return m_ArenaChallengerRangeConfig;
		}
	}

	public static _ArenaBuyChallengeConfig ArenaBuyChallengeConfig {
		get {
			if (m_ArenaBuyChallengeConfig == null) {
				m_ArenaBuyChallengeConfig = new _ArenaBuyChallengeConfig ();
				m_ArenaBuyChallengeConfig.ReadData ();
			}
			return m_ArenaBuyChallengeConfig;
		}
	}

	public static _AvatarBasic AvatarBasic {
		get {
			if (m_AvatarBasic == null) {
				m_AvatarBasic = new _AvatarBasic ();
				m_AvatarBasic.ReadData ();
			}
			return m_AvatarBasic;
		}
	}

	public static _AvatarLevelProp AvatarLevelProp {
		get {
			if (m_AvatarLevelProp == null) {
				m_AvatarLevelProp = new _AvatarLevelProp ();
				m_AvatarLevelProp.ReadData ();
			}
			return m_AvatarLevelProp;
		}
	}

	public static _AvatarLevelExp AvatarLevelExp {
		get {
			if (m_AvatarLevelExp == null) {
				m_AvatarLevelExp = new _AvatarLevelExp ();
				m_AvatarLevelExp.ReadData ();
			}
			return m_AvatarLevelExp;
		}
	}

	public static _AvatarUpgrade AvatarUpgrade {
		get {
			if (m_AvatarUpgrade == null) {
				m_AvatarUpgrade = new _AvatarUpgrade ();
				m_AvatarUpgrade.ReadData ();
			}
			return m_AvatarUpgrade;
		}
	}

	public static _AvatarAdvance AvatarAdvance {
		get {
			if (m_AvatarAdvance == null) {
				m_AvatarAdvance = new _AvatarAdvance ();
				m_AvatarAdvance.ReadData ();
			}
			return m_AvatarAdvance;
		}
	}

	public static _Aword Aword {
		get {
			if (m_Aword == null) {
				m_Aword = new _Aword ();
				m_Aword.ReadData ();
			}
			return m_Aword;
		}
	}

	public static _ArenaRankingAwardConfig ArenaRankingAwardConfig {
		get {
			if (m_ArenaRankingAwardConfig == null) {
				m_ArenaRankingAwardConfig = new _ArenaRankingAwardConfig ();
				m_ArenaRankingAwardConfig.ReadData ();
			}
			return m_ArenaRankingAwardConfig;
		}
	}

	public static _RankName RankName {
		get {
			if (m_RankName == null) {
				m_RankName = new _RankName ();
				m_RankName.ReadData ();
			}
			return m_RankName;
		}
	}

	public static _Tutorial Tutorial {
		get {
			if (m_Tutorial == null) {
				m_Tutorial = new _Tutorial ();
				m_Tutorial.ReadData ();
			}
			return m_Tutorial;
		}
	}

	public static _GemCompound GemCompound {
		get {
			if (m_GemCompound == null) {
				m_GemCompound = new _GemCompound ();
				m_GemCompound.ReadData ();
			}
			return m_GemCompound;
		}
	}

	public static _Others Others {
		get {
			if (m_Others == null) {
				m_Others = new _Others ();
				m_Others.ReadData ();
			}
			return m_Others;
		}
	}

	public static _ConditionalTip ConditionalTip {
		get {
			if (m_ConditionalTip == null) {
				m_ConditionalTip = new _ConditionalTip ();
				m_ConditionalTip.ReadData ();
			}
			return m_ConditionalTip;
		}
	}

	public static _WeaponConfig WeaponConfig {
		get {
			if (m_WeaponConfig == null) {
				m_WeaponConfig = new _WeaponConfig ();
				m_WeaponConfig.ReadData ();
			}
			return m_WeaponConfig;
		}
	}

	public static _EverydayMission EverydayMission {
		get {
			if (m_EverydayMission == null) {
				m_EverydayMission = new _EverydayMission ();
				m_EverydayMission.ReadData ();
			}
			return m_EverydayMission;
		}
	}

	public static _Activity Activity {
		get {
			if (m_Activity == null) {
				m_Activity = new _Activity ();
				m_Activity.ReadData ();
			}
			return m_Activity;
		}
	}

	public static _ActiveCoding ActiveCoding {
		get {
			if (m_ActiveCoding == null) {
				m_ActiveCoding = new _ActiveCoding ();
				m_ActiveCoding.ReadData ();
			}
			return m_ActiveCoding;
		}
	}

	public static _DianZanGold DianZanGold {
		get {
			if (m_DianZanGold == null) {
				m_DianZanGold = new _DianZanGold ();
				m_DianZanGold.ReadData ();
			}
			return m_DianZanGold;
		}
	}

	public static _EffectProp EffectProp {
		get {
			if (m_EffectProp == null) {
				m_EffectProp = new _EffectProp ();
				m_EffectProp.ReadData ();
			}
			return m_EffectProp;
		}
	}

	public static _PopupGift PopupGift {
		get {
			if (m_PopupGift == null) {
				m_PopupGift = new _PopupGift ();
				m_PopupGift.ReadData ();
			}
			return m_PopupGift;
		}
	}

	public static _ButtonStyle ButtonStyle {
		get {
			if (m_ButtonStyle == null) {
				m_ButtonStyle = new _ButtonStyle ();
				m_ButtonStyle.ReadData ();
			}
			return m_ButtonStyle;
		}
	}

	public static _Gifts Gifts {
		get {
			if (m_Gifts == null) {
				m_Gifts = new _Gifts ();
				m_Gifts.ReadData ();
			}
			return m_Gifts;
		}
	}

	public static _SecretStore SecretStore {
		get {
			if (m_SecretStore == null) {
				m_SecretStore = new _SecretStore ();
				m_SecretStore.ReadData ();
			}
			return m_SecretStore;
		}
	}

	public static _SecretStoreRefreshTimePoint SecretStoreRefreshTimePoint {
		get {
			if (m_SecretStoreRefreshTimePoint == null) {
				m_SecretStoreRefreshTimePoint = new _SecretStoreRefreshTimePoint ();
				m_SecretStoreRefreshTimePoint.ReadData ();
			}
			return m_SecretStoreRefreshTimePoint;
		}
	}

	public static _SecretStoreRefreshTime SecretStoreRefreshTime {
		get {
			if (m_SecretStoreRefreshTime == null) {
				m_SecretStoreRefreshTime = new _SecretStoreRefreshTime ();
				m_SecretStoreRefreshTime.ReadData ();
			}
			return m_SecretStoreRefreshTime;
		}
	}

	public static _ArenaShopProductConfig ArenaShopProductConfig {
		get {
			if (m_ArenaShopProductConfig == null) {
				m_ArenaShopProductConfig = new _ArenaShopProductConfig ();
				m_ArenaShopProductConfig.ReadData ();
			}
			return m_ArenaShopProductConfig;
		}
	}

	public static _QianDao QianDao {
		get {
			if (m_QianDao == null) {
				m_QianDao = new _QianDao ();
				m_QianDao.ReadData ();
			}
			return m_QianDao;
		}
	}

	public static _RedPacketConfig RedPacketConfig {
		get {
			if (m_RedPacketConfig == null) {
				m_RedPacketConfig = new _RedPacketConfig ();
				m_RedPacketConfig.ReadData ();
			}
			return m_RedPacketConfig;
		}
	}

	public static _Wings Wings {
		get {
			if (m_Wings == null) {
				m_Wings = new _Wings ();
				m_Wings.ReadData ();
			}
			return m_Wings;
		}
	}

	public static _HonorAword HonorAword {
		get {
			if (m_HonorAword == null) {
				m_HonorAword = new _HonorAword ();
				m_HonorAword.ReadData ();
			}
			return m_HonorAword;
		}
	}

	public static _Equipment Equipment {
		get {
			if (m_Equipment == null) {
				m_Equipment = new _Equipment ();
				m_Equipment.ReadData ();
			}
			return m_Equipment;
		}
	}

	public static _EquipmentCultivate EquipmentCultivate {
		get {
			if (m_EquipmentCultivate == null) {
				m_EquipmentCultivate = new _EquipmentCultivate ();
				m_EquipmentCultivate.ReadData ();
			}
			return m_EquipmentCultivate;
		}
	}

	public static _EquipmentUpgrade EquipmentUpgrade {
		get {
			if (m_EquipmentUpgrade == null) {
				m_EquipmentUpgrade = new _EquipmentUpgrade ();
				m_EquipmentUpgrade.ReadData ();
			}
			return m_EquipmentUpgrade;
		}
	}

	public static _EquipmentSuit EquipmentSuit {
		get {
			if (m_EquipmentSuit == null) {
				m_EquipmentSuit = new _EquipmentSuit ();
				m_EquipmentSuit.ReadData ();
			}
			return m_EquipmentSuit;
		}
	}

	public static _EquipmentStrengthenAtt EquipmentStrengthenAtt {
		get {
			if (m_EquipmentStrengthenAtt == null) {
				m_EquipmentStrengthenAtt = new _EquipmentStrengthenAtt ();
				m_EquipmentStrengthenAtt.ReadData ();
			}
			return m_EquipmentStrengthenAtt;
		}
	}

	public static _EquipmentStrengthenCost EquipmentStrengthenCost {
		get {
			if (m_EquipmentStrengthenCost == null) {
				m_EquipmentStrengthenCost = new _EquipmentStrengthenCost ();
				m_EquipmentStrengthenCost.ReadData ();
			}
			return m_EquipmentStrengthenCost;
		}
	}

	public static _ChargingPoint ChargingPoint {
		get {
			if (m_ChargingPoint == null) {
				m_ChargingPoint = new _ChargingPoint ();
				m_ChargingPoint.ReadData ();
			}
			return m_ChargingPoint;
		}
	}

	public static _GemAttributeType GemAttributeType {
		get {
			if (m_GemAttributeType == null) {
				m_GemAttributeType = new _GemAttributeType ();
				m_GemAttributeType.ReadData ();
			}
			return m_GemAttributeType;
		}
	}

	public static _GemItem GemItem {
		get {
			if (m_GemItem == null) {
				m_GemItem = new _GemItem ();
				m_GemItem.ReadData ();
			}
			return m_GemItem;
		}
	}

	public static _TurnTableCfg TurnTableCfg {
		get {
			if (m_TurnTableCfg == null) {
				m_TurnTableCfg = new _TurnTableCfg ();
				m_TurnTableCfg.ReadData ();
			}
			return m_TurnTableCfg;
		}
	}

	public static _SkillGroup SkillGroup {
		get {
			if (m_SkillGroup == null) {
				m_SkillGroup = new _SkillGroup ();
				m_SkillGroup.ReadData ();
			}
			return m_SkillGroup;
		}
	}

	public static _Item Item {
		get {
			if (m_Item == null) {
				m_Item = new _Item ();
				m_Item.ReadData ();
			}
			return m_Item;
		}
	}

	public static _Audios Audios {
		get {
			if (m_Audios == null) {
				m_Audios = new _Audios ();
				m_Audios.ReadData ();
			}
			return m_Audios;
		}
	}

	public static _FirstDropItems FirstDropItems {
		get {
			if (m_FirstDropItems == null) {
				m_FirstDropItems = new _FirstDropItems ();
				m_FirstDropItems.ReadData ();
			}
			return m_FirstDropItems;
		}
	}

	public static _SoloLevel SoloLevel {
		get {
			if (m_SoloLevel == null) {
				m_SoloLevel = new _SoloLevel ();
				m_SoloLevel.ReadData ();
			}
			return m_SoloLevel;
		}
	}

	public static _BirdEgg BirdEgg {
		get {
			if (m_BirdEgg == null) {
				m_BirdEgg = new _BirdEgg ();
				m_BirdEgg.ReadData ();
			}
			return m_BirdEgg;
		}
	}

	/// <summary>
	/// Reads characters up to the next '$' and returns them without it. The '$' is consumed, so the
	/// next call starts at the following field; for example, "12$Fire$" yields "12" and then
	/// "Fire". At the end of the text it returns whatever was collected, so reads past the end keep
	/// giving empty strings. A field value cannot hold '$' because there is no escape.
	/// </summary>
	static string ReadString (StringReader strReader)
	{
		string str = string.Empty;
		while (true) {
			// StringReader.Read returns -1 once the text is exhausted.
			int code = strReader.Read ();
			if (code < 0) {
				break;
			}
			char c = (char)code;
			if (c != '$') {
				str += c;
			} else {
				break;
			}
		}
		return str;
	}

	/// <summary>
	/// Parses the next field with int.TryParse under the current culture. An empty or unparsable
	/// field such as "abc" or "2147483648" gives 0, so bad data reads the same as a real 0.
	/// </summary>
	static int ReadInt (StringReader strReader)
	{
		string valString = ReadString (strReader);
		int ret = 0;
		if (valString.Length > 0) {
			int.TryParse (valString, out ret);
		}
		return ret;
	}

	/// <summary>
	/// float.TryParse uses the invariant culture here, so "1.5" parses the same whatever the
	/// device's decimal separator is.
	/// </summary>
	static float ReadFloat (StringReader strReader)
	{
		// NumberStyles.Float also admits a sign, surrounding spaces and an exponent, and
		// AllowThousands lets "1,250.5" parse as 1250.5. A failed parse leaves 0.
		string valString = ReadString (strReader);
		float ret = 0.0f;
		if (valString.Length > 0) {
			float.TryParse (valString, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out ret);
		}
		return ret;
	}

	/// <summary>
	/// bool.TryParse accepts "True" or "false" in any letter case, with surrounding whitespace.
	/// "1", "yes" or an empty field gives false.
	/// </summary>
	static bool ReadBool (StringReader strReader)
	{
		string valString = ReadString (strReader);
		bool ret = false;
		if (valString.Length > 0) {
			bool.TryParse (valString, out ret);
		}
		return ret;
	}

	/// <summary>
	/// Read from the ResourceManager singleton on every get. The sheet loaders here take their text
	/// from wwwData, not from this path.
	/// </summary>
	public static string ResPath {
		get {
			return SingletonBehaviour<ResourceManager>.Instance.BilingDataPath;
		}
	}

	/// <summary>
	/// Hands out the registered text for fileName and removes it, so each registration can be read
	/// once. An unregistered name gives null, which each ReadData shown here reports as a missing
	/// sheet.
	/// </summary>
	static public string ReadSheetData (string fileName)
	{
		if (wwwData.ContainsKey (fileName)) {
			string fileString = wwwData [fileName];
			// Removing the entry drops the dictionary's reference to the text once its table has
			// been built.
			wwwData.Remove (fileName);
			return fileString;
		}

		return null;
	}

	/// <summary>
	/// Registers the raw text of a sheet for a later ReadSheetData. Dictionary.Add throws
	/// ArgumentException if the same name is registered again before its text has been read out;
	/// once it has been read, the name can be registered anew.
	/// </summary>
	public static void initDataWWW (string fileName, string data)
	{
		wwwData.Add (fileName, data);
	}
}
