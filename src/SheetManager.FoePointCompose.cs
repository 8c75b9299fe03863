/*
 * Loads the FoePointCompose sheet into an array of FoePointComposeRow and indexes the rows by ID,
 * so FindByID returns one row per ID. ReadData must be called before FindByID, which reads the
 * inner "ID_1" table created there.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using LitJson;

public partial class SheetManager{
	public class FoePointComposeRow
	{
			
		public int ID;
		public string changeName;
		public string changeClassName;
		public int smokeLocalX;
		public int changeDelay;
		public int changeDestroyTime;
		public FoePointComposeRow()
		{

		}

	}
	public class _FoePointCompose
	{
			
		FoePointComposeRow[] _array;
		Dictionary<string, Dictionary<string, int>> _ID_1 = new Dictionary<string, Dictionary<string, int>>();
		Dictionary<string, Dictionary<string, List<int>>> _changeName_2 = new Dictionary<string, Dictionary<string, List<int>>>();

		public _FoePointCompose()
		{
		}	
		
		public FoePointComposeRow[] GetAll()
		{
			return _array;
		}			
	
		public void ReadData()
		{
	
			// Emptying the outer tables lets a reload add "ID_1" again without Add failing.
			_ID_1.Clear();
			_changeName_2.Clear();
			
	
			var _ID_1_Dictionary = new Dictionary<string, int>();
			_ID_1.Add ("ID_1", _ID_1_Dictionary);

			string content = ReadSheetData("FoePointCompose.dat");
			
			if( content == null ) {
				GlobalDebug.LogError("no sheet FoePointCompose");
				return;
			}
			
			StringReader sr = new StringReader(content);
	
			
			int row_count = ReadInt(sr);
			_array = new FoePointComposeRow[row_count];
			
	
			// Columns are read in the file's order: ID, changeName, changeClassName, then three
			// ints.
			for(int index = 0; index < _array.Length; index++){
				var row = new FoePointComposeRow();
				row.ID = ReadInt(sr);
				row.changeName = ReadString(sr);
				row.changeClassName = ReadString(sr);
				row.smokeLocalX = ReadInt(sr);
				row.changeDelay = ReadInt(sr);
				row.changeDestroyTime = ReadInt(sr);

				_array[index] = row;
	
				// ID 12 becomes the key "12_1". A second row with 12 logs "repeat idx ID_1:12_1"
				// and stops the load, leaving the later slots null.
				var ID_1 = row.ID.ToString () + "_1";
				if( _ID_1[ "ID_1" ].ContainsKey(ID_1) ) {
					GlobalDebug.LogError("repeat idx ID_1:" + ID_1);
					return ;
				}
				_ID_1[ "ID_1" ].Add (ID_1, index);			
	
			}
	
		}
	
		/// <summary>
		/// Returns null for an ID that has no row.
		/// </summary>
		public FoePointComposeRow FindByID(int _ID)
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
