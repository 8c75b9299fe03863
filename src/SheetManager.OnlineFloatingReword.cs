/*
 * Loads the OnlineFloatingReword sheet into an array of OnlineFloatingRewordRow and indexes the
 * rows by ID for FindByID. levelID is kept as an int, while recompense, percent and aliveTime are
 * kept as strings. ReadData must run before FindByID, which reads the "ID_1" table that ReadData
 * creates.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using LitJson;

public partial class SheetManager{
	public class OnlineFloatingRewordRow
	{
			
		public int ID;
		public int levelID;
		public string recompense;
		public string percent;
		public string aliveTime;
		public OnlineFloatingRewordRow()
		{

		}

	}
	public class _OnlineFloatingReword
	{
			
		OnlineFloatingRewordRow[] _array;
		Dictionary<string, Dictionary<string, int>> _ID_1 = new Dictionary<string, Dictionary<string, int>>();
		Dictionary<string, Dictionary<string, List<int>>> _levelID_2 = new Dictionary<string, Dictionary<string, List<int>>>();

		public _OnlineFloatingReword()
		{
		}	
		
		public OnlineFloatingRewordRow[] GetAll()
		{
			return _array;
		}			
	
		public void ReadData()
		{
	
			// Both tables are emptied so that a reload can Add "ID_1" again.
			_ID_1.Clear();
			_levelID_2.Clear();
			
	
			var _ID_1_Dictionary = new Dictionary<string, int>();
			_ID_1.Add ("ID_1", _ID_1_Dictionary);

			string content = ReadSheetData("OnlineFloatingReword.dat");
			
			if( content == null ) {
				GlobalDebug.LogError("no sheet OnlineFloatingReword");
				return;
			}
			
			StringReader sr = new StringReader(content);
	
			
			int row_count = ReadInt(sr);
			_array = new OnlineFloatingRewordRow[row_count];
			
	
			for(int index = 0; index < _array.Length; index++){
				var row = new OnlineFloatingRewordRow();
				row.ID = ReadInt(sr);
				row.levelID = ReadInt(sr);
				row.recompense = ReadString(sr);
				row.percent = ReadString(sr);
				row.aliveTime = ReadString(sr);

				_array[index] = row;
	
				// An ID seen twice logs its "_1" key, such as "8_1", and ends the load with the
				// later rows left null.
				var ID_1 = row.ID.ToString () + "_1";
				if( _ID_1[ "ID_1" ].ContainsKey(ID_1) ) {
					GlobalDebug.LogError("repeat idx ID_1:" + ID_1);
					return ;
				}
				_ID_1[ "ID_1" ].Add (ID_1, index);			
	
			}
	
		}
	
		/// <summary>
		/// Returns null for an unknown ID rather than throwing.
		/// </summary>
		public OnlineFloatingRewordRow FindByID(int _ID)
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
