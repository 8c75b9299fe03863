/*
 * Loads the LevelRewordBox sheet into an array of LevelRewordBoxRow, keeping the columns after ID
 * and boxLevel as raw strings, and indexes the rows by ID. FindByID depends on ReadData having
 * built the "ID_1" table; before that, its dictionary lookup throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using LitJson;

public partial class SheetManager{
	public class LevelRewordBoxRow
	{
			
		public int ID;
		public int boxLevel;
		public string action;
		public string point;
		public string img;
		public string itemID;
		public string type;
		public string count;
		public LevelRewordBoxRow()
		{

		}

	}
	public class _LevelRewordBox
	{
			
		LevelRewordBoxRow[] _array;
		Dictionary<string, Dictionary<string, int>> _ID_1 = new Dictionary<string, Dictionary<string, int>>();
		Dictionary<string, Dictionary<string, List<int>>> _boxLevel_2 = new Dictionary<string, Dictionary<string, List<int>>>();

		public _LevelRewordBox()
		{
		}	
		
		public LevelRewordBoxRow[] GetAll()
		{
			return _array;
		}			
	
		public void ReadData()
		{
	
			// Emptying both outer tables first lets ReadData reload the sheet without Add failing
			// on the existing "ID_1" entry.
			_ID_1.Clear();
			_boxLevel_2.Clear();
			
	
			var _ID_1_Dictionary = new Dictionary<string, int>();
			_ID_1.Add ("ID_1", _ID_1_Dictionary);

			string content = ReadSheetData("LevelRewordBox.dat");
			
			// If the sheet is missing, the fresh "ID_1" table stays empty, so FindByID returns
			// null for every ID.
			if( content == null ) {
				GlobalDebug.LogError("no sheet LevelRewordBox");
				return;
			}
			
			StringReader sr = new StringReader(content);
	
			
			int row_count = ReadInt(sr);
			_array = new LevelRewordBoxRow[row_count];
			
	
			// Columns are read as ID, boxLevel, then action, point, img, itemID, type and count strings. The order must
			// match the file.
			for(int index = 0; index < _array.Length; index++){
				var row = new LevelRewordBoxRow();
				row.ID = ReadInt(sr);
				row.boxLevel = ReadInt(sr);
				row.action = ReadString(sr);
				row.point = ReadString(sr);
				row.img = ReadString(sr);
				row.itemID = ReadString(sr);
				row.type = ReadString(sr);
				row.count = ReadString(sr);

				_array[index] = row;
	
				// For ID 4 the key is "4_1". A duplicate stops the load, so the rows after it
				// remain null and unindexed.
				var ID_1 = row.ID.ToString () + "_1";
				if( _ID_1[ "ID_1" ].ContainsKey(ID_1) ) {
					GlobalDebug.LogError("repeat idx ID_1:" + ID_1);
					return ;
				}
				_ID_1[ "ID_1" ].Add (ID_1, index);			
	
			}
	
		}
	
		public LevelRewordBoxRow FindByID(int _ID)
		{
			var _ID_1_ = _ID.ToString () + "_1";
			
			if(!_ID_1[ "ID_1" ].ContainsKey (_ID_1_)) {
				return null;
			}
			
			var _array_index =_ID_1[ "ID_1" ][_ID_1_];
			
			return _array[_array_index];
	
		}
	

	}
}
