/*
 * Loads the LevelGoods sheet and groups rows by goodsID, so FindByPageId returns every row sharing
 * a goodsID as a new list. Unlike the sheets keyed by a unique ID, several rows may share a key
 * here and none is rejected as a duplicate. ReadData must run before FindByPageId, since the
 * "PageId_2" inner table is created there.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using LitJson;

public partial class SheetManager{
	public class LevelGoodsRow
	{
			
		public string name;
		public int goodsID;
		public int sort;
		public int price;
		public int buyID;
		public string type;
		public LevelGoodsRow()
		{

		}

	}
	public class _LevelGoods
	{
			
		LevelGoodsRow[] _array;
		Dictionary<string, Dictionary<string, int>> _goodsID_1 = new Dictionary<string, Dictionary<string, int>>();
		Dictionary<string, Dictionary<string, List<int>>> _pageId_2 = new Dictionary<string, Dictionary<string, List<int>>>();

		public _LevelGoods()
		{
		}	
		
		public LevelGoodsRow[] GetAll()
		{
			return _array;
		}			
	
		public void ReadData()
		{
	
			_goodsID_1.Clear();
			_pageId_2.Clear();
			
	
			// Clearing and re-adding "PageId_2" makes a second ReadData start from empty groups.
			var _pageId_2_Dictionary = new Dictionary<string, List<int>>();
			_pageId_2.Add ("PageId_2", _pageId_2_Dictionary);

			string content = ReadSheetData("LevelGoods.dat");
			
			if( content == null ) {
				GlobalDebug.LogError("no sheet LevelGoods");
				return;
			}
			
			StringReader sr = new StringReader(content);
	
			
			int row_count = ReadInt(sr);
			_array = new LevelGoodsRow[row_count];
			
	
			for(int index = 0; index < _array.Length; index++){
				var row = new LevelGoodsRow();
				row.name = ReadString(sr);
				row.goodsID = ReadInt(sr);
				row.sort = ReadInt(sr);
				row.price = ReadInt(sr);
				row.buyID = ReadInt(sr);
				row.type = ReadString(sr);

				_array[index] = row;
	
									
				// The grouping key is goodsID plus "_2". Rows 0 and 4 with goodsID 5 both land in
				// the list under "5_2", in file order.
				var pageId_2 = row.goodsID.ToString () + "_2";
				if(!_pageId_2[ "PageId_2" ].ContainsKey (pageId_2) ) {
						_pageId_2[ "PageId_2" ].Add (pageId_2, new List<int> ());
				}
				_pageId_2[ "PageId_2" ][pageId_2].Add (index);
			
	
			}
	
		}
	
		/// <summary>
		/// A goodsID with no rows gives an empty list, not null. The list is rebuilt on each call,
		/// so callers may change it without touching the index.
		/// </summary>
		public List<LevelGoodsRow>  FindByPageId(int _goodsID)
		{
			var _pageId_2_ = _goodsID.ToString () + "_2";
			
			if(!_pageId_2[ "PageId_2" ].ContainsKey (_pageId_2_)) {
				return new List<LevelGoodsRow>();
			}
			
			var _array_indice_list =_pageId_2[ "PageId_2" ][_pageId_2_]; 
	
			List<LevelGoodsRow> _list = new List<LevelGoodsRow> ();
			for(int index=0; index<_array_indice_list.Count; index++)
			{
				_list.Add (_array[_array_indice_list[index]]);
			}
			return _list;
	
		}
	

	}
}
