/*
 * Loads the RedeemCode sheet into an array of RedeemCodeRow and indexes the rows by ID. The code,
 * date, bonus and bonusType columns are kept as strings exactly as read. FindByID works only after
 * ReadData has created its "ID_1" table.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using LitJson;

public partial class SheetManager{
	public class RedeemCodeRow
	{
			
		public int ID;
		public string code;
		public string date;
		public string bonus;
		public string bonusType;
		public RedeemCodeRow()
		{

		}

	}
	public class _RedeemCode
	{
			
		RedeemCodeRow[] _array;
		Dictionary<string, Dictionary<string, int>> _ID_1 = new Dictionary<string, Dictionary<string, int>>();
		Dictionary<string, Dictionary<string, List<int>>> _date_2 = new Dictionary<string, Dictionary<string, List<int>>>();

		public _RedeemCode()
		{
		}	
		
		public RedeemCodeRow[] GetAll()
		{
			return _array;
		}			
	
		public void ReadData()
		{
	
			_ID_1.Clear();
			_date_2.Clear();
			
	
			var _ID_1_Dictionary = new Dictionary<string, int>();
			_ID_1.Add ("ID_1", _ID_1_Dictionary);

			// A missing sheet logs an error and returns, leaving "ID_1" empty so that FindByID
			// returns null.
			string content = ReadSheetData("RedeemCode.dat");
			
			if( content == null ) {
				GlobalDebug.LogError("no sheet RedeemCode");
				return;
			}
			
			StringReader sr = new StringReader(content);
	
			
			int row_count = ReadInt(sr);
			_array = new RedeemCodeRow[row_count];
			
	
			for(int index = 0; index < _array.Length; index++){
				var row = new RedeemCodeRow();
				row.ID = ReadInt(sr);
				row.code = ReadString(sr);
				row.date = ReadString(sr);
				row.bonus = ReadString(sr);
				row.bonusType = ReadString(sr);

				_array[index] = row;
	
				// A duplicate ID such as 5, keyed "5_1", stops the load, and the rows after it
				// stay null in the array that GetAll returns.
				var ID_1 = row.ID.ToString () + "_1";
				if( _ID_1[ "ID_1" ].ContainsKey(ID_1) ) {
					GlobalDebug.LogError("repeat idx ID_1:" + ID_1);
					return ;
				}
				_ID_1[ "ID_1" ].Add (ID_1, index);			
	
			}
	
		}
	
		/// <summary>
		/// Rows are looked up only by their numeric ID, not by the code string.
		/// </summary>
		public RedeemCodeRow FindByID(int _ID)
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
