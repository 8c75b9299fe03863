/*
 * Loads game configuration sheets from text data into row arrays and builds string-keyed lookup
 * tables over them, with one holder class per sheet. Each ReadData resets its tables, fetches the
 * sheet text through SheetManager.ReadSheetData, reads a row count and then each row's fields in a
 * fixed order, and registers every row index under its keys as it goes. Unique keys map to one row
 * index and end in "_1"; non-unique keys map to a list of row indices and end in "_2". The Find
 * methods rebuild the same key strings from their arguments, so ReadData must run before any
 * lookup and both key formats must stay identical.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public partial class SheetManager
{
    #region GemItem
    public partial class _GemItem
    {
		/// <summary>
		/// Rebuilds the three GemItem key tables from GemItem.dat; rows are read in file order, so
		/// _table[i] is the i-th record and every stored index points into the _table allocated by
		/// this call.
		/// </summary>
		public void ReadData()
		{
			// The single-row map _idx and the multi-row map _idxs must be emptied before new key tables
			// are added, or Add on the same name would throw.
			_idx.Clear();
			_idxs.Clear();
			var BakDic_ID_1 = new System.Collections.Generic.Dictionary<string, int>();
			_idx.Add("ID_1", BakDic_ID_1);
			var Dic_Star_Color_2 = new Dictionary<string, List<int>>();
			_idxs.Add("Star_Color_2", Dic_Star_Color_2);
			var Dic_FitEquipType_Star_Color_1 = new System.Collections.Generic.Dictionary<string, int>();
			_idx.Add("FitEquipType_Star_Color_1", Dic_FitEquipType_Star_Color_1);


			// A missing sheet logs and returns with the index tables empty, so every lookup then
			// misses instead of throwing, while _table keeps whatever it held before.
			var data = SheetManager.ReadSheetData("GemItem.dat");
			if (data == null)
			{
				GlobalDebug.LogError("no sheet GemItem");
				return;
			}
			var br = new StringReader(data);
			// The count read first sizes the array: zero gives an empty table with empty indices,
			// and a negative count makes the allocation throw. Row objects are created only inside
			// the loop, so any slot the loop never reaches stays null.
			var c = SheetManager.ReadInt(br);
			_table = new SheetManager.GemItemRow[c];
			for (int i = 0; i < _table.Length; ++i)
			{
				_table[i] = new SheetManager.GemItemRow();
				// Each Read call takes the next value from br, so these lines must follow the
				// column order and types of the .dat file exactly; adding, removing or reordering
				// one shifts every later field and row.
				_table[i].ID = SheetManager.ReadInt(br);
				_table[i].name = SheetManager.ReadString(br);
				_table[i].Cost = SheetManager.ReadFloat(br);
				_table[i].type = SheetManager.ReadInt(br);
				_table[i].star_level = SheetManager.ReadInt(br);
				_table[i].FitEquipType = SheetManager.ReadInt(br);
				_table[i].CollectionType = SheetManager.ReadInt(br);
				_table[i].Attribution = SheetManager.ReadInt(br);
				_table[i].SelfDescription = SheetManager.ReadString(br);
				_table[i].SkillDescription = SheetManager.ReadInt(br);
				_table[i].IconNum = SheetManager.ReadInt(br);
				_table[i].IconSkin = SheetManager.ReadInt(br);
				_table[i].lv = SheetManager.ReadInt(br);
				_table[i].AssistantStr = SheetManager.ReadInt(br);
				_table[i].ready = SheetManager.ReadInt(br);
				_table[i].Combination_ID = SheetManager.ReadInt(br);
				_table[i].SortIndex = SheetManager.ReadInt(br);
				_table[i].MaxStack = SheetManager.ReadInt(br);
				_table[i].source = SheetManager.ReadString(br);

				// Example: ID 1001 gives key "1001_1". A duplicate found here stops the load
				// before this row enters any table.
				var key_ID_1 = _table[i].ID.ToString() + "_1"; 
				if (_idx["ID_1"].ContainsKey(key_ID_1))
				{
					GlobalDebug.LogError("repeat idx ID_1:" + key_ID_1); 
					// A duplicate ID stops loading at this row: rows after it keep their slots in
					// _table but are never indexed, so lookups for them return null.
					return;
				}
				_idx["ID_1"].Add(key_ID_1, i); 
				// star_level 3 and type 2 give "3_2_2". type fills the second slot, so the Color
				// argument of FindByStar_Color is compared with type. Rows sharing a key are
				// appended in file order.
				var key_Star_Color_2 = _table[i].star_level.ToString() + "_" + _table[i].type.ToString() + "_2"; 
				if (!_idxs["Star_Color_2"].ContainsKey(key_Star_Color_2))
				{
					_idxs["Star_Color_2"].Add(key_Star_Color_2,new List<int>());
				}
					 
				_idxs["Star_Color_2"][key_Star_Color_2].Add(i); 
				var key_FitEquipType_Star_Color_1 = _table[i].FitEquipType.ToString() + "_" + _table[i].star_level.ToString() + "_" + _table[i].type.ToString() + "_1"; 
				// This clash is found after the row was already added to ID_1 and Star_Color_2, so
				// that row stays reachable through FindByID and FindByStar_Color, while
				// FindByFitEquipType_Star_Color keeps returning the earlier row with the same
				// triple.
				if (_idx["FitEquipType_Star_Color_1"].ContainsKey(key_FitEquipType_Star_Color_1))
				{
					GlobalDebug.LogError("repeat idx FitEquipType_Star_Color_1:" + key_FitEquipType_Star_Color_1); 
					return;
				}
				_idx["FitEquipType_Star_Color_1"].Add(key_FitEquipType_Star_Color_1, i); 
			}
		}
		/// <summary>
		/// Returns null when ID is absent, including for rows that an early return in ReadData left
		/// unindexed.
		/// </summary>
		public SheetManager.GemItemRow FindByID(int ID)
		{
			var unique_key = ID.ToString() + "_1";
			if (!_idx["ID_1"].ContainsKey(unique_key))
			{
				return null;
			}
			return _table[_idx["ID_1"][unique_key]];
		}
		/// <summary>
		/// Builds a new list on each call, in file order, and returns an empty list rather than
		/// null on a miss, so a caller may change the result without touching the index.
		/// </summary>
		public List<SheetManager.GemItemRow> FindByStar_Color(int Star,int Color)
		{
			var multi_key = Star.ToString() + "_" + Color.ToString() + "_2";
			if (!_idxs["Star_Color_2"].ContainsKey(multi_key))
			{
				return new List<SheetManager.GemItemRow>();
			}
			List<int> ary = _idxs["Star_Color_2"][multi_key];
			List<SheetManager.GemItemRow> rs = new List<SheetManager.GemItemRow>();
			for (int i = 0; i < ary.Count; i++)
			{
				rs.Add(_table[ary[i]]);
			}
			return rs;
		}
		/// <summary>
		/// Example: FitEquipType 4, Star 3, Color 2 look up "4_3_2_1"; null on a miss.
		/// </summary>
		public SheetManager.GemItemRow FindByFitEquipType_Star_Color(int FitEquipType,int Star,int Color)
		{
			var unique_key = FitEquipType.ToString() + "_" + Star.ToString() + "_" + Color.ToString() + "_1";
			if (!_idx["FitEquipType_Star_Color_1"].ContainsKey(unique_key))
			{
				return null;
			}
			return _table[_idx["FitEquipType_Star_Color_1"][unique_key]];
		}
    }
	#endregion

	#region TurnTableCfg
	/// <summary>
	/// One TurnTableCfg record; ItemNum is kept as the raw string read from the sheet, not parsed.
	/// </summary>
	public class TurnTableCfgRow
    {
        public int ID;
		public int Level;
		public int Coefficient;
		public int Grid;
		public int ItemID;
		public string ItemNum;

    }

	/// <summary>
	/// Both indexes are non-unique, so neither Level with Coefficient nor ID has to be unique in
	/// the sheet, and no row ever stops the load.
	/// </summary>
	public class _TurnTableCfg
    {
        public _TurnTableCfg()
        {
        }
        /// <summary>
        /// Null until a ReadData call finds the sheet; a later call whose sheet is missing keeps
        /// the old array while the indexes are emptied.
        /// </summary>
        TurnTableCfgRow[] Data;

        Dictionary<string, Dictionary<string, int>> Index = new Dictionary<string, Dictionary<string, int>>();
		Dictionary<string, Dictionary<string, List<int>>> Multi = new Dictionary<string, Dictionary<string, List<int>>>();

		/// <summary>
		/// Returns the stored array itself, not a copy, so a caller's changes to it are seen by
		/// later Find calls; null before a successful ReadData.
		/// </summary>
		public TurnTableCfgRow[] GetAll()
		{
			return Data;
		}

		public void ReadData()
        {
            Index.Clear();
			Multi.Clear();
			var Dic_Level_Coefficient_2 = new Dictionary<string, List<int>>();
			Multi.Add("Level_Coefficient_2", Dic_Level_Coefficient_2);
			var Dic_ID_2 = new Dictionary<string, List<int>>();
			Multi.Add("ID_2", Dic_ID_2);


			var data = SheetManager.ReadSheetData("TurnTableCfg.dat");
            if (data == null)
            {
                GlobalDebug.LogError("no sheet TurnTableCfg");
                return;
            }
            var br = new StringReader(data);
            var c = SheetManager.ReadInt(br);
            Data = new SheetManager.TurnTableCfgRow[c];
            for (int i = 0; i < Data.Length; ++i)
            {
                Data[i] = new SheetManager.TurnTableCfgRow();
                Data[i].ID = SheetManager.ReadInt(br);
				Data[i].Level = SheetManager.ReadInt(br);
				Data[i].Coefficient = SheetManager.ReadInt(br);
				Data[i].Grid = SheetManager.ReadInt(br);
				Data[i].ItemID = SheetManager.ReadInt(br);
				Data[i].ItemNum = SheetManager.ReadString(br);


                // Level 5 and Coefficient 2 give "5_2_2"; every row with that pair is appended, in
                // file order, to one list.
                var key_Level_Coefficient_2 = Data[i].Level.ToString() + "_" + Data[i].Coefficient.ToString() + "_2"; 
				if (!Multi["Level_Coefficient_2"].ContainsKey(key_Level_Coefficient_2))
				{
					Multi["Level_Coefficient_2"].Add(key_Level_Coefficient_2,new List<int>());
				}
					 
				Multi["Level_Coefficient_2"][key_Level_Coefficient_2].Add(i); 
				// The "_2" suffix marks a list index, so a repeated ID collects several rows
				// instead of ending the load as the unique indexes in the other holders do.
				var key_ID_2 = Data[i].ID.ToString() + "_2"; 
				if (!Multi["ID_2"].ContainsKey(key_ID_2))
				{
					Multi["ID_2"].Add(key_ID_2,new List<int>());
				}
					 
				Multi["ID_2"][key_ID_2].Add(i); 
			}
		}
		public List<SheetManager.TurnTableCfgRow> FindByLevel_Coefficient(int Level,int Coefficient)
		{
			var multi_key = Level.ToString() + "_" + Coefficient.ToString() + "_2";
			if (!Multi["Level_Coefficient_2"].ContainsKey(multi_key))
			{
				return new List<SheetManager.TurnTableCfgRow>();
			}
			List<int> ary = Multi["Level_Coefficient_2"][multi_key];
			List<SheetManager.TurnTableCfgRow> rs = new List<SheetManager.TurnTableCfgRow>();
			for (int i = 0; i < ary.Count; i++)
			{
				rs.Add(Data[ary[i]]);
			}
			return rs;
		}
		/// <summary>
		/// Unlike FindByID in the other holders this returns a list: empty when no row has the ID,
		/// otherwise every row with it in file order.
		/// </summary>
		public List<SheetManager.TurnTableCfgRow> FindByID(int ID)
		{
			var multi_key = ID.ToString() + "_2";
			if (!Multi["ID_2"].ContainsKey(multi_key))
			{
				return new List<SheetManager.TurnTableCfgRow>();
			}
			List<int> ary = Multi["ID_2"][multi_key];
			List<SheetManager.TurnTableCfgRow> rs = new List<SheetManager.TurnTableCfgRow>();
			for (int i = 0; i < ary.Count; i++)
			{
				rs.Add(Data[ary[i]]);
			}
			return rs;
		}
    }
	#endregion

	#region SkillGroup
	public class SkillGroupRow
    {
        public int ID;
		public int GroupID;

    }

	/// <summary>
	/// Holds SkillGroup rows pairing an ID with a GroupID, indexed only by ID, with repeated IDs
	/// allowed.
	/// </summary>
	public class _SkillGroup
    {
        public _SkillGroup()
        {
        }
        SkillGroupRow[] Data;

        Dictionary<string, Dictionary<string, int>> Index = new Dictionary<string, Dictionary<string, int>>();
		Dictionary<string, Dictionary<string, List<int>>> Multi = new Dictionary<string, Dictionary<string, List<int>>>();

		public SkillGroupRow[] GetAll()
		{
			return Data;
		}

		public void ReadData()
        {
            Index.Clear();
			Multi.Clear();
			var Dic_ID_2 = new Dictionary<string, List<int>>();
			Multi.Add("ID_2", Dic_ID_2);


			var data = SheetManager.ReadSheetData("SkillGroup.dat");
            if (data == null)
            {
                GlobalDebug.LogError("no sheet SkillGroup");
                return;
            }
            var br = new StringReader(data);
            var c = SheetManager.ReadInt(br);
            Data = new SheetManager.SkillGroupRow[c];
            for (int i = 0; i < Data.Length; ++i)
            {
                Data[i] = new SheetManager.SkillGroupRow();
                Data[i].ID = SheetManager.ReadInt(br);
				Data[i].GroupID = SheetManager.ReadInt(br);


                // Example: ID 7 gives "7_2"; two rows with ID 7 both land in that list.
                var key_ID_2 = Data[i].ID.ToString() + "_2"; 
				if (!Multi["ID_2"].ContainsKey(key_ID_2))
				{
					Multi["ID_2"].Add(key_ID_2,new List<int>());
				}
					 
				Multi["ID_2"][key_ID_2].Add(i); 
			}
		}
		/// <summary>
		/// Before ReadData runs, Multi has no "ID_2" entry and the indexer throws
		/// KeyNotFoundException; after a ReadData whose sheet was missing it returns an empty list.
		/// </summary>
		public List<SheetManager.SkillGroupRow> FindByID(int ID)
		{
			var multi_key = ID.ToString() + "_2";
			if (!Multi["ID_2"].ContainsKey(multi_key))
			{
				return new List<SheetManager.SkillGroupRow>();
			}
			List<int> ary = Multi["ID_2"][multi_key];
			List<SheetManager.SkillGroupRow> rs = new List<SheetManager.SkillGroupRow>();
			for (int i = 0; i < ary.Count; i++)
			{
				rs.Add(Data[ary[i]]);
			}
			return rs;
		}
    }
	#endregion

	#region Item
	public class ItemRow
    {
        public int ID;
		public string Name;
		public int Type1;
		public int Type2;
		public string Desc;
		public bool IsCanUse;
		public bool IsCanSell;
		public int SalePrice;
		public int BuyInShop;
		public int BuyCount;
		public int TabType;
		public string ImagePath;
		public string ModelPath;
		public int Quality;
		public int ClickType;
		public int Param;
		public bool IsCompose;
		public int ComposeNeedNum;
		public int ComposeID;

    }

	/// <summary>
	/// Holds Item rows indexed uniquely by ID; a repeated ID ends loading at that row.
	/// </summary>
	public class _Item
    {
        public _Item()
        {
        }
        ItemRow[] Data;

        Dictionary<string, Dictionary<string, int>> Index = new Dictionary<string, Dictionary<string, int>>();
		Dictionary<string, Dictionary<string, List<int>>> Multi = new Dictionary<string, Dictionary<string, List<int>>>();

		public ItemRow[] GetAll()
		{
			return Data;
		}

		public void ReadData()
        {
            Index.Clear();
			Multi.Clear();
			var BakDic_ID_1 = new System.Collections.Generic.Dictionary<string, int>();
			Index.Add("ID_1", BakDic_ID_1);


			var data = SheetManager.ReadSheetData("Item.dat");
            if (data == null)
            {
                GlobalDebug.LogError("no sheet Item");
                return;
            }
            var br = new StringReader(data);
            var c = SheetManager.ReadInt(br);
            Data = new SheetManager.ItemRow[c];
            for (int i = 0; i < Data.Length; ++i)
            {
                Data[i] = new SheetManager.ItemRow();
                Data[i].ID = SheetManager.ReadInt(br);
				Data[i].Name = SheetManager.ReadString(br);
				Data[i].Type1 = SheetManager.ReadInt(br);
				Data[i].Type2 = SheetManager.ReadInt(br);
				Data[i].Desc = SheetManager.ReadString(br);
				// ReadBool is used for three columns here, so the sheet's column types must line
				// up with these calls, not only its order.
				Data[i].IsCanUse = SheetManager.ReadBool(br);
				Data[i].IsCanSell = SheetManager.ReadBool(br);
				Data[i].SalePrice = SheetManager.ReadInt(br);
				Data[i].BuyInShop = SheetManager.ReadInt(br);
				Data[i].BuyCount = SheetManager.ReadInt(br);
				Data[i].TabType = SheetManager.ReadInt(br);
				Data[i].ImagePath = SheetManager.ReadString(br);
				Data[i].ModelPath = SheetManager.ReadString(br);
				Data[i].Quality = SheetManager.ReadInt(br);
				Data[i].ClickType = SheetManager.ReadInt(br);
				Data[i].Param = SheetManager.ReadInt(br);
				Data[i].IsCompose = SheetManager.ReadBool(br);
				Data[i].ComposeNeedNum = SheetManager.ReadInt(br);
				Data[i].ComposeID = SheetManager.ReadInt(br);

				// On a duplicate the loop returns with Data already sized to the full count: slots
				// after the clashing row stay null, and GetAll exposes those nulls.
				var key_ID_1 = Data[i].ID.ToString() + "_1"; 
				if (Index["ID_1"].ContainsKey(key_ID_1))
				{
					GlobalDebug.LogError("repeat idx ID_1:" + key_ID_1); 
					return;
				}
				Index["ID_1"].Add(key_ID_1, i); 
			}
		}
		/// <summary>
		/// Returns null for an unknown ID and for rows skipped by an early return in ReadData;
		/// throws KeyNotFoundException if ReadData never ran, since Index starts empty.
		/// </summary>
		public SheetManager.ItemRow FindByID(int ID)
		{
			var unique_key = ID.ToString() + "_1";
			if (!Index["ID_1"].ContainsKey(unique_key))
			{
				return null;
			}
			return Data[Index["ID_1"][unique_key]];
		}
    }
	#endregion

	#region Audios
	public class AudiosRow
    {
        public int ID;
		public string Name;
		public int Type;
		public bool Loop;
		public int Volume;

    }

	/// <summary>
	/// Same load and lookup pattern as _Item, over Audios.dat, with ID as the only key.
	/// </summary>
	public class _Audios
    {
        public _Audios()
        {
        }
        AudiosRow[] Data;

        Dictionary<string, Dictionary<string, int>> Index = new Dictionary<string, Dictionary<string, int>>();
		Dictionary<string, Dictionary<string, List<int>>> Multi = new Dictionary<string, Dictionary<string, List<int>>>();

		public AudiosRow[] GetAll()
		{
			return Data;
		}

		public void ReadData()
        {
            Index.Clear();
			Multi.Clear();
			var BakDic_ID_1 = new System.Collections.Generic.Dictionary<string, int>();
			Index.Add("ID_1", BakDic_ID_1);


			var data = SheetManager.ReadSheetData("Audios.dat");
            if (data == null)
            {
                GlobalDebug.LogError("no sheet Audios");
                return;
            }
            var br = new StringReader(data);
            var c = SheetManager.ReadInt(br);
            Data = new SheetManager.AudiosRow[c];
            for (int i = 0; i < Data.Length; ++i)
            {
                Data[i] = new SheetManager.AudiosRow();
                Data[i].ID = SheetManager.ReadInt(br);
				Data[i].Name = SheetManager.ReadString(br);
				Data[i].Type = SheetManager.ReadInt(br);
				Data[i].Loop = SheetManager.ReadBool(br);
				Data[i].Volume = SheetManager.ReadInt(br);

				var key_ID_1 = Data[i].ID.ToString() + "_1"; 
				if (Index["ID_1"].ContainsKey(key_ID_1))
				{
					GlobalDebug.LogError("repeat idx ID_1:" + key_ID_1); 
					return;
				}
				Index["ID_1"].Add(key_ID_1, i); 
			}
		}
		/// <summary>
		/// Example: FindByID(12) looks up "12_1" and returns null if no row holds it.
		/// </summary>
		public SheetManager.AudiosRow FindByID(int ID)
		{
			var unique_key = ID.ToString() + "_1";
			if (!Index["ID_1"].ContainsKey(unique_key))
			{
				return null;
			}
			return Data[Index["ID_1"][unique_key]];
		}
    }
	#endregion

	#region FirstDropItems
	public class FirstDropItemsRow
    {
        public int LevelID;
		public int EnemyID;
		public int DropID;

    }

	/// <summary>
	/// Indexes drop rows two ways: all rows of a LevelID in one list, and a single row per LevelID
	/// and EnemyID pair.
	/// </summary>
	public class _FirstDropItems
    {
        public _FirstDropItems()
        {
        }
        FirstDropItemsRow[] Data;

        Dictionary<string, Dictionary<string, int>> Index = new Dictionary<string, Dictionary<string, int>>();
		Dictionary<string, Dictionary<string, List<int>>> Multi = new Dictionary<string, Dictionary<string, List<int>>>();

		public FirstDropItemsRow[] GetAll()
		{
			return Data;
		}

		public void ReadData()
        {
            Index.Clear();
			Multi.Clear();
			var Dic_LevelID_EnemyID_1 = new System.Collections.Generic.Dictionary<string, int>();
			Index.Add("LevelID_EnemyID_1", Dic_LevelID_EnemyID_1);
			var Dic_LevelID_2 = new Dictionary<string, List<int>>();
			Multi.Add("LevelID_2", Dic_LevelID_2);


			var data = SheetManager.ReadSheetData("FirstDropItems.dat");
            if (data == null)
            {
                GlobalDebug.LogError("no sheet FirstDropItems");
                return;
            }
            var br = new StringReader(data);
            var c = SheetManager.ReadInt(br);
            Data = new SheetManager.FirstDropItemsRow[c];
            for (int i = 0; i < Data.Length; ++i)
            {
                Data[i] = new SheetManager.FirstDropItemsRow();
                Data[i].LevelID = SheetManager.ReadInt(br);
				Data[i].EnemyID = SheetManager.ReadInt(br);
				Data[i].DropID = SheetManager.ReadInt(br);

				// The level list is filled before the pair is checked, so a row repeating an
				// earlier LevelID and EnemyID still appears in FindByLevelID, while
				// FindByLevelID_EnemyID returns the earlier row and loading stops there.
				var key_LevelID_2 = Data[i].LevelID.ToString() + "_2"; 
				if (!Multi["LevelID_2"].ContainsKey(key_LevelID_2))
				{
					Multi["LevelID_2"].Add(key_LevelID_2,new List<int>());
				}
					 
				Multi["LevelID_2"][key_LevelID_2].Add(i); 
				// Example: LevelID 10 and EnemyID 3 give "10_3_1".
				var key_LevelID_EnemyID_1 = Data[i].LevelID.ToString() + "_" + Data[i].EnemyID.ToString() + "_1"; 
				if (Index["LevelID_EnemyID_1"].ContainsKey(key_LevelID_EnemyID_1))
				{
					GlobalDebug.LogError("repeat idx LevelID_EnemyID_1:" + key_LevelID_EnemyID_1); 
					return;
				}
				Index["LevelID_EnemyID_1"].Add(key_LevelID_EnemyID_1, i); 
			}
		}

		/// <summary>
		/// Returns a new list in file order, empty rather than null when the level has no rows.
		/// </summary>
		public List<SheetManager.FirstDropItemsRow> FindByLevelID(int LevelID)
		{
			var multi_key = LevelID.ToString() + "_2";
			if (!Multi["LevelID_2"].ContainsKey(multi_key))
			{
				return new List<SheetManager.FirstDropItemsRow>();
			}
			List<int> ary = Multi["LevelID_2"][multi_key];
			List<SheetManager.FirstDropItemsRow> rs = new List<SheetManager.FirstDropItemsRow>();
			for (int i = 0; i < ary.Count; i++)
			{
				rs.Add(Data[ary[i]]);
			}
			return rs;
		}
		/// <summary>
		/// Returns null when the pair is absent.
		/// </summary>
		public SheetManager.FirstDropItemsRow FindByLevelID_EnemyID(int LevelID,int EnemyID)
		{
			var unique_key = LevelID.ToString() + "_" + EnemyID.ToString() + "_1";
			if (!Index["LevelID_EnemyID_1"].ContainsKey(unique_key))
			{
				return null;
			}
			return Data[Index["LevelID_EnemyID_1"][unique_key]];
		}
    }
	#endregion

	#region SoloLevel
	public class SoloLevelRow
    {
        public int ID;
		public string Region;
		public string LevelName;
		public string DataPath;
		public int NeedStage;
		public int NeedHard;
		public int NeedCount;
		public string ConditionType;
		public string ConditionValue;
		public string BGPath;
		public int BaseExp;
		public string FirstDrop;
		public string RewardContent;

    }

	/// <summary>
	/// Holds SoloLevel rows keyed uniquely by ID; ConditionType, ConditionValue, FirstDrop and
	/// RewardContent stay raw strings for callers to interpret.
	/// </summary>
	public class _SoloLevel
    {
        public _SoloLevel()
        {
        }
        SoloLevelRow[] Data;

        Dictionary<string, Dictionary<string, int>> Index = new Dictionary<string, Dictionary<string, int>>();
		Dictionary<string, Dictionary<string, List<int>>> Multi = new Dictionary<string, Dictionary<string, List<int>>>();

		public SoloLevelRow[] GetAll()
		{
			return Data;
		}

		public void ReadData()
        {
            Index.Clear();
			Multi.Clear();
			var BakDic_ID_1 = new System.Collections.Generic.Dictionary<string, int>();
			Index.Add("ID_1", BakDic_ID_1);


			var data = SheetManager.ReadSheetData("SoloLevel.dat");
            if (data == null)
            {
                GlobalDebug.LogError("no sheet SoloLevel");
                return;
            }
            var br = new StringReader(data);
            var c = SheetManager.ReadInt(br);
            Data = new SheetManager.SoloLevelRow[c];
            for (int i = 0; i < Data.Length; ++i)
            {
                Data[i] = new SheetManager.SoloLevelRow();
                Data[i].ID = SheetManager.ReadInt(br);
				Data[i].Region = SheetManager.ReadString(br);
				Data[i].LevelName = SheetManager.ReadString(br);
				Data[i].DataPath = SheetManager.ReadString(br);
				Data[i].NeedStage = SheetManager.ReadInt(br);
				Data[i].NeedHard = SheetManager.ReadInt(br);
				Data[i].NeedCount = SheetManager.ReadInt(br);
				Data[i].ConditionType = SheetManager.ReadString(br);
				Data[i].ConditionValue = SheetManager.ReadString(br);
				Data[i].BGPath = SheetManager.ReadString(br);
				Data[i].BaseExp = SheetManager.ReadInt(br);
				Data[i].FirstDrop = SheetManager.ReadString(br);
				Data[i].RewardContent = SheetManager.ReadString(br);

				var key_ID_1 = Data[i].ID.ToString() + "_1"; 
				if (Index["ID_1"].ContainsKey(key_ID_1))
				{
					GlobalDebug.LogError("repeat idx ID_1:" + key_ID_1); 
					return;
				}
				Index["ID_1"].Add(key_ID_1, i); 
			}
		}
		/// <summary>
		/// Returns null for an unknown ID or a row left unindexed by an early return.
		/// </summary>
		public SheetManager.SoloLevelRow FindByID(int ID)
		{
			var unique_key = ID.ToString() + "_1";
			if (!Index["ID_1"].ContainsKey(unique_key))
			{
				return null;
			}
			return Data[Index["ID_1"][unique_key]];
		}
    }
	#endregion

	#region BirdEgg
	public class BirdEggRow
    {
        public int ID;
		public int OldID;
		public string Name;
		public string DropText;
		public int OpenHatch;
		public int Daily;
		public int Affection;
		public int HatchTime;
		public int DetestTime;
		public int CombineID;
		public int MaxHatch;
		public int DropQualityID;
		public float DefaultAttr;
		public float AttrGrowRate;
		public float HasAttr;
		public float AttrMaxGrowRate;
		public string ModelPath;
		public string ImagePath;

    }

	/// <summary>
	/// Holds BirdEgg rows under two unique indexes, ID and CombineID, so two eggs may not share a
	/// CombineID.
	/// </summary>
	public class _BirdEgg
    {
        public _BirdEgg()
        {
        }
        BirdEggRow[] Data;

        Dictionary<string, Dictionary<string, int>> Index = new Dictionary<string, Dictionary<string, int>>();
		Dictionary<string, Dictionary<string, List<int>>> Multi = new Dictionary<string, Dictionary<string, List<int>>>();

		public BirdEggRow[] GetAll()
		{
			return Data;
		}

		public void ReadData()
        {
            Index.Clear();
			Multi.Clear();
			var BakDic_ID_1 = new System.Collections.Generic.Dictionary<string, int>();
			Index.Add("ID_1", BakDic_ID_1);
			var Dic_CombineID_1 = new System.Collections.Generic.Dictionary<string, int>();
			Index.Add("CombineID_1", Dic_CombineID_1);


			var data = SheetManager.ReadSheetData("BirdEgg.dat");
            if (data == null)
            {
                GlobalDebug.LogError("no sheet BirdEgg");
                return;
            }
            var br = new StringReader(data);
            var c = SheetManager.ReadInt(br);
            Data = new SheetManager.BirdEggRow[c];
            for (int i = 0; i < Data.Length; ++i)
            {
                Data[i] = new SheetManager.BirdEggRow();
                Data[i].ID = SheetManager.ReadInt(br);
				Data[i].OldID = SheetManager.ReadInt(br);
				Data[i].Name = SheetManager.ReadString(br);
				Data[i].DropText = SheetManager.ReadString(br);
				Data[i].OpenHatch = SheetManager.ReadInt(br);
				Data[i].Daily = SheetManager.ReadInt(br);
				Data[i].Affection = SheetManager.ReadInt(br);
				Data[i].HatchTime = SheetManager.ReadInt(br);
				Data[i].DetestTime = SheetManager.ReadInt(br);
				Data[i].CombineID = SheetManager.ReadInt(br);
				Data[i].MaxHatch = SheetManager.ReadInt(br);
				Data[i].DropQualityID = SheetManager.ReadInt(br);
				Data[i].DefaultAttr = SheetManager.ReadFloat(br);
				Data[i].AttrGrowRate = SheetManager.ReadFloat(br);
				Data[i].HasAttr = SheetManager.ReadFloat(br);
				Data[i].AttrMaxGrowRate = SheetManager.ReadFloat(br);
				Data[i].ModelPath = SheetManager.ReadString(br);
				Data[i].ImagePath = SheetManager.ReadString(br);

				var key_ID_1 = Data[i].ID.ToString() + "_1"; 
				if (Index["ID_1"].ContainsKey(key_ID_1))
				{
					GlobalDebug.LogError("repeat idx ID_1:" + key_ID_1); 
					return;
				}
				Index["ID_1"].Add(key_ID_1, i); 
				// CombineID is checked after the row is already in ID_1, so a repeated CombineID
				// leaves that row findable by ID while FindByCombineID returns the earlier egg,
				// and loading stops.
				var key_CombineID_1 = Data[i].CombineID.ToString() + "_1"; 
				if (Index["CombineID_1"].ContainsKey(key_CombineID_1))
				{
					GlobalDebug.LogError("repeat idx CombineID_1:" + key_CombineID_1); 
					return;
				}
				Index["CombineID_1"].Add(key_CombineID_1, i); 
			}
		}
		public SheetManager.BirdEggRow FindByID(int ID)
		{
			var unique_key = ID.ToString() + "_1";
			if (!Index["ID_1"].ContainsKey(unique_key))
			{
				return null;
			}
			return Data[Index["ID_1"][unique_key]];
		}
		/// <summary>
		/// Returns null when no loaded row has this CombineID.
		/// </summary>
		public SheetManager.BirdEggRow FindByCombineID(int CombineID)
		{
			var unique_key = CombineID.ToString() + "_1";
			if (!Index["CombineID_1"].ContainsKey(unique_key))
			{
				return null;
			}
			return Data[Index["CombineID_1"][unique_key]];
		}
    }
	#endregion
}
