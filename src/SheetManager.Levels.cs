/*
 * Loads the Levels sheet into an array of LevelsRow and builds two indexes over it. One maps each
 * unique ID to its array position; the other groups the positions of every level that shares a
 * chapterID. FindByID returns one row or null, while FindByChapterID returns a new list, which is
 * empty when the chapter has no levels. Both finders read tables that ReadData creates, so it must
 * run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using LitJson;

public partial class SheetManager{
	public class LevelsRow
	{
			
		public int ID;
		public string levelName;
		public string image;
		public int chapterID;
		public int levelScore;
		public int unlockLevelScore;
		public int foePointQuality;
		public int type;
		public string key;
		public string loadResource;
		public string loadSceneResource;
		public string admissionBuff;
		public string fly;
		public string foe;
		public int bgMusic;
		public LevelsRow()
		{

		}

	}
	public class _Levels
	{
			
		LevelsRow[] _array;
		Dictionary<string, Dictionary<string, int>> _ID_1 = new Dictionary<string, Dictionary<string, int>>();
		Dictionary<string, Dictionary<string, List<int>>> _chapterID_2 = new Dictionary<string, Dictionary<string, List<int>>>();

		public _Levels()
		{
		}	
		
		public LevelsRow[] GetAll()
		{
			return _array;
		}			
	
		public void ReadData()
		{
	
			// Both indexes are emptied and their inner tables re-added, so a reload starts from
			// nothing.
			_ID_1.Clear();
			_chapterID_2.Clear();
			
	
			var _ID_1_Dictionary = new Dictionary<string, int>();
			_ID_1.Add ("ID_1", _ID_1_Dictionary);
			var _chapterID_2_Dictionary = new Dictionary<string, List<int>>();
			_chapterID_2.Add ("ChapterID_2", _chapterID_2_Dictionary);

			string content = ReadSheetData("Levels.dat");
			
			if( content == null ) {
				GlobalDebug.LogError("no sheet Levels");
				return;
			}
			
			StringReader sr = new StringReader(content);
	
			
			int row_count = ReadInt(sr);
			_array = new LevelsRow[row_count];
			
	
			// The reads alternate between ints and strings as each field needs, and must follow
			// the file's column order.
			for(int index = 0; index < _array.Length; index++){
				var row = new LevelsRow();
				row.ID = ReadInt(sr);
				row.levelName = ReadString(sr);
				row.image = ReadString(sr);
				row.chapterID = ReadInt(sr);
				row.levelScore = ReadInt(sr);
				row.unlockLevelScore = ReadInt(sr);
				row.foePointQuality = ReadInt(sr);
				row.type = ReadInt(sr);
				row.key = ReadString(sr);
				row.loadResource = ReadString(sr);
				row.loadSceneResource = ReadString(sr);
				row.admissionBuff = ReadString(sr);
				row.fly = ReadString(sr);
				row.foe = ReadString(sr);
				row.bgMusic = ReadInt(sr);

				_array[index] = row;
	
				// The ID check runs before the chapter grouping. A duplicate ID therefore aborts
				// before that row joins its chapter list, and all later rows are left null.
				var ID_1 = row.ID.ToString () + "_1";
				if( _ID_1[ "ID_1" ].ContainsKey(ID_1) ) {
					GlobalDebug.LogError("repeat idx ID_1:" + ID_1);
					return ;
				}
				_ID_1[ "ID_1" ].Add (ID_1, index);			
									
				// Levels at positions 0, 1 and 2 with chapterID 3 give the key "3_2" the list [0,
				// 1, 2], in file order.
				var chapterID_2 = row.chapterID.ToString () + "_2";
				if(!_chapterID_2[ "ChapterID_2" ].ContainsKey (chapterID_2) ) {
						_chapterID_2[ "ChapterID_2" ].Add (chapterID_2, new List<int> ());
				}
				_chapterID_2[ "ChapterID_2" ][chapterID_2].Add (index);
			
	
			}
	
		}
	
		public LevelsRow FindByID(int _ID)
		{
			var _ID_1_ = _ID.ToString () + "_1";
			
			if(!_ID_1[ "ID_1" ].ContainsKey (_ID_1_)) {
				return null;
			}
			
			var _array_index =_ID_1[ "ID_1" ][_ID_1_];
			
			return _array[_array_index];
	
		}
	
		/// <summary>
		/// Each call copies the rows into a new list, in the order they were indexed.
		/// </summary>
		public List<LevelsRow>  FindByChapterID(int _chapterID)
		{
			var _chapterID_2_ = _chapterID.ToString () + "_2";
			
			if(!_chapterID_2[ "ChapterID_2" ].ContainsKey (_chapterID_2_)) {
				return new List<LevelsRow>();
			}
			
			var _array_indice_list =_chapterID_2[ "ChapterID_2" ][_chapterID_2_]; 
	
			List<LevelsRow> _list = new List<LevelsRow> ();
			for(int index=0; index<_array_indice_list.Count; index++)
			{
				_list.Add (_array[_array_indice_list[index]]);
			}
			return _list;
	
		}
	

	}
}
