/*
 * Loads the PublicResources sheet, made of name and resourceID pairs, and indexes the rows by
 * resourceID so FindByID can map a resource ID to its row. The index is built in ReadData, so
 * ReadData must be called first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using LitJson;

public partial class SheetManager{
	public class PublicResourcesRow
	{
			
		public string pubicResourcesName;
		public int resourceID;
		public PublicResourcesRow()
		{

		}

	}
	public class _PublicResources
	{
			
		PublicResourcesRow[] _array;
		Dictionary<string, Dictionary<string, int>> _resourceID_1 = new Dictionary<string, Dictionary<string, int>>();
		Dictionary<string, Dictionary<string, List<int>>> _name_2 = new Dictionary<string, Dictionary<string, List<int>>>();

		public _PublicResources()
		{
		}	
		
		public PublicResourcesRow[] GetAll()
		{
			return _array;
		}			
	
		public void ReadData()
		{
	
			_resourceID_1.Clear();
			_name_2.Clear();
			
	
			// The table is named for resourceID but sits under the key "ID_1", which is where
			// FindByID reads it.
			var _resourceID_1_Dictionary = new Dictionary<string, int>();
			_resourceID_1.Add ("ID_1", _resourceID_1_Dictionary);

			string content = ReadSheetData("PublicResources.dat");
			
			if( content == null ) {
				GlobalDebug.LogError("no sheet PublicResources");
				return;
			}
			
			StringReader sr = new StringReader(content);
	
			
			int row_count = ReadInt(sr);
			_array = new PublicResourcesRow[row_count];
			
	
			for(int index = 0; index < _array.Length; index++){
				var row = new PublicResourcesRow();
				row.pubicResourcesName = ReadString(sr);
				row.resourceID = ReadInt(sr);

				_array[index] = row;
	
				// resourceID must be unique. Resource 20 gives "20_1", and a repeat logs an error
				// and stops loading the rest.
				var resourceID_1 = row.resourceID.ToString () + "_1";
				if( _resourceID_1[ "ID_1" ].ContainsKey(resourceID_1) ) {
					GlobalDebug.LogError("repeat idx ID_1:" + resourceID_1);
					return ;
				}
				_resourceID_1[ "ID_1" ].Add (resourceID_1, index);			
	
			}
	
		}
	
		/// <summary>
		/// Returns null when no row has this resourceID.
		/// </summary>
		public PublicResourcesRow FindByID(int _resourceID)
		{
			var _resourceID_1_ = _resourceID.ToString () + "_1";
			
			if(!_resourceID_1[ "ID_1" ].ContainsKey (_resourceID_1_)) {
				return null;
			}
			
			var _array_index =_resourceID_1[ "ID_1" ][_resourceID_1_];
			
			return _array[_array_index];
	
		}
	

	}
}
