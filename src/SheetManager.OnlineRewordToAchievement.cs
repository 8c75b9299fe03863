/*
 * Turns text sheet files into in-memory tables of row objects with lookup indexes. Each ReadData
 * call fetches one .dat file through ReadSheetData, reads a row count, then reads each row's
 * fields in a fixed order with ReadInt, ReadString, ReadBool or ReadFloat. It stores row positions
 * in index dictionaries keyed by text built from column values. Unique indexes end in "_1" and map
 * a key to one position; grouped indexes end in "_2" and map a key to a list of positions.
 * ReadData must run before any Find method, because the named index tables exist only after it
 * adds them, and indexing a missing name throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public partial class SheetManager {

 	public partial class _StoreGift {

		/// <summary>
		/// Reads StoreGift.dat into mySheet and rebuilds both unique indexes. The fields are read in the
		/// order the file lays them out, so a column added to the sheet must be read at the same
		/// position here.
		/// </summary>
		public void ReadData() {
			// Both index tables are emptied first, so a second call rebuilds them from scratch.
			// Without this, Dictionary.Add would throw on the names and keys left from the
			// previous load.
			myIndex.Clear();
			myListIndex.Clear();

			// The named index tables are added before the file is checked. If StoreGift.dat is
			// missing, lookups still find empty tables and return null instead of throwing, while
			// mySheet keeps whatever it held before.
			var IDDictionary1 = new Dictionary<string, int>();
			myIndex.Add("ID_1", IDDictionary1);
			var IndexDictionary1 = new Dictionary<string, int>();
			myIndex.Add("Index_1", IndexDictionary1);
			var sheetData = ReadSheetData("StoreGift.dat");
			if (sheetData == null) {
				GlobalDebug.LogError("no sheet StoreGift");
				return;
			}
			var sr = new StringReader(sheetData);
			var dataNum = ReadInt(sr);
			// The first integer in the file is the row count, and each row then uses the next
			// fourteen values. A count of zero gives an empty array and empty indexes.
			mySheet=new StoreGiftRow[dataNum];
			for(int i=0;i<mySheet.Length;i++){
				mySheet[i]= new StoreGiftRow();
				mySheet[i].id = ReadInt(sr);
				mySheet[i].cycle = ReadString(sr);
				mySheet[i].type = ReadInt(sr);
				mySheet[i].Resource = ReadString(sr);
				mySheet[i].money_type = ReadInt(sr);
				mySheet[i].IsItem = ReadBool(sr);
				mySheet[i].IsEffective = ReadBool(sr);
				mySheet[i].cost = ReadString(sr);
				mySheet[i].gift = ReadString(sr);
				mySheet[i].Describe = ReadString(sr);
				mySheet[i].gotTime = ReadInt(sr);
				mySheet[i].compTimes = ReadInt(sr);
				mySheet[i].IsDisCount = ReadBool(sr);
				mySheet[i].giftId = ReadInt(sr);
				// The key is the id as text plus the unique suffix, so id 105 becomes "105_1". A
				// repeated id logs and ends the whole load. Rows after it stay null in mySheet,
				// and the repeated row is left out of both indexes.
				string tempIDRowsKey0 = mySheet[i].id.ToString()+"_1";
				if (myIndex["ID_1"].ContainsKey(tempIDRowsKey0)){ 
							GlobalDebug.LogError("repeat idx ID_1:"+tempIDRowsKey0); 
							return;}
				myIndex["ID_1"].Add(tempIDRowsKey0,i);
				// The type column is a second unique key. Two rows with the same type also stop
				// the load, and by then that row's ID entry has already been added.
				string tempIDRowsKey1 = mySheet[i].type.ToString()+"_1";
				if (myIndex["Index_1"].ContainsKey(tempIDRowsKey1)){ 
							GlobalDebug.LogError("repeat idx Index_1:"+tempIDRowsKey1); 
							return;}
				myIndex["Index_1"].Add(tempIDRowsKey1,i);
			}
		}

		/// <summary>
		/// Builds the same "_1" key that ReadData stored, so an id with no row returns null. The
		/// returned row is the cached object, so changes to it change the sheet for every later
		/// caller.
		/// </summary>
		public StoreGiftRow FindByID( int _ID){
		var tempIDSearchKey0 = _ID.ToString()+"_1";
		if (!myIndex["ID_1"].ContainsKey(tempIDSearchKey0)){
			return null;} 
			return mySheet[myIndex["ID_1"][tempIDSearchKey0]];
		}

		/// <summary>
		/// Searches the type column, which ReadData keeps unique. For example, _Index 3 looks up
		/// "3_1" in the Index_1 table.
		/// </summary>
		public StoreGiftRow FindByIndex( int _Index){
		var tempIDSearchKey1 = _Index.ToString()+"_1";
		if (!myIndex["Index_1"].ContainsKey(tempIDSearchKey1)){
			return null;} 
			return mySheet[myIndex["Index_1"][tempIDSearchKey1]];
		}

	}

	/// <summary>
	/// One record of OnlineReword.dat, with fields declared in the order ReadData reads them from
	/// the file.
	/// </summary>
	public class OnlineRewordRow{
		public int ID;
		public int SpaceTime;
		public string RewardList;
		public string RewardText;
		public string RewardDetail;
		public string ItemID;
		public string Type;
		public string Count;
	}

	/// <summary>
	/// Loads OnlineReword.dat into data, using a single unique index on ID.
	/// </summary>
	public class _OnlineReword {
		private OnlineRewordRow[] data;
		/// <summary>
		/// IDData maps an index name to a table of key → one row position, for unique columns.
		/// IndexData maps an index name to a table of key → list of row positions, for columns
		/// whose values may repeat.
		/// </summary>
		readonly Dictionary<string, Dictionary<string, int>> IDData = new Dictionary<string, Dictionary<string, int>>();
		readonly Dictionary<string, Dictionary<string, List<int>>> IndexData = new Dictionary<string, Dictionary<string, List<int>>>();

		/// <summary>
		/// Returns the array itself, not a copy. It is null until a ReadData call gets past the
		/// missing-file check.
		/// </summary>
		public OnlineRewordRow[] GetAll(){
			 return data;
		}

		public void ReadData() {
			IDData.Clear();
			IndexData.Clear();

			// Only the unique ID_1 table is set up; IndexData stays empty for this sheet.
			var IDDictionary1 = new Dictionary<string, int>();
			IDData.Add("ID_1", IDDictionary1);
			var sheetData = ReadSheetData("OnlineReword.dat");
			if (sheetData == null) {
				GlobalDebug.LogError("no sheet OnlineReword");
				return;
			}
			var sr = new StringReader(sheetData);
			var dataNum = ReadInt(sr);
			data=new OnlineRewordRow[dataNum];
			for(int i=0;i<data.Length;i++){
				data[i]= new OnlineRewordRow();
				data[i].ID = ReadInt(sr);
				data[i].SpaceTime = ReadInt(sr);
				data[i].RewardList = ReadString(sr);
				data[i].RewardText = ReadString(sr);
				data[i].RewardDetail = ReadString(sr);
				data[i].ItemID = ReadString(sr);
				data[i].Type = ReadString(sr);
				data[i].Count = ReadString(sr);
				// ID 12 becomes key "12_1". A duplicate ID logs and stops reading, so later slots
				// of data stay null and GetAll returns them as null.
				string tempIDRowsKey0 = data[i].ID.ToString()+"_1";
				if (IDData["ID_1"].ContainsKey(tempIDRowsKey0)){ 
							GlobalDebug.LogError("repeat idx ID_1:"+tempIDRowsKey0); 
							return;}
				IDData["ID_1"].Add(tempIDRowsKey0,i);
			}
		}

		/// <summary>
		/// Returns null when no row has this ID, and also when the file was missing, because ID_1
		/// then exists but is empty.
		/// </summary>
		public OnlineRewordRow FindByID( int _ID){
		var tempIDSearchKey0 = _ID.ToString()+"_1";
		if (!IDData["ID_1"].ContainsKey(tempIDSearchKey0)){
			return null;} 
			return data[IDData["ID_1"][tempIDSearchKey0]];
		}

	}

	public class ScenePrefabsRow{
		public int ID;
		public string ScenePrefabs;
	}

	/// <summary>
	/// Loads ScenePrefabs.dat, where ID is a grouped index, so several rows may share one ID
	/// without stopping the load.
	/// </summary>
	public class _ScenePrefabs {
		private ScenePrefabsRow[] data;
		readonly Dictionary<string, Dictionary<string, int>> IDData = new Dictionary<string, Dictionary<string, int>>();
		readonly Dictionary<string, Dictionary<string, List<int>>> IndexData = new Dictionary<string, Dictionary<string, List<int>>>();

		public ScenePrefabsRow[] GetAll(){
			 return data;
		}

		public void ReadData() {
			IDData.Clear();
			IndexData.Clear();

			// Only the grouped ID_2 table is added here. IDData is cleared but gets no tables for
			// this sheet.
			var IDDictionary2 = new Dictionary<string, List<int>>();
			IndexData.Add("ID_2", IDDictionary2);
			var sheetData = ReadSheetData("ScenePrefabs.dat");
			if (sheetData == null) {
				GlobalDebug.LogError("no sheet ScenePrefabs");
				return;
			}
			var sr = new StringReader(sheetData);
			var dataNum = ReadInt(sr);
			data=new ScenePrefabsRow[dataNum];
			for(int i=0;i<data.Length;i++){
				data[i]= new ScenePrefabsRow();
				data[i].ID = ReadInt(sr);
				data[i].ScenePrefabs = ReadString(sr);
				// ID 7 becomes "7_2". The first row with that key creates its list, and each later
				// row appends its position, so the list keeps the rows in file order.
				string tempIDRowsKey0 = data[i].ID.ToString()+"_2";
				if (!IndexData["ID_2"].ContainsKey(tempIDRowsKey0)){
					IndexData["ID_2"].Add(tempIDRowsKey0,new List<int>());
					}
				IndexData["ID_2"][tempIDRowsKey0].Add(i);
			}
		}

		/// <summary>
		/// Returns a new list on each call and an empty list rather than null on a miss. The list
		/// can be changed freely, but the rows in it are the shared cached objects.
		/// </summary>
		public List<ScenePrefabsRow> FindByID( int _ID){
		var tempIDSearchKey0 = _ID.ToString()+"_2";
		if (!IndexData["ID_2"].ContainsKey(tempIDSearchKey0)){
			return new List<ScenePrefabsRow>();} 
			var idList0 = IndexData["ID_2"][tempIDSearchKey0];
			var idRowList0 = new List<ScenePrefabsRow>();
			for(int i=0;i<idList0.Count;i++){
				idRowList0.Add(data[idList0[i]]);
			}
			return idRowList0;
		}

	}

	public class CHNToEngRow{
		public string codeStr;
		public string valueStr;
	}

	/// <summary>
	/// Loads CHNToEng.dat as pairs of strings, indexed uniquely by codeStr.
	/// </summary>
	public class _CHNToEng {
		private CHNToEngRow[] data;
		readonly Dictionary<string, Dictionary<string, int>> IDData = new Dictionary<string, Dictionary<string, int>>();
		readonly Dictionary<string, Dictionary<string, List<int>>> IndexData = new Dictionary<string, Dictionary<string, List<int>>>();

		public CHNToEngRow[] GetAll(){
			 return data;
		}

		public void ReadData() {
			IDData.Clear();
			IndexData.Clear();

			// The unique table is named after the string column. A code that appears twice stops
			// the load the same way as an integer ID.
			var IDDictionary1 = new Dictionary<string, int>();
			IDData.Add("codeStr_1", IDDictionary1);
			var sheetData = ReadSheetData("CHNToEng.dat");
			if (sheetData == null) {
				GlobalDebug.LogError("no sheet CHNToEng");
				return;
			}
			var sr = new StringReader(sheetData);
			var dataNum = ReadInt(sr);
			data=new CHNToEngRow[dataNum];
			for(int i=0;i<data.Length;i++){
				data[i]= new CHNToEngRow();
				data[i].codeStr = ReadString(sr);
				data[i].valueStr = ReadString(sr);
				// A code "abc" becomes key "abc_1". The dictionary uses the default string
				// comparer, so matching is exact and case-sensitive.
				string tempIDRowsKey0 = data[i].codeStr.ToString()+"_1";
				if (IDData["codeStr_1"].ContainsKey(tempIDRowsKey0)){ 
							GlobalDebug.LogError("repeat idx codeStr_1:"+tempIDRowsKey0); 
							return;}
				IDData["codeStr_1"].Add(tempIDRowsKey0,i);
			}
		}

		/// <summary>
		/// _codeStr must not be null, because calling ToString on a null string throws
		/// NullReferenceException before the lookup runs.
		/// </summary>
		public CHNToEngRow FindBycodeStr( string _codeStr){
		var tempIDSearchKey0 = _codeStr.ToString()+"_1";
		if (!IDData["codeStr_1"].ContainsKey(tempIDSearchKey0)){
			return null;} 
			return data[IDData["codeStr_1"][tempIDSearchKey0]];
		}

	}

	public class RewardListRow{
		public int ListID;
		public int ListType;
		public int RewardType;
		public int RewardID;
		public int RewardNum;
		public int Weight;
	}

	/// <summary>
	/// Loads RewardList.dat, where every index is grouped. One reward list spans many rows, and the
	/// four indexes narrow the lookup by list type, reward type, or both.
	/// </summary>
	public class _RewardList {
		private RewardListRow[] data;
		readonly Dictionary<string, Dictionary<string, int>> IDData = new Dictionary<string, Dictionary<string, int>>();
		readonly Dictionary<string, Dictionary<string, List<int>>> IndexData = new Dictionary<string, Dictionary<string, List<int>>>();

		public RewardListRow[] GetAll(){
			 return data;
		}

		public void ReadData() {
			IDData.Clear();
			IndexData.Clear();

			// All four tables are grouped, so no combination of column values stops the load.
			var IDDictionary2 = new Dictionary<string, List<int>>();
			IndexData.Add("ID_2", IDDictionary2);
			var IDDictionary3 = new Dictionary<string, List<int>>();
			IndexData.Add("ID_ListType_2", IDDictionary3);
			var IDDictionary4 = new Dictionary<string, List<int>>();
			IndexData.Add("ID_ListType_RewardType_2", IDDictionary4);
			var IDDictionary5 = new Dictionary<string, List<int>>();
			IndexData.Add("ID_RewardType_2", IDDictionary5);
			var sheetData = ReadSheetData("RewardList.dat");
			if (sheetData == null) {
				GlobalDebug.LogError("no sheet RewardList");
				return;
			}
			var sr = new StringReader(sheetData);
			var dataNum = ReadInt(sr);
			data=new RewardListRow[dataNum];
			for(int i=0;i<data.Length;i++){
				data[i]= new RewardListRow();
				data[i].ListID = ReadInt(sr);
				data[i].ListType = ReadInt(sr);
				data[i].RewardType = ReadInt(sr);
				data[i].RewardID = ReadInt(sr);
				data[i].RewardNum = ReadInt(sr);
				data[i].Weight = ReadInt(sr);
				// The tables called "ID" are keyed on ListID. Every row with ListID 3 goes into
				// the "3_2" list.
				string tempIDRowsKey0 = data[i].ListID.ToString()+"_2";
				if (!IndexData["ID_2"].ContainsKey(tempIDRowsKey0)){
					IndexData["ID_2"].Add(tempIDRowsKey0,new List<int>());
					}
				IndexData["ID_2"][tempIDRowsKey0].Add(i);
				// With ListID 3 and ListType 2, the key is "3_2_2". Every row is added to all four
				// tables, each under its own combination of columns.
				string tempIDRowsKey1 = data[i].ListID.ToString()+"_"+data[i].ListType.ToString()+"_2";
				if (!IndexData["ID_ListType_2"].ContainsKey(tempIDRowsKey1)){
					IndexData["ID_ListType_2"].Add(tempIDRowsKey1,new List<int>());
					}
				IndexData["ID_ListType_2"][tempIDRowsKey1].Add(i);
				// With ListID 3, ListType 2 and RewardType 1, the key is "3_2_1_2".
				string tempIDRowsKey2 = data[i].ListID.ToString()+"_"+data[i].ListType.ToString()+"_"+data[i].RewardType.ToString()+"_2";
				if (!IndexData["ID_ListType_RewardType_2"].ContainsKey(tempIDRowsKey2)){
					IndexData["ID_ListType_RewardType_2"].Add(tempIDRowsKey2,new List<int>());
					}
				IndexData["ID_ListType_RewardType_2"][tempIDRowsKey2].Add(i);
				// With ListID 3 and RewardType 1, the key is "3_1_2". This is the same text a
				// ListID 3, ListType 1 row gets in ID_ListType_2, but each index has its own
				// dictionary, so the two never mix.
				string tempIDRowsKey3 = data[i].ListID.ToString()+"_"+data[i].RewardType.ToString()+"_2";
				if (!IndexData["ID_RewardType_2"].ContainsKey(tempIDRowsKey3)){
					IndexData["ID_RewardType_2"].Add(tempIDRowsKey3,new List<int>());
					}
				IndexData["ID_RewardType_2"][tempIDRowsKey3].Add(i);
			}
		}

		/// <summary>
		/// _ID is matched against ListID. The result holds every reward row of that list in file
		/// order, or an empty list.
		/// </summary>
		public List<RewardListRow> FindByID( int _ID){
		var tempIDSearchKey0 = _ID.ToString()+"_2";
		if (!IndexData["ID_2"].ContainsKey(tempIDSearchKey0)){
			return new List<RewardListRow>();} 
			var idList0 = IndexData["ID_2"][tempIDSearchKey0];
			var idRowList0 = new List<RewardListRow>();
			for(int i=0;i<idList0.Count;i++){
				idRowList0.Add(data[idList0[i]]);
			}
			return idRowList0;
		}

		/// <summary>
		/// Both values must match exactly. The key is built in the same order as ReadData builds
		/// it, with ListID first and then ListType.
		/// </summary>
		public List<RewardListRow> FindByID_ListType( int _ID , int _ListType){
		var tempIDSearchKey0 = _ID.ToString()+"_"+_ListType.ToString()+"_2";
		if (!IndexData["ID_ListType_2"].ContainsKey(tempIDSearchKey0)){
			return new List<RewardListRow>();} 
			var idList0 = IndexData["ID_ListType_2"][tempIDSearchKey0];
			var idRowList0 = new List<RewardListRow>();
			for(int i=0;i<idList0.Count;i++){
				idRowList0.Add(data[idList0[i]]);
			}
			return idRowList0;
		}

		/// <summary>
		/// The narrowest lookup, where all three columns must match. The key order is ListID,
		/// ListType, RewardType, as in ReadData.
		/// </summary>
		public List<RewardListRow> FindByID_ListType_RewardType( int _ID , int _ListType , int _RewardType){
		var tempIDSearchKey0 = _ID.ToString()+"_"+_ListType.ToString()+"_"+_RewardType.ToString()+"_2";
		if (!IndexData["ID_ListType_RewardType_2"].ContainsKey(tempIDSearchKey0)){
			return new List<RewardListRow>();} 
			var idList0 = IndexData["ID_ListType_RewardType_2"][tempIDSearchKey0];
			var idRowList0 = new List<RewardListRow>();
			for(int i=0;i<idList0.Count;i++){
				idRowList0.Add(data[idList0[i]]);
			}
			return idRowList0;
		}

		/// <summary>
		/// Matches ListID and RewardType with any ListType. The key has only two parts, so it is
		/// looked up in its own table.
		/// </summary>
		public List<RewardListRow> FindByID_RewardType( int _ID , int _RewardType){
		var tempIDSearchKey0 = _ID.ToString()+"_"+_RewardType.ToString()+"_2";
		if (!IndexData["ID_RewardType_2"].ContainsKey(tempIDSearchKey0)){
			return new List<RewardListRow>();} 
			var idList0 = IndexData["ID_RewardType_2"][tempIDSearchKey0];
			var idRowList0 = new List<RewardListRow>();
			for(int i=0;i<idList0.Count;i++){
				idRowList0.Add(data[idList0[i]]);
			}
			return idRowList0;
		}

	}

	public class LoadingTipsRow{
		public int ID;
		public int LevelLimit;
		public string LoadingTipsText;
	}

	/// <summary>
	/// Loads LoadingTips.dat with a unique ID index and a grouped index on LevelLimit.
	/// </summary>
	public class _LoadingTips {
		private LoadingTipsRow[] data;
		readonly Dictionary<string, Dictionary<string, int>> IDData = new Dictionary<string, Dictionary<string, int>>();
		readonly Dictionary<string, Dictionary<string, List<int>>> IndexData = new Dictionary<string, Dictionary<string, List<int>>>();

		public LoadingTipsRow[] GetAll(){
			 return data;
		}

		public void ReadData() {
			IDData.Clear();
			IndexData.Clear();

			var IDDictionary1 = new Dictionary<string, int>();
			IDData.Add("ID_1", IDDictionary1);
			var IndexDictionary2 = new Dictionary<string, List<int>>();
			IndexData.Add("LevelLimit_2", IndexDictionary2);
			var sheetData = ReadSheetData("LoadingTips.dat");
			if (sheetData == null) {
				GlobalDebug.LogError("no sheet LoadingTips");
				return;
			}
			var sr = new StringReader(sheetData);
			var dataNum = ReadInt(sr);
			data=new LoadingTipsRow[dataNum];
			for(int i=0;i<data.Length;i++){
				data[i]= new LoadingTipsRow();
				data[i].ID = ReadInt(sr);
				data[i].LevelLimit = ReadInt(sr);
				data[i].LoadingTipsText = ReadString(sr);
				// A repeated ID stops the load before that row is added to the LevelLimit table.
				string tempIDRowsKey0 = data[i].ID.ToString()+"_1";
				if (IDData["ID_1"].ContainsKey(tempIDRowsKey0)){ 
							GlobalDebug.LogError("repeat idx ID_1:"+tempIDRowsKey0); 
							return;}
				IDData["ID_1"].Add(tempIDRowsKey0,i);
				// Many tips may share one LevelLimit. LevelLimit 10 becomes "10_2", and the list
				// collects every such row.
				string tempIDRowsKey1 = data[i].LevelLimit.ToString()+"_2";
				if (!IndexData["LevelLimit_2"].ContainsKey(tempIDRowsKey1)){
					IndexData["LevelLimit_2"].Add(tempIDRowsKey1,new List<int>());
					}
				IndexData["LevelLimit_2"][tempIDRowsKey1].Add(i);
			}
		}

		public LoadingTipsRow FindByID( int _ID){
		var tempIDSearchKey0 = _ID.ToString()+"_1";
		if (!IDData["ID_1"].ContainsKey(tempIDSearchKey0)){
			return null;} 
			return data[IDData["ID_1"][tempIDSearchKey0]];
		}

		/// <summary>
		/// Matches the LevelLimit value exactly, not as a range. Rows stored under 10 are not
		/// returned for 12.
		/// </summary>
		public List<LoadingTipsRow> FindByLevelLimit( int _LevelLimit){
		var tempIDSearchKey0 = _LevelLimit.ToString()+"_2";
		if (!IndexData["LevelLimit_2"].ContainsKey(tempIDSearchKey0)){
			return new List<LoadingTipsRow>();} 
			var idList0 = IndexData["LevelLimit_2"][tempIDSearchKey0];
			var idRowList0 = new List<LoadingTipsRow>();
			for(int i=0;i<idList0.Count;i++){
				idRowList0.Add(data[idList0[i]]);
			}
			return idRowList0;
		}

	}

	public class HelpRow{
		public int ID;
		public int QAGroupIndex;
		public string QA;
		public string Answer;
		public string Detail;
	}

	/// <summary>
	/// Loads Help.dat with a unique ID index and a grouped index by QAGroupIndex.
	/// </summary>
	public class _Help {
		private HelpRow[] data;
		readonly Dictionary<string, Dictionary<string, int>> IDData = new Dictionary<string, Dictionary<string, int>>();
		readonly Dictionary<string, Dictionary<string, List<int>>> IndexData = new Dictionary<string, Dictionary<string, List<int>>>();

		public HelpRow[] GetAll(){
			 return data;
		}

		public void ReadData() {
			IDData.Clear();
			IndexData.Clear();

			var IDDictionary1 = new Dictionary<string, int>();
			IDData.Add("ID_1", IDDictionary1);
			var IndexDictionary2 = new Dictionary<string, List<int>>();
			IndexData.Add("QAGroupIndex_2", IndexDictionary2);
			var sheetData = ReadSheetData("Help.dat");
			if (sheetData == null) {
				GlobalDebug.LogError("no sheet Help");
				return;
			}
			var sr = new StringReader(sheetData);
			var dataNum = ReadInt(sr);
			data=new HelpRow[dataNum];
			for(int i=0;i<data.Length;i++){
				data[i]= new HelpRow();
				data[i].ID = ReadInt(sr);
				data[i].QAGroupIndex = ReadInt(sr);
				data[i].QA = ReadString(sr);
				data[i].Answer = ReadString(sr);
				data[i].Detail = ReadString(sr);
				// A repeated ID logs and ends the load, leaving the rest of data null and that row
				// out of the QAGroupIndex table.
				string tempIDRowsKey0 = data[i].ID.ToString()+"_1";
				if (IDData["ID_1"].ContainsKey(tempIDRowsKey0)){ 
							GlobalDebug.LogError("repeat idx ID_1:"+tempIDRowsKey0); 
							return;}
				IDData["ID_1"].Add(tempIDRowsKey0,i);
				// Rows are added to their group in file order, and that is the order
				// FindByQAGroupIndex returns them.
				string tempIDRowsKey1 = data[i].QAGroupIndex.ToString()+"_2";
				if (!IndexData["QAGroupIndex_2"].ContainsKey(tempIDRowsKey1)){
					IndexData["QAGroupIndex_2"].Add(tempIDRowsKey1,new List<int>());
					}
				IndexData["QAGroupIndex_2"][tempIDRowsKey1].Add(i);
			}
		}

		public HelpRow FindByID( int _ID){
		var tempIDSearchKey0 = _ID.ToString()+"_1";
		if (!IDData["ID_1"].ContainsKey(tempIDSearchKey0)){
			return null;} 
			return data[IDData["ID_1"][tempIDSearchKey0]];
		}

		/// <summary>
		/// Returns every help row of one group, or an empty list if the group has no rows.
		/// </summary>
		public List<HelpRow> FindByQAGroupIndex( int _QAGroupIndex){
		var tempIDSearchKey0 = _QAGroupIndex.ToString()+"_2";
		if (!IndexData["QAGroupIndex_2"].ContainsKey(tempIDSearchKey0)){
			return new List<HelpRow>();} 
			var idList0 = IndexData["QAGroupIndex_2"][tempIDSearchKey0];
			var idRowList0 = new List<HelpRow>();
			for(int i=0;i<idList0.Count;i++){
				idRowList0.Add(data[idList0[i]]);
			}
			return idRowList0;
		}

	}

	public class GuideRow{
		public int GroupIndex;
		public int Step;
		public string HighlightUIName;
		public string ScreenText;
		public int ScreenHelp;
		public bool Force;
		public string DetailPanelType;
		public string BlockStartPosition;
		public string BlockEndPosition;
		public string JumpTo;
		public bool IsOver;
	}

	/// <summary>
	/// Loads Guide.dat with one grouped index whose key is built from GroupIndex.
	/// </summary>
	public class _Guide {
		private GuideRow[] data;
		readonly Dictionary<string, Dictionary<string, int>> IDData = new Dictionary<string, Dictionary<string, int>>();
		readonly Dictionary<string, Dictionary<string, List<int>>> IndexData = new Dictionary<string, Dictionary<string, List<int>>>();

		public GuideRow[] GetAll(){
			 return data;
		}

		public void ReadData() {
			IDData.Clear();
			IndexData.Clear();

			var IDDictionary2 = new Dictionary<string, List<int>>();
			// There is no unique table, so several rows may share a GroupIndex and Step without
			// stopping the load.
			IndexData.Add("GroupStep_2", IDDictionary2);
			var sheetData = ReadSheetData("Guide.dat");
			if (sheetData == null) {
				GlobalDebug.LogError("no sheet Guide");
				return;
			}
			var sr = new StringReader(sheetData);
			var dataNum = ReadInt(sr);
			data=new GuideRow[dataNum];
			for(int i=0;i<data.Length;i++){
				data[i]= new GuideRow();
				data[i].GroupIndex = ReadInt(sr);
				data[i].Step = ReadInt(sr);
				data[i].HighlightUIName = ReadString(sr);
				data[i].ScreenText = ReadString(sr);
				data[i].ScreenHelp = ReadInt(sr);
				data[i].Force = ReadBool(sr);
				data[i].DetailPanelType = ReadString(sr);
				data[i].BlockStartPosition = ReadString(sr);
				data[i].BlockEndPosition = ReadString(sr);
				data[i].JumpTo = ReadString(sr);
				data[i].IsOver = ReadBool(sr);
				// Only GroupIndex goes into the key; Step is not part of it. Group 4 becomes
				// "4_2", and all of that group's rows collect under it.
				string tempIDRowsKey0 = data[i].GroupIndex.ToString()+"_2";
				if (!IndexData["GroupStep_2"].ContainsKey(tempIDRowsKey0)){
					IndexData["GroupStep_2"].Add(tempIDRowsKey0,new List<int>());
					}
				IndexData["GroupStep_2"][tempIDRowsKey0].Add(i);
			}
		}

		/// <summary>
		/// The argument is compared with GroupIndex. The rows come back in file order and are not
		/// sorted by Step.
		/// </summary>
		public List<GuideRow> FindByGroupStep( int _GroupStep){
		var tempIDSearchKey0 = _GroupStep.ToString()+"_2";
		if (!IndexData["GroupStep_2"].ContainsKey(tempIDSearchKey0)){
			return new List<GuideRow>();} 
			var idList0 = IndexData["GroupStep_2"][tempIDSearchKey0];
			var idRowList0 = new List<GuideRow>();
			for(int i=0;i<idList0.Count;i++){
				idRowList0.Add(data[idList0[i]]);
			}
			return idRowList0;
		}

	}

	public class EnemyPropRow{
		public int ID;
		public string Title;
		public int RewardListID;
		public int BaseWorth;
		public int BaseDropID;
		public int BaseDirectDamage;
		public int BaseHP;
		public int BaseMove;
		public float BaseMoveGain;
		public int BaseMoveLimit;
		public float BaseLimit;
		public int BaseAttack;
		public float BaseAttackGain;
		public int BaseDefence;
		public float BaseDefenceGain;
		public string LifeTime_Way;
		public string StartUp_Way;
		public int Trigger_Gain_Count;
		public int bloodBottleDropId;
		public int bloodBottleDropMaxLevel;
		public float hit;
		public float dog;
		public float ct;
		public float kb;
	}

	/// <summary>
	/// Loads EnemyProp.dat with a unique ID index over a wide row of stat columns.
	/// </summary>
	public class _EnemyProp {
		private EnemyPropRow[] data;
		readonly Dictionary<string, Dictionary<string, int>> IDData = new Dictionary<string, Dictionary<string, int>>();
		readonly Dictionary<string, Dictionary<string, List<int>>> IndexData = new Dictionary<string, Dictionary<string, List<int>>>();

		public EnemyPropRow[] GetAll(){
			 return data;
		}

		public void ReadData() {
			IDData.Clear();
			IndexData.Clear();

			var IDDictionary1 = new Dictionary<string, int>();
			IDData.Add("ID_1", IDDictionary1);
			var sheetData = ReadSheetData("EnemyProp.dat");
			if (sheetData == null) {
				GlobalDebug.LogError("no sheet EnemyProp");
				return;
			}
			var sr = new StringReader(sheetData);
			var dataNum = ReadInt(sr);
			data=new EnemyPropRow[dataNum];
			for(int i=0;i<data.Length;i++){
				data[i]= new EnemyPropRow();
				data[i].ID = ReadInt(sr);
				data[i].Title = ReadString(sr);
				data[i].RewardListID = ReadInt(sr);
				data[i].BaseWorth = ReadInt(sr);
				data[i].BaseDropID = ReadInt(sr);
				data[i].BaseDirectDamage = ReadInt(sr);
				data[i].BaseHP = ReadInt(sr);
				data[i].BaseMove = ReadInt(sr);
				// Integer, float and string columns are mixed in the file. Each read must use the
				// reader for the column's type, or every later field in the row shifts.
				data[i].BaseMoveGain = ReadFloat(sr);
				data[i].BaseMoveLimit = ReadInt(sr);
				data[i].BaseLimit = ReadFloat(sr);
				data[i].BaseAttack = ReadInt(sr);
				data[i].BaseAttackGain = ReadFloat(sr);
				data[i].BaseDefence = ReadInt(sr);
				data[i].BaseDefenceGain = ReadFloat(sr);
				data[i].LifeTime_Way = ReadString(sr);
				data[i].StartUp_Way = ReadString(sr);
				data[i].Trigger_Gain_Count = ReadInt(sr);
				data[i].bloodBottleDropId = ReadInt(sr);
				data[i].bloodBottleDropMaxLevel = ReadInt(sr);
				data[i].hit = ReadFloat(sr);
				data[i].dog = ReadFloat(sr);
				data[i].ct = ReadFloat(sr);
				data[i].kb = ReadFloat(sr);
				// A repeated enemy ID logs and stops reading, so enemies further down the file are
				// never indexed.
				string tempIDRowsKey0 = data[i].ID.ToString()+"_1";
				if (IDData["ID_1"].ContainsKey(tempIDRowsKey0)){ 
							GlobalDebug.LogError("repeat idx ID_1:"+tempIDRowsKey0); 
							return;}
				IDData["ID_1"].Add(tempIDRowsKey0,i);
			}
		}

		/// <summary>
		/// Returns null for an unknown ID. Otherwise it returns the shared row object.
		/// </summary>
		public EnemyPropRow FindByID( int _ID){
		var tempIDSearchKey0 = _ID.ToString()+"_1";
		if (!IDData["ID_1"].ContainsKey(tempIDSearchKey0)){
			return null;} 
			return data[IDData["ID_1"][tempIDSearchKey0]];
		}

	}

	/// <summary>
	/// Here RewardListID is held as a string, while EnemyPropRow stores its RewardListID as an int.
	/// </summary>
	public class AchievementRow{
		public int ID;
		public int isSingle;
		public int MissionLimit;
		public string LimitKeyID;
		public string MissionName;
		public string RewardListID;
		public string MissionDescribe;
		public string MissionIcon;
	}

	public partial class _Achievement {
		private AchievementRow[] data;
		readonly Dictionary<string, Dictionary<string, int>> IDData = new Dictionary<string, Dictionary<string, int>>();
		readonly Dictionary<string, Dictionary<string, List<int>>> IndexData = new Dictionary<string, Dictionary<string, List<int>>>();

		/// <summary>
		/// Returns the data array itself, not a copy, so callers see and can alter the cached rows.
		/// </summary>
		public AchievementRow[] GetAll(){
			 return data;
		}
	}

}
