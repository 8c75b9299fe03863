/*
 * Loads the FoePoint sheet, whose rows carry many integer and string columns, into an array and
 * indexes each row twice: once by ID and once by prevLevel. Both indexes are separate inner tables
 * in the same _ID_1 dictionary, stored under "ID_1" and "PrevLevel_1". ReadData must run first.
 * Each finder then builds the same "_1" key from its argument and returns the matching row, or
 * null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using LitJson;

public partial class SheetManager{
	public class FoePointRow
	{
			
		public int ID;
		public string foeName;
		public string foeCompose;
		public string changeClassName;
		public int prevLevel;
		public int chapterID;
		public int mapX;
		public string weaponClassName;
		public string weaponType;
		public int mapY;
		public int weaponBaseLocalX;
		public int unlockRule;
		public int needStar;
		public int unlockCostType;
		public int unlockCost;
		public int levelType;
		public int dropID;
		public int flySmokeLocalY;
		public int boomLocalX;
		public int boomLocalY;
		public string flySmokeLocalX;
		public string conveySmokeA;
		public string boom;
		public string audioSource;
		public string hitAudioSource;
		public string dieAudioSource;
		public int weapoBonus;
		public int aliveTime;
		public FoePointRow()
		{

		}

	}
	public class _FoePoint
	{
			
		/// <summary>
		/// Rows are stored in file order, and both indexes store positions into this array.
		/// </summary>
		FoePointRow[] _array;
		Dictionary<string, Dictionary<string, int>> _ID_1 = new Dictionary<string, Dictionary<string, int>>();
		Dictionary<string, Dictionary<string, List<int>>> _prevLevel_2 = new Dictionary<string, Dictionary<string, List<int>>>();

		public _FoePoint()
		{
		}	
		
		public FoePointRow[] GetAll()
		{
			return _array;
		}			
	
		public void ReadData()
		{
	
			// The outer dictionaries are emptied so that a repeated ReadData can Add the inner
			// tables again without a duplicate-key exception.
			_ID_1.Clear();
			_prevLevel_2.Clear();
			
	
			var _ID_1_Dictionary = new Dictionary<string, int>();
			_ID_1.Add ("ID_1", _ID_1_Dictionary);
			// The prevLevel index lives inside the _ID_1 container, so FindByPrevLevel reads it
			// from _ID_1 under "PrevLevel_1".
			var _prevLevel_2_Dictionary = new Dictionary<string, int>();
			_ID_1.Add ("PrevLevel_1", _prevLevel_2_Dictionary);

			string content = ReadSheetData("FoePoint.dat");
			
			// When the sheet is missing, the new inner tables stay empty and _array keeps its
			// earlier value, so every finder returns null.
			if( content == null ) {
				GlobalDebug.LogError("no sheet FoePoint");
				return;
			}
			
			StringReader sr = new StringReader(content);
	
			
			int row_count = ReadInt(sr);
			_array = new FoePointRow[row_count];
			
	
			// Each field takes the next value from sr in this fixed order, so the sequence must
			// match the column order of the data file.
			for(int index = 0; index < _array.Length; index++){
				var row = new FoePointRow();
				row.ID = ReadInt(sr);
				row.foeName = ReadString(sr);
				row.foeCompose = ReadString(sr);
				row.changeClassName = ReadString(sr);
				row.prevLevel = ReadInt(sr);
				row.chapterID = ReadInt(sr);
				row.mapX = ReadInt(sr);
				row.weaponClassName = ReadString(sr);
				row.weaponType = ReadString(sr);
				row.mapY = ReadInt(sr);
				row.weaponBaseLocalX = ReadInt(sr);
				row.unlockRule = ReadInt(sr);
				row.needStar = ReadInt(sr);
				row.unlockCostType = ReadInt(sr);
				row.unlockCost = ReadInt(sr);
				row.levelType = ReadInt(sr);
				row.dropID = ReadInt(sr);
				row.flySmokeLocalY = ReadInt(sr);
				row.boomLocalX = ReadInt(sr);
				row.boomLocalY = ReadInt(sr);
				row.flySmokeLocalX = ReadString(sr);
				row.conveySmokeA = ReadString(sr);
				row.boom = ReadString(sr);
				row.audioSource = ReadString(sr);
				row.hitAudioSource = ReadString(sr);
				row.dieAudioSource = ReadString(sr);
				row.weapoBonus = ReadInt(sr);
				row.aliveTime = ReadInt(sr);

				_array[index] = row;
	
				// A repeated ID aborts the load. The duplicate row is already in _array but not
				// indexed, and the rows after it stay null.
				var ID_1 = row.ID.ToString () + "_1";
				if( _ID_1[ "ID_1" ].ContainsKey(ID_1) ) {
					GlobalDebug.LogError("repeat idx ID_1:" + ID_1);
					return ;
				}
				_ID_1[ "ID_1" ].Add (ID_1, index);			
		
				// The PrevLevel key is built from prevLevel, so a value of 2 is stored as
				// "2_1". Values must be unique across rows.
				var prevLevel_1 = row.prevLevel.ToString () + "_1";
				// The row's ID entry was added just above, so if two rows have different IDs but
				// the same prevLevel, the load still stops here with the second row reachable by
				// ID.
				if( _ID_1[ "PrevLevel_1" ].ContainsKey(prevLevel_1) ) {
					GlobalDebug.LogError("repeat idx PrevLevel_1:" + prevLevel_1);
					return ;
				}
				_ID_1[ "PrevLevel_1" ].Add (prevLevel_1, index);			
	
			}
	
		}
	
		/// <summary>
		/// This is a single dictionary hit on "ID_1"; calling it before ReadData throws, because
		/// that inner table does not yet exist.
		/// </summary>
		public FoePointRow FindByID(int _ID)
		{
			var _ID_1_ = _ID.ToString () + "_1";
			
			if(!_ID_1[ "ID_1" ].ContainsKey (_ID_1_)) {
				return null;
			}
			
			var _array_index =_ID_1[ "ID_1" ][_ID_1_];
			
			return _array[_array_index];
	
		}
	
		/// <summary>
		/// Matches the argument against the keys built from prevLevel during loading;
		/// returns null if none match.
		/// </summary>
		public FoePointRow FindByPrevLevel(int _prevLevel)
		{
			var _prevLevel_1_ = _prevLevel.ToString () + "_1";
			
			if(!_ID_1[ "PrevLevel_1" ].ContainsKey (_prevLevel_1_)) {
				return null;
			}
			
			var _array_index =_ID_1[ "PrevLevel_1" ][_prevLevel_1_];
			
			return _array[_array_index];
	
		}
	

	}
}
