/*
 * Loads the KeyBuyCost sheet as Time and Cost pairs into data and indexes each row by its Time, so
 * FindByTime returns the row for a given time, or null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using LitJson;

public partial class SheetManager{
	public partial class _KeyBuyCost
	{
	
		public void ReadData()
		{
	
			dict1.Clear();
			indexs1.Clear();
			
	
			var _Time_1_Dictionary = new Dictionary<string, int>();
			dict1.Add ("Time_1", _Time_1_Dictionary);
	
			string content = ReadSheetData("KeyBuyCost.dat");
			
			if( content == null ) {
				GlobalDebug.LogError("no sheet KeyBuyCost");
				return;
			}
			
			StringReader sr = new StringReader(content);
	
			
			int row_count = ReadInt(sr);
			data = new KeyBuyCostRow[row_count];
			
	
			for(int index = 0; index < data.Length; index++){
				var row = new KeyBuyCostRow();
				row.Time = ReadInt(sr);
				row.Cost = ReadInt(sr);
	
				data[index] = row;
	
				// Time values must be unique. For Time 3 the key is "3_1", and a second 3 logs an
				// error and ends the load.
				var Time_1 = row.Time.ToString () + "_1";
				if( dict1[ "Time_1" ].ContainsKey(Time_1) ) {
					GlobalDebug.LogError("repeat idx Time_1:" + Time_1);
					return ;
				}
				dict1[ "Time_1" ].Add (Time_1, index);			
	
			}
	
		}
	
		public KeyBuyCostRow  FindByTime(int _Time)
		{
			var _Time_1_ = _Time.ToString () + "_1";
			
			if(!dict1[ "Time_1" ].ContainsKey (_Time_1_)) {
				return null;
			}
			
			var _array_index =dict1[ "Time_1" ][_Time_1_];
			
			return data[_array_index];
	
		}
	

	}
}
