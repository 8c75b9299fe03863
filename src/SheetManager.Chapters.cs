/*
 * Loads the chapter sheet into an array of ChaptersRow and builds a lookup from each row's ID to
 * its array position. ReadData must run before FindByID, because the inner "ID_1" table is only
 * created there; GetAll then returns the loaded rows in file order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using LitJson;

public partial class SheetManager{
	public class ChaptersRow
	{
			
		public int ID;
		public string chapterName;
		public int unlockChapterScore;
		public int bossIsLand;
		public int sceneID;
		public int PatenteID;
		public ChaptersRow()
		{

		}

	}
	public class _Chapters
	{
			
		ChaptersRow[] _array;
		Dictionary<string, Dictionary<string, int>> _ID_1 = new Dictionary<string, Dictionary<string, int>>();
		Dictionary<string, Dictionary<string, List<int>>> _sceneID_2 = new Dictionary<string, Dictionary<string, List<int>>>();

		public _Chapters()
		{
		}	
		
		public ChaptersRow[] GetAll()
		{
			return _array;
		}			
	
		public void ReadData()
		{
	
			// Clearing and then re-adding the inner table lets ReadData be called again without
			// Add throwing on an existing "ID_1" key.
			_ID_1.Clear();
			_sceneID_2.Clear();
			
	
			var _ID_1_Dictionary = new Dictionary<string, int>();
			_ID_1.Add ("ID_1", _ID_1_Dictionary);

			string content = ReadSheetData("Chapters.dat");
			
			if( content == null ) {
				GlobalDebug.LogError("no sheet Chapters");
				return;
			}
			
			StringReader sr = new StringReader(content);
	
			
			int row_count = ReadInt(sr);
			_array = new ChaptersRow[row_count];
			
	
			for(int index = 0; index < _array.Length; index++){
				var row = new ChaptersRow();
				row.ID = ReadInt(sr);
				row.chapterName = ReadString(sr);
				row.unlockChapterScore = ReadInt(sr);
				row.bossIsLand = ReadInt(sr);
				row.sceneID = ReadInt(sr);
				row.PatenteID = ReadInt(sr);

				_array[index] = row;
	
				// A duplicate ID logs an error and stops loading, so the later array slots stay
				// null and are not indexed.
				var ID_1 = row.ID.ToString () + "_1";
				if( _ID_1[ "ID_1" ].ContainsKey(ID_1) ) {
					GlobalDebug.LogError("repeat idx ID_1:" + ID_1);
					return ;
				}
				_ID_1[ "ID_1" ].Add (ID_1, index);			
	
			}
	
		}
	
		public ChaptersRow FindByID(int _ID)
		{
			// For ID 7 the key is "7_1"; an ID that is not in the sheet returns null rather than
			// throwing.
			var _ID_1_ = _ID.ToString () + "_1";
			
			if(!_ID_1[ "ID_1" ].ContainsKey (_ID_1_)) {
				return null;
			}
			
			var _array_index =_ID_1[ "ID_1" ][_ID_1_];
			
			return _array[_array_index];
	
		}
	

	}
}
