/*
 * Loads the LevelsStar sheet and indexes it twice: by levelID as a unique key, and by starID as a
 * grouping. FindByID takes a level ID and returns the single row with that levelID. FindByLevelID
 * builds its "_2" key from its argument, so it matches rows whose starID equals that argument.
 * ReadData must run before either finder.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using LitJson;

public partial class SheetManager{
	public class LevelsStarRow
	{
			
		public int levelID;
		public int starID;
		public int requseLandScore;
		public int score;
		public string reword;
		public LevelsStarRow()
		{

		}

	}
	public class _LevelsStar
	{
			
		LevelsStarRow[] _array;
		Dictionary<string, Dictionary<string, int>> _levelID_1 = new Dictionary<string, Dictionary<string, int>>();
		Dictionary<string, Dictionary<string, List<int>>> _starID_2 = new Dictionary<string, Dictionary<string, List<int>>>();

		public _LevelsStar()
		{
		}	
		
		public LevelsStarRow[] GetAll()
		{
			return _array;
		}			
	
		public void ReadData()
		{
	
			_levelID_1.Clear();
			_starID_2.Clear();
			
	
			var _levelID_1_Dictionary = new Dictionary<string, int>();
			_levelID_1.Add ("ID_1", _levelID_1_Dictionary);
			// The grouping table is stored under "LevelID_2" in _starID_2, and its keys are built
			// from starID.
			var _levelID_2_Dictionary = new Dictionary<string, List<int>>();
			_starID_2.Add ("LevelID_2", _levelID_2_Dictionary);

			string content = ReadSheetData("LevelsStar.dat");
			
			if( content == null ) {
				GlobalDebug.LogError("no sheet LevelsStar");
				return;
			}
			
			StringReader sr = new StringReader(content);
	
			
			int row_count = ReadInt(sr);
			_array = new LevelsStarRow[row_count];
			
	
			for(int index = 0; index < _array.Length; index++){
				var row = new LevelsStarRow();
				row.levelID = ReadInt(sr);
				row.starID = ReadInt(sr);
				row.requseLandScore = ReadInt(sr);
				row.score = ReadInt(sr);
				row.reword = ReadString(sr);

				_array[index] = row;
	
				// levelID must be unique. A second row with levelID 10 logs "repeat idx ID_1:10_1"
				// and stops the load, so each level has at most one row in this index.
				var levelID_1 = row.levelID.ToString () + "_1";
				if( _levelID_1[ "ID_1" ].ContainsKey(levelID_1) ) {
					GlobalDebug.LogError("repeat idx ID_1:" + levelID_1);
					return ;
				}
				_levelID_1[ "ID_1" ].Add (levelID_1, index);			
									
				// Rows with starID 2 collect under "2_2", and any number of rows may share a
				// starID.
				var levelID_3 = row.starID.ToString () + "_2";
				if(!_starID_2[ "LevelID_2" ].ContainsKey (levelID_3) ) {
						_starID_2[ "LevelID_2" ].Add (levelID_3, new List<int> ());
				}
				_starID_2[ "LevelID_2" ][levelID_3].Add (index);
			
	
			}
	
		}
	
		public LevelsStarRow FindByID(int _levelID)
		{
			var _levelID_1_ = _levelID.ToString () + "_1";
			
			if(!_levelID_1[ "ID_1" ].ContainsKey (_levelID_1_)) {
				return null;
			}
			
			var _array_index =_levelID_1[ "ID_1" ][_levelID_1_];
			
			return _array[_array_index];
	
		}
	
		/// <summary>
		/// For the argument 2 the key is "2_2", which returns the rows whose starID is 2, or an
		/// empty list.
		/// </summary>
		public List<LevelsStarRow>  FindByLevelID(int _levelID)
		{
			var _levelID_2_ = _levelID.ToString () + "_2";
			
			if(!_starID_2[ "LevelID_2" ].ContainsKey (_levelID_2_)) {
				return new List<LevelsStarRow>();
			}
			
			var _array_indice_list =_starID_2[ "LevelID_2" ][_levelID_2_]; 
	
			List<LevelsStarRow> _list = new List<LevelsStarRow> ();
			for(int index=0; index<_array_indice_list.Count; index++)
			{
				_list.Add (_array[_array_indice_list[index]]);
			}
			return _list;
	
		}
	

	}
}
