/*
 * Loads game data tables from .dat sheet text and offers keyed lookups over them. Each table class
 * that has a ReadData method works the same way. ReadData resets its indexes, registers an empty
 * index under a fixed name, and fetches the sheet text through SheetManager.ReadSheetData. It then
 * reads a row count and each row's fields in declared order, recording each row's array position
 * under a string key. The key joins chosen field values with underscores and ends in 1 for unique
 * indexes or 2 for grouped ones. FindBy methods rebuild the same key from their arguments, so
 * ReadData must run before any lookup.
 */
using System.Collections.Generic;
using System.IO;
public partial class SheetManager{


public partial class _Wings
{
	/// <summary>
	/// Builds a key such as AvatarID 3, Level 5 → "3_5_1" and resolves it through the
	/// "AvatarID_Level_1" index to a row; returns null when no row was stored under that key.
	/// </summary>
	public SheetManager.WingsRow FindByAvatarID_Level(int AvatarID,int Level)
	{
		
		string key;
		// The trailing 1 marks the unique-index key form, so this string must match exactly what
		// the loader stored for the row.
		key = AvatarID.ToString()+"_"+Level.ToString()+"_"+1;
		if(!m_dict_idx["AvatarID_Level_1"].ContainsKey(key)){
			return null;
		}
		return m_Rows[m_dict_idx["AvatarID_Level_1"][key]];
	}
	/// <summary>
	/// Same lookup pattern over the "ID_Level_1" index, e.g. ID 12, Level 2 → "12_2_1"; null means
	/// no matching row.
	/// </summary>
	public SheetManager.WingsRow FindByID_Level(int ID,int Level)
	{
		
		string key;
		key = ID.ToString()+"_"+Level.ToString()+"_"+1;
		if(!m_dict_idx["ID_Level_1"].ContainsKey(key)){
			return null;
		}
		return m_Rows[m_dict_idx["ID_Level_1"][key]];
	}
}
public class HonorAwordRow
{
	public int ID;
	public int Level;
	public string attr;
	public string ValueFormat;
	public string cnSwitch;
	
}
/// <summary>
/// Holds the HonorAword rows and one unique index keyed by ID.
/// </summary>
public class _HonorAword
{
	/// <summary>
	/// Null until ReadData reads a row count from a present sheet.
	/// </summary>
	SheetManager.HonorAwordRow [] _table;
	/// <summary>
	/// Maps an index name to a dictionary from key string to row position in _table, for indexes
	/// where each key names one row.
	/// </summary>
	Dictionary<string,Dictionary<string,int>> _idx = new Dictionary<string,Dictionary<string,int>>();
	/// <summary>
	/// Maps an index name to key → list of row positions, for grouped indexes; ReadData clears it
	/// but registers nothing here for this table.
	/// </summary>
	Dictionary<string,Dictionary<string,List<int>>> _idxs = new Dictionary<string,Dictionary<string,List<int>>>();
	
	/// <summary>
	/// Returns the internal array itself, not a copy, so changes made by a caller are seen by
	/// FindByID; null before a successful load.
	/// </summary>
	public SheetManager.HonorAwordRow[] GetAll()
	{
		return _table;
	}
	public void ReadData()
	{
		// Clearing lets ReadData run again; without it the _idx.Add below would throw on the
		// second call because the name "ID_1" would already exist.
		_idx.Clear();
		_idxs.Clear();
		Dictionary<string,int> bo_index0=new Dictionary<string,int>();
		// Registered before the sheet is read, so even when the sheet is missing FindByID finds an
		// empty index and returns null instead of throwing KeyNotFoundException.
		_idx.Add("ID_1",bo_index0);
		string _text = SheetManager.ReadSheetData("HonorAword.dat");
		// On a missing sheet this logs and leaves _table as it was, so GetAll may still return
		// rows from an earlier load while the fresh index is empty.
		if (_text == null) {
			GlobalDebug.LogError("no sheet HonorAword");
			return;
		} 
		StringReader _tmpstream = new StringReader (_text);
		int _num;
		// The first value in the text is the row count; a count of 0 yields an empty array and an
		// empty index.
		_num=SheetManager.ReadInt(_tmpstream);
		_table = new SheetManager.HonorAwordRow[_num];
		for (int _idx0=0; _idx0<_table.Length; ++_idx0) {
			_table[_idx0] = new SheetManager.HonorAwordRow();
			// Fields are read strictly in this sequence from one shared reader, so the order here
			// must match the column order in the .dat text or every later value shifts into the
			// wrong field.
			_table[_idx0].ID=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].Level=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].attr=SheetManager.ReadString(_tmpstream);
			_table[_idx0].ValueFormat=SheetManager.ReadString(_tmpstream);
			_table[_idx0].cnSwitch=SheetManager.ReadString(_tmpstream);
			// Key is the ID with a "_1" suffix, e.g. ID 7 → "7_1".
			string _id0=_table[_idx0].ID.ToString()+"_1";
			// A repeated ID logs and stops loading: rows before it stay indexed, while this row
			// and every later one stay unindexed and later slots remain null.
			if (bo_index0.ContainsKey(_id0)) {
				GlobalDebug.LogError("repeat idx ID_1:"+_id0);
				return;
			}
			bo_index0.Add(_id0,_idx0);
		}
	}
	
	/// <summary>
	/// Rebuilds the "7_1" style key from the argument and returns the row at the stored position,
	/// or null if the ID was never loaded.
	/// </summary>
	public SheetManager.HonorAwordRow FindByID(int ID)
	{
		
		string key;
		key = ID.ToString()+"_"+1;
		if(!_idx["ID_1"].ContainsKey(key)){
			return null;
		}
		return _table[_idx["ID_1"][key]];
	}

}
public class EquipmentRow
{
	public int ID;
	public string EquipmentName;
	public string Params;
	public int color;
	public int type;
	public int Part;
	public int SuitID;
	public int Star;
	public int isBelonged;
	public int NeedLevel;
	public string Model;
	public int FitEquipType;
	public int StarMax;
	public int HoleCount;
	public int Grade;
	public int FitElementType;
	public int GainType;
	public int GainNum;
	public string GainData;
	public string EquipmentPic;
	
}
/// <summary>
/// Holds equipment rows with a unique index on ID; loading and lookup follow the same steps as
/// _HonorAword.
/// </summary>
public class _Equipment
{
	SheetManager.EquipmentRow [] _table;
	Dictionary<string,Dictionary<string,int>> _idx = new Dictionary<string,Dictionary<string,int>>();
	Dictionary<string,Dictionary<string,List<int>>> _idxs = new Dictionary<string,Dictionary<string,List<int>>>();
	
	public SheetManager.EquipmentRow[] GetAll()
	{
		return _table;
	}
	public void ReadData()
	{
		// Reset so a repeat call can re-add "ID_1" without an ArgumentException.
		_idx.Clear();
		_idxs.Clear();
		Dictionary<string,int> bo_index0=new Dictionary<string,int>();
		_idx.Add("ID_1",bo_index0);
		string _text = SheetManager.ReadSheetData("Equipment.dat");
		if (_text == null) {
			GlobalDebug.LogError("no sheet Equipment");
			return;
		} 
		StringReader _tmpstream = new StringReader (_text);
		int _num;
		// The row count sizes the array; the loop then consumes exactly twenty values per row.
		_num=SheetManager.ReadInt(_tmpstream);
		_table = new SheetManager.EquipmentRow[_num];
		for (int _idx0=0; _idx0<_table.Length; ++_idx0) {
			_table[_idx0] = new SheetManager.EquipmentRow();
			// Integer, string and text fields interleave here, and each call advances the reader,
			// so inserting or reordering a column in the sheet requires the same change in this
			// sequence.
			_table[_idx0].ID=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].EquipmentName=SheetManager.ReadString(_tmpstream);
			_table[_idx0].Params=SheetManager.ReadString(_tmpstream);
			_table[_idx0].color=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].type=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].Part=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].SuitID=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].Star=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].isBelonged=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].NeedLevel=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].Model=SheetManager.ReadString(_tmpstream);
			_table[_idx0].FitEquipType=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].StarMax=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].HoleCount=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].Grade=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].FitElementType=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].GainType=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].GainNum=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].GainData=SheetManager.ReadString(_tmpstream);
			_table[_idx0].EquipmentPic=SheetManager.ReadString(_tmpstream);
			// ID 305 becomes "305_1".
			string _id0=_table[_idx0].ID.ToString()+"_1";
			// A duplicate ID halts loading at that row, leaving it and all following rows null and
			// unfindable.
			if (bo_index0.ContainsKey(_id0)) {
				GlobalDebug.LogError("repeat idx ID_1:"+_id0);
				return;
			}
			bo_index0.Add(_id0,_idx0);
		}
	}
	
	/// <summary>
	/// Returns null for an unknown ID or when the sheet was missing at load time.
	/// </summary>
	public SheetManager.EquipmentRow FindByID(int ID)
	{
		
		string key;
		key = ID.ToString()+"_"+1;
		if(!_idx["ID_1"].ContainsKey(key)){
			return null;
		}
		return _table[_idx["ID_1"][key]];
	}

}
public class EquipmentCultivateRow
{
	public int AvatarID;
	public int FitEquipType;
	public int Star;
	public int color;
	
}
/// <summary>
/// Cultivation rows indexed uniquely by the combination of AvatarID, FitEquipType and Star.
/// </summary>
public class _EquipmentCultivate
{
	SheetManager.EquipmentCultivateRow [] _table;
	Dictionary<string,Dictionary<string,int>> _idx = new Dictionary<string,Dictionary<string,int>>();
	Dictionary<string,Dictionary<string,List<int>>> _idxs = new Dictionary<string,Dictionary<string,List<int>>>();
	
	public SheetManager.EquipmentCultivateRow[] GetAll()
	{
		return _table;
	}
	public void ReadData()
	{
		_idx.Clear();
		_idxs.Clear();
		Dictionary<string,int> bo_index0=new Dictionary<string,int>();
		_idx.Add("AvatarID_FitEquipType_Star_1",bo_index0);
		string _text = SheetManager.ReadSheetData("EquipmentCultivate.dat");
		if (_text == null) {
			GlobalDebug.LogError("no sheet EquipmentCultivate");
			return;
		} 
		StringReader _tmpstream = new StringReader (_text);
		int _num;
		_num=SheetManager.ReadInt(_tmpstream);
		_table = new SheetManager.EquipmentCultivateRow[_num];
		for (int _idx0=0; _idx0<_table.Length; ++_idx0) {
			_table[_idx0] = new SheetManager.EquipmentCultivateRow();
			_table[_idx0].AvatarID=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].FitEquipType=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].Star=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].color=SheetManager.ReadInt(_tmpstream);
			// AvatarID 1001, FitEquipType 2, Star 3 → "1001_2_3_1"; the underscores keep pairs
			// like 1,12 and 11,2 apart, as "1_12" and "11_2".
			string _id0=_table[_idx0].AvatarID.ToString()+"_"+_table[_idx0].FitEquipType.ToString()+"_"+_table[_idx0].Star.ToString()+"_1";
			// Two rows sharing all three values trigger the log-and-stop path, so later rows are
			// not loaded.
			if (bo_index0.ContainsKey(_id0)) {
				GlobalDebug.LogError("repeat idx AvatarID_FitEquipType_Star_1:"+_id0);
				return;
			}
			bo_index0.Add(_id0,_idx0);
		}
	}
	
	/// <summary>
	/// Arguments must come in the same order as the fields joined at load time, or the key will not
	/// match.
	/// </summary>
	public SheetManager.EquipmentCultivateRow FindByAvatarID_FitEquipType_Star(int AvatarID,int FitEquipType,int Star)
	{
		
		string key;
		key = AvatarID.ToString()+"_"+FitEquipType.ToString()+"_"+Star.ToString()+"_"+1;
		if(!_idx["AvatarID_FitEquipType_Star_1"].ContainsKey(key)){
			return null;
		}
		return _table[_idx["AvatarID_FitEquipType_Star_1"][key]];
	}

}
public class EquipmentUpgradeRow
{
	public int EquipGrade;
	public int StarUpgradeID;
	public int star_level;
	public int color;
	public int ExpNeed;
	public int AvatarID;
	public int FitEquipType;
	public int DismantleExp;
	public int AttributeValue;
	public int DismantleItem;
	public int ScaleValue;
	public int StepDescription;
	public int ItemID;
	public int ItemNum;
	public int AvatarLvMax;
	public int EquipLvMax;
	public int EquipStarMax;
	public int GlodGetCurve;
	
}
/// <summary>
/// Upgrade rows with one unique index stored under the name "AvatarID_FitEquipType_Star_1".
/// </summary>
public class _EquipmentUpgrade
{
	SheetManager.EquipmentUpgradeRow [] _table;
	Dictionary<string,Dictionary<string,int>> _idx = new Dictionary<string,Dictionary<string,int>>();
	Dictionary<string,Dictionary<string,List<int>>> _idxs = new Dictionary<string,Dictionary<string,List<int>>>();
	
	public SheetManager.EquipmentUpgradeRow[] GetAll()
	{
		return _table;
	}
	public void ReadData()
	{
		_idx.Clear();
		_idxs.Clear();
		Dictionary<string,int> bo_index0=new Dictionary<string,int>();
		_idx.Add("AvatarID_FitEquipType_Star_1",bo_index0);
		string _text = SheetManager.ReadSheetData("EquipmentUpgrade.dat");
		if (_text == null) {
			GlobalDebug.LogError("no sheet EquipmentUpgrade");
			return;
		} 
		StringReader _tmpstream = new StringReader (_text);
		int _num;
		_num=SheetManager.ReadInt(_tmpstream);
		_table = new SheetManager.EquipmentUpgradeRow[_num];
		for (int _idx0=0; _idx0<_table.Length; ++_idx0) {
			_table[_idx0] = new SheetManager.EquipmentUpgradeRow();
			// Eighteen integer fields read in sequence; the first three also form the index key
			// below.
			_table[_idx0].EquipGrade=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].StarUpgradeID=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].star_level=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].color=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].ExpNeed=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].AvatarID=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].FitEquipType=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].DismantleExp=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].AttributeValue=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].DismantleItem=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].ScaleValue=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].StepDescription=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].ItemID=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].ItemNum=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].AvatarLvMax=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].EquipLvMax=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].EquipStarMax=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].GlodGetCurve=SheetManager.ReadInt(_tmpstream);
			// Joins EquipGrade, StarUpgradeID and star_level, e.g. 2, 10, 3 → "2_10_3_1".
			string _id0=_table[_idx0].EquipGrade.ToString()+"_"+_table[_idx0].StarUpgradeID.ToString()+"_"+_table[_idx0].star_level.ToString()+"_1";
			// The first repeated key ends loading, with later rows left null.
			if (bo_index0.ContainsKey(_id0)) {
				GlobalDebug.LogError("repeat idx AvatarID_FitEquipType_Star_1:"+_id0);
				return;
			}
			bo_index0.Add(_id0,_idx0);
		}
	}
	
	/// <summary>
	/// Joins its three arguments in order into the same key shape and looks it up under the index
	/// name registered in ReadData; returns null when absent.
	/// </summary>
	public SheetManager.EquipmentUpgradeRow FindByAvatarID_FitEquipType_Star(int AvatarID,int FitEquipType,int Star)
	{
		
		string key;
		key = AvatarID.ToString()+"_"+FitEquipType.ToString()+"_"+Star.ToString()+"_"+1;
		if(!_idx["AvatarID_FitEquipType_Star_1"].ContainsKey(key)){
			return null;
		}
		return _table[_idx["AvatarID_FitEquipType_Star_1"][key]];
	}

}
public class EquipmentSuitRow
{
	public int SuitID;
	public string SuitName;
	public int SuitNum;
	public int NeedStar;
	public float Prop;
	public string PropAttribution;
	
}
/// <summary>
/// Suit rows with a grouped index, where one key can map to several rows.
/// </summary>
public class _EquipmentSuit
{
	SheetManager.EquipmentSuitRow [] _table;
	Dictionary<string,Dictionary<string,int>> _idx = new Dictionary<string,Dictionary<string,int>>();
	Dictionary<string,Dictionary<string,List<int>>> _idxs = new Dictionary<string,Dictionary<string,List<int>>>();
	
	public SheetManager.EquipmentSuitRow[] GetAll()
	{
		return _table;
	}
	public void ReadData()
	{
		_idx.Clear();
		_idxs.Clear();
		// Grouped index: key → list of row positions rather than a single position.
		Dictionary<string,List<int>> bo_index0=new Dictionary<string,List<int>>();
		_idxs.Add("Star_2",bo_index0);
		string _text = SheetManager.ReadSheetData("EquipmentSuit.dat");
		if (_text == null) {
			GlobalDebug.LogError("no sheet EquipmentSuit");
			return;
		} 
		StringReader _tmpstream = new StringReader (_text);
		int _num;
		_num=SheetManager.ReadInt(_tmpstream);
		_table = new SheetManager.EquipmentSuitRow[_num];
		for (int _idx0=0; _idx0<_table.Length; ++_idx0) {
			_table[_idx0] = new SheetManager.EquipmentSuitRow();
			_table[_idx0].SuitID=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].SuitName=SheetManager.ReadString(_tmpstream);
			_table[_idx0].SuitNum=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].NeedStar=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].Prop=SheetManager.ReadFloat(_tmpstream);
			_table[_idx0].PropAttribution=SheetManager.ReadString(_tmpstream);
			// Keys from SuitID with the grouped "_2" suffix, e.g. SuitID 5 → "5_2".
			string _id0=_table[_idx0].SuitID.ToString()+"_"+2;
			// The first row with a key creates its list and later rows append, so each list holds
			// positions in sheet order and no row is ever rejected as a duplicate.
			if(!bo_index0.ContainsKey(_id0)){
				bo_index0.Add(_id0,new List<int>());
			}
			bo_index0[_id0].Add(_idx0);
		}
	}
	
	/// <summary>
	/// Builds a "5_2" style key from the argument and copies the grouped rows into a new list in
	/// sheet order; returns an empty list, never null, when nothing matches.
	/// </summary>
	public List<SheetManager.EquipmentSuitRow> FindByStar(int Star)
	{
		string key;
		key = Star.ToString()+"_"+2;
		if(!_idxs["Star_2"].ContainsKey(key)){
			// A fresh list is returned on every call, so callers may modify it without affecting
			// the index.
			return new List<SheetManager.EquipmentSuitRow>();
		}
		List<int> idx_list= _idxs["Star_2"][key];
		List<SheetManager.EquipmentSuitRow> ret_lst=new List<SheetManager.EquipmentSuitRow>();
		for (int i=0; i<idx_list.Count; ++i) {
			ret_lst.Add(_table[idx_list[i]]);
		}
		return ret_lst;
	}

}
public class EquipmentStrengthenAttRow
{
	public int Star;
	public int color;
	public int ItemQuality;
	public int lv;
	
}
/// <summary>
/// Strengthen attribute rows with two indexes built in one pass: a unique one on Star plus color,
/// and a grouped one on Star.
/// </summary>
public class _EquipmentStrengthenAtt
{
	SheetManager.EquipmentStrengthenAttRow [] _table;
	Dictionary<string,Dictionary<string,int>> _idx = new Dictionary<string,Dictionary<string,int>>();
	Dictionary<string,Dictionary<string,List<int>>> _idxs = new Dictionary<string,Dictionary<string,List<int>>>();
	
	public SheetManager.EquipmentStrengthenAttRow[] GetAll()
	{
		return _table;
	}
	public void ReadData()
	{
		_idx.Clear();
		_idxs.Clear();
		// Both indexes are registered before reading, so each lookup finds its index even when the
		// sheet is missing.
		Dictionary<string,int> bo_index0=new Dictionary<string,int>();
		_idx.Add("ID_Level_1",bo_index0);
		Dictionary<string,List<int>> bo_index1=new Dictionary<string,List<int>>();
		_idxs.Add("ID_2",bo_index1);
		string _text = SheetManager.ReadSheetData("EquipmentStrengthenAtt.dat");
		if (_text == null) {
			GlobalDebug.LogError("no sheet EquipmentStrengthenAtt");
			return;
		} 
		StringReader _tmpstream = new StringReader (_text);
		int _num;
		_num=SheetManager.ReadInt(_tmpstream);
		_table = new SheetManager.EquipmentStrengthenAttRow[_num];
		for (int _idx0=0; _idx0<_table.Length; ++_idx0) {
			_table[_idx0] = new SheetManager.EquipmentStrengthenAttRow();
			_table[_idx0].Star=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].color=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].ItemQuality=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].lv=SheetManager.ReadInt(_tmpstream);
			// Star 3, color 4 → "3_4_1".
			string _id0=_table[_idx0].Star.ToString()+"_"+_table[_idx0].color.ToString()+"_1";
			// A duplicate Star and color pair stops the load before this row reaches the grouped
			// index, so the grouped lists also miss this row and all later ones.
			if (bo_index0.ContainsKey(_id0)) {
				GlobalDebug.LogError("repeat idx ID_Level_1:"+_id0);
				return;
			}
			bo_index0.Add(_id0,_idx0);
			// Star 3 → "3_2"; every row sharing a Star lands in one list in sheet order.
			string _id1=_table[_idx0].Star.ToString()+"_2";
			if(!bo_index1.ContainsKey(_id1)){
				bo_index1.Add(_id1,new List<int>());
			}
			bo_index1[_id1].Add(_idx0);
		}
	}
	
	/// <summary>
	/// ID and Level are joined into a "3_4_1" style key and matched against the unique index; null
	/// if absent.
	/// </summary>
	public SheetManager.EquipmentStrengthenAttRow FindByID_Level(int ID,int Level)
	{
		
		string key;
		key = ID.ToString()+"_"+Level.ToString()+"_"+1;
		if(!_idx["ID_Level_1"].ContainsKey(key)){
			return null;
		}
		return _table[_idx["ID_Level_1"][key]];
	}
	/// <summary>
	/// Returns every row stored under the "3_2" style key as a new list; an empty list when none
	/// match.
	/// </summary>
	public List<SheetManager.EquipmentStrengthenAttRow> FindByID(int ID)
	{
		string key;
		key = ID.ToString()+"_2";
		if(!_idxs["ID_2"].ContainsKey(key)){
			return new List<SheetManager.EquipmentStrengthenAttRow>();
		}
		List<int> idx_list= _idxs["ID_2"][key];
		List<SheetManager.EquipmentStrengthenAttRow> ret_lst=new List<SheetManager.EquipmentStrengthenAttRow>();
		for (int i=0; i<idx_list.Count; ++i) {
			ret_lst.Add(_table[idx_list[i]]);
		}
		return ret_lst;
	}

}
public class EquipmentStrengthenCostRow
{
	public int Star;
	public int color;
	public int Stage;
	public int Level;
	public int StrengthenCost;
	
}
/// <summary>
/// Strengthen cost rows indexed uniquely by four fields.
/// </summary>
public class _EquipmentStrengthenCost
{
	SheetManager.EquipmentStrengthenCostRow [] _table;
	Dictionary<string,Dictionary<string,int>> _idx = new Dictionary<string,Dictionary<string,int>>();
	Dictionary<string,Dictionary<string,List<int>>> _idxs = new Dictionary<string,Dictionary<string,List<int>>>();
	
	public SheetManager.EquipmentStrengthenCostRow[] GetAll()
	{
		return _table;
	}
	public void ReadData()
	{
		_idx.Clear();
		_idxs.Clear();
		Dictionary<string,int> bo_index0=new Dictionary<string,int>();
		_idx.Add("Star_Color_Stage_StrengthenLv_1",bo_index0);
		string _text = SheetManager.ReadSheetData("EquipmentStrengthenCost.dat");
		if (_text == null) {
			GlobalDebug.LogError("no sheet EquipmentStrengthenCost");
			return;
		} 
		StringReader _tmpstream = new StringReader (_text);
		int _num;
		_num=SheetManager.ReadInt(_tmpstream);
		_table = new SheetManager.EquipmentStrengthenCostRow[_num];
		for (int _idx0=0; _idx0<_table.Length; ++_idx0) {
			_table[_idx0] = new SheetManager.EquipmentStrengthenCostRow();
			_table[_idx0].Star=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].color=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].Stage=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].Level=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].StrengthenCost=SheetManager.ReadInt(_tmpstream);
			// Star 3, color 4, Stage 1, Level 20 → "3_4_1_20_1".
			string _id0=_table[_idx0].Star.ToString()+"_"+_table[_idx0].color.ToString()+"_"+_table[_idx0].Stage.ToString()+"_"+_table[_idx0].Level.ToString()+"_1";
			// The first duplicate four-part key ends loading, leaving later rows null.
			if (bo_index0.ContainsKey(_id0)) {
				GlobalDebug.LogError("repeat idx Star_Color_Stage_StrengthenLv_1:"+_id0);
				return;
			}
			bo_index0.Add(_id0,_idx0);
		}
	}
	
	/// <summary>
	/// The four arguments must be given in the key's field order; returns null when no row matches.
	/// </summary>
	public SheetManager.EquipmentStrengthenCostRow FindByStar_Color_Stage_StrengthenLv(int Star,int color,int Stage,int Level)
	{
		
		string key;
		key = Star.ToString()+"_"+color.ToString()+"_"+Stage.ToString()+"_"+Level.ToString()+"_"+1;
		if(!_idx["Star_Color_Stage_StrengthenLv_1"].ContainsKey(key)){
			return null;
		}
		return _table[_idx["Star_Color_Stage_StrengthenLv_1"][key]];
	}

}
public class ChargingPointRow
{
	public int type;
	public int id;
	public string name;
	public int PartialActivity;
	public bool HintConfig;
	public string Des;
	public float price;
	
}
/// <summary>
/// Charging point rows indexed uniquely by type and id together.
/// </summary>
public class _ChargingPoint
{
	SheetManager.ChargingPointRow [] _table;
	Dictionary<string,Dictionary<string,int>> _idx = new Dictionary<string,Dictionary<string,int>>();
	Dictionary<string,Dictionary<string,List<int>>> _idxs = new Dictionary<string,Dictionary<string,List<int>>>();
	
	public SheetManager.ChargingPointRow[] GetAll()
	{
		return _table;
	}
	public void ReadData()
	{
		_idx.Clear();
		_idxs.Clear();
		Dictionary<string,int> bo_index0=new Dictionary<string,int>();
		_idx.Add("type_id_1",bo_index0);
		string _text = SheetManager.ReadSheetData("ChargingPoint.dat");
		if (_text == null) {
			GlobalDebug.LogError("no sheet ChargingPoint");
			return;
		} 
		StringReader _tmpstream = new StringReader (_text);
		int _num;
		_num=SheetManager.ReadInt(_tmpstream);
		_table = new SheetManager.ChargingPointRow[_num];
		for (int _idx0=0; _idx0<_table.Length; ++_idx0) {
			_table[_idx0] = new SheetManager.ChargingPointRow();
			_table[_idx0].type=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].id=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].name=SheetManager.ReadString(_tmpstream);
			_table[_idx0].PartialActivity=SheetManager.ReadInt(_tmpstream);
			// This sheet also carries a boolean and a float column, read with ReadBool and
			// ReadFloat at these positions in the row.
			_table[_idx0].HintConfig=SheetManager.ReadBool(_tmpstream);
			_table[_idx0].Des=SheetManager.ReadString(_tmpstream);
			_table[_idx0].price=SheetManager.ReadFloat(_tmpstream);
			// Type 1, id 60 → "1_60_1", so the same id may appear under different types.
			string _id0=_table[_idx0].type.ToString()+"_"+_table[_idx0].id.ToString()+"_1";
			// A repeated type and id pair stops loading at that row.
			if (bo_index0.ContainsKey(_id0)) {
				GlobalDebug.LogError("repeat idx type_id_1:"+_id0);
				return;
			}
			bo_index0.Add(_id0,_idx0);
		}
	}
	
	/// <summary>
	/// Returns the row for the type and id pair, or null.
	/// </summary>
	public SheetManager.ChargingPointRow FindBytype_id(int type,int id)
	{
		
		string key;
		key = type.ToString()+"_"+id.ToString()+"_"+1;
		if(!_idx["type_id_1"].ContainsKey(key)){
			return null;
		}
		return _table[_idx["type_id_1"][key]];
	}

}
public class GemAttributeTypeRow
{
	public int FitEquipType;
	public int Attribution;
	public int AttributeValue;
	public int AttributeQuality;
	public int star;
	
}
/// <summary>
/// Gem attribute rows with a unique index on FitEquipType alone, so the sheet may hold only one row
/// per FitEquipType value.
/// </summary>
public class _GemAttributeType
{
	SheetManager.GemAttributeTypeRow [] _table;
	Dictionary<string,Dictionary<string,int>> _idx = new Dictionary<string,Dictionary<string,int>>();
	Dictionary<string,Dictionary<string,List<int>>> _idxs = new Dictionary<string,Dictionary<string,List<int>>>();
	
	public SheetManager.GemAttributeTypeRow[] GetAll()
	{
		return _table;
	}
	public void ReadData()
	{
		_idx.Clear();
		_idxs.Clear();
		Dictionary<string,int> bo_index0=new Dictionary<string,int>();
		_idx.Add("FitEquipType_1",bo_index0);
		string _text = SheetManager.ReadSheetData("GemAttributeType.dat");
		if (_text == null) {
			GlobalDebug.LogError("no sheet GemAttributeType");
			return;
		} 
		StringReader _tmpstream = new StringReader (_text);
		int _num;
		_num=SheetManager.ReadInt(_tmpstream);
		_table = new SheetManager.GemAttributeTypeRow[_num];
		for (int _idx0=0; _idx0<_table.Length; ++_idx0) {
			_table[_idx0] = new SheetManager.GemAttributeTypeRow();
			_table[_idx0].FitEquipType=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].Attribution=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].AttributeValue=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].AttributeQuality=SheetManager.ReadInt(_tmpstream);
			_table[_idx0].star=SheetManager.ReadInt(_tmpstream);
			// FitEquipType 4 → "4_1".
			string _id0=_table[_idx0].FitEquipType.ToString()+"_1";
			// A second row with the same FitEquipType ends loading there.
			if (bo_index0.ContainsKey(_id0)) {
				GlobalDebug.LogError("repeat idx FitEquipType_1:"+_id0);
				return;
			}
			bo_index0.Add(_id0,_idx0);
		}
	}
	
	/// <summary>
	/// Returns the single row for the type, or null when it is absent.
	/// </summary>
	public SheetManager.GemAttributeTypeRow FindByFitEquipType(int FitEquipType)
	{
		
		string key;
		key = FitEquipType.ToString()+"_"+1;
		if(!_idx["FitEquipType_1"].ContainsKey(key)){
			return null;
		}
		return _table[_idx["FitEquipType_1"][key]];
	}

}
public class GemItemRow
{
	public int ID;
	public string name;
	public float Cost;
	public int type;
	public int FitEquipType;
	public int CollectionType;
	public int star_level;
	public int Attribution;
	public string SelfDescription;
	public int SkillDescription;
	public int IconNum;
	public int IconSkin;
	public int lv;
	public int AssistantStr;
	public int ready;
	public int Combination_ID;
	public int SortIndex;
	public int MaxStack;
	public string source;
	
}
public partial class _GemItem
{
	/// <summary>
	/// Gem item rows; GetAll below hands out this array reference directly.
	/// </summary>
	SheetManager.GemItemRow [] _table;
	Dictionary<string,Dictionary<string,int>> _idx = new Dictionary<string,Dictionary<string,int>>();
	Dictionary<string,Dictionary<string,List<int>>> _idxs = new Dictionary<string,Dictionary<string,List<int>>>();
	
	/// <summary>
	/// Returns the shared array, not a copy; null while no rows have been assigned.
	/// </summary>
	public SheetManager.GemItemRow[] GetAll()
	{
		return _table;
	}
}
}
