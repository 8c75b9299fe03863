/*
 * Loads several spreadsheet tables from .dat text through SheetManager, one nested table class per
 * sheet, each holding a row array plus string-keyed indexes into that array. Every ReadData call
 * clears its indexes, registers the named index dictionaries, fetches the sheet text, reads a row
 * count and then each row's fields in a fixed order. It records each row's position under keys
 * built from chosen fields joined with underscores. Unique indexes end their keys with "_1" and
 * map to one position, while list indexes end with "_2" and collect positions in sheet order. The
 * Find methods rebuild the same key string from their arguments, so ReadData must run before any
 * lookup.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public partial class SheetManager {
	
    public partial class PopupGiftRow
    {		
        /// <summary>
        /// Empty constructor; ReadData assigns the fields after construction, so a row holds
        /// default values until its sheet line has been read.
        /// </summary>
        public PopupGiftRow() {
        }
    }
    //export Xcel for unity:PopupGift

    public class _PopupGift
    {
		/// <summary>
		/// Rows in sheet order. The index dictionaries store positions into this array, so
		/// replacing it without rebuilding them would make the finders return the wrong rows.
		/// </summary>
		private PopupGiftRow[] m_Rows;

		/// <summary>
		/// Unique indexes: the outer key is the index name and the inner key is the joined field
		/// string. The value is the row position. Only ReadData fills this.
		/// </summary>
		private Dictionary<string, Dictionary<string,  int>> m_dict_idx = new Dictionary<string, Dictionary<string,  int>>();
                
		/// <summary>
		/// List indexes in the same shape, mapping one key to all matching row positions; this
		/// sheet registers none, so it stays empty after ReadData.
		/// </summary>
		private Dictionary<string, Dictionary<string, List< int>>> m_dict_list_idx = new Dictionary<string, Dictionary<string, List< int>>>();

        /// <summary>
        /// Returns the stored array itself, not a copy, so changes made by callers show up in later
        /// finder results. It is null before the first load that found the sheet.
        /// </summary>
        public PopupGiftRow[] GetAll(){
		    return m_Rows;
	    }

		/// <summary>
		/// The index dictionary is registered before the sheet is fetched, so the finders do not
		/// throw after this call even when the sheet is absent; they just find nothing.
		/// </summary>
		public void ReadData(){
			m_dict_idx.Clear();
			m_dict_list_idx.Clear();
			Dictionary<string, int> dour12 = new Dictionary<string, int>();
            m_dict_idx.Add("FromID_DestinationID_1", dour12);
			string szAll = SheetManager.ReadSheetData("PopupGift.dat");
			// A null sheet ends loading after the indexes were cleared. The finders then return
			// null for every key, while GetAll still returns the array from an earlier load, or
			// null if none was loaded.
			if(szAll == null){
				GlobalDebug.LogError("no sheet PopupGift");
				return;
			}
			System.IO.StringReader reader = new StringReader(szAll);
			// The first value is the row count. Zero gives an empty table with empty indexes, and
			// a negative count makes the array allocation throw OverflowException.
			int iCount = SheetManager.ReadInt(reader);
			m_Rows = new PopupGiftRow[iCount];
			for(int i = 0; i < m_Rows.Length; i++){
                m_Rows[i] = new PopupGiftRow();
				// Fields are read one after another from the same reader, so this order must match
				// the sheet's column order; adding or moving a column means changing these lines
				// too.
				m_Rows[i].PopupGiftID = SheetManager.ReadInt(reader);
				m_Rows[i].LoginDay = SheetManager.ReadInt(reader);
				m_Rows[i].ChangeMoney = SheetManager.ReadInt(reader);
				m_Rows[i].ChangeMoneyType = SheetManager.ReadInt(reader);
				m_Rows[i].SetTime = SheetManager.ReadInt(reader);
				m_Rows[i].giftType = SheetManager.ReadInt(reader);
                // Key joins LoginDay and ChangeMoney with the unique-index suffix, e.g. LoginDay 3
                // and ChangeMoney 100 give "3_100_1".
                string idxStrFromID_DestinationID_1 = m_Rows[i].LoginDay.ToString() + "_"+ m_Rows[i].ChangeMoney.ToString() + "_" + "1";
                // A repeated key logs and stops the whole load. The current row stays in m_Rows
                // without an index entry, and every later slot in m_Rows stays null.
                if (m_dict_idx["FromID_DestinationID_1"].ContainsKey(idxStrFromID_DestinationID_1))
                {
                    GlobalDebug.LogError("repeat idx FromID_DestinationID_1:" + idxStrFromID_DestinationID_1);
                    return;
                }
                m_dict_idx["FromID_DestinationID_1"].Add(idxStrFromID_DestinationID_1, (int)i);

            }
		}
        


		/// <summary>
		/// Rebuilds the key in the same layout as ReadData, so the first argument is matched
		/// against LoginDay and the second against ChangeMoney. Returns null when no row has that
		/// pair, and throws KeyNotFoundException if ReadData has never run, because the named index
		/// is only added there.
		/// </summary>
		public PopupGiftRow FindByFromID_DestinationID(int arg_iFromID, int arg_iDestinationID){
            string idxStr = arg_iFromID.ToString() + "_" + arg_iDestinationID.ToString() + "_1";
            if (!m_dict_idx["FromID_DestinationID_1"].ContainsKey(idxStr)) { return null; }
			return m_Rows[m_dict_idx["FromID_DestinationID_1"][idxStr]];
		}
	}
    
    /// <summary>
    /// One row of the ButtonStyle sheet, filled field by field by _ButtonStyle.ReadData.
    /// </summary>
    public class ButtonStyleRow
    {		
        public string sName;
        public int iTouchTipRes;
        public ButtonStyleRow() {
        }
    }
    //export Xcel for unity:ButtonStyle

    public class _ButtonStyle
    {
		private ButtonStyleRow[] m_Rows;

		private Dictionary<string, Dictionary<string,  int>> m_dict_idx = new Dictionary<string, Dictionary<string,  int>>();
                
		private Dictionary<string, Dictionary<string, List< int>>> m_dict_list_idx = new Dictionary<string, Dictionary<string, List< int>>>();

        public ButtonStyleRow[] GetAll(){
		    return m_Rows;
	    }

		/// <summary>
		/// Same load sequence as the other tables, with a unique index keyed on the name string
		/// alone.
		/// </summary>
		public void ReadData(){
			m_dict_idx.Clear();
			m_dict_list_idx.Clear();
			Dictionary<string, int> dour12 = new Dictionary<string, int>();
            m_dict_idx.Add("Name_1", dour12);
			string szAll = SheetManager.ReadSheetData("ButtonStyle.dat");
			if(szAll == null){
				GlobalDebug.LogError("no sheet ButtonStyle");
				return;
			}
			System.IO.StringReader reader = new StringReader(szAll);
			int iCount = SheetManager.ReadInt(reader);
			m_Rows = new ButtonStyleRow[iCount];
			for(int i = 0; i < m_Rows.Length; i++){
                m_Rows[i] = new ButtonStyleRow();
				// The string column comes first here, so ReadString is called before ReadInt; the
				// helper used for each call must match that column's type.
				m_Rows[i].sName = SheetManager.ReadString(reader);
				m_Rows[i].iTouchTipRes = SheetManager.ReadInt(reader);
                // Key is the name plus "_1", e.g. "Close" becomes "Close_1". The default string
                // comparer is ordinal and case-sensitive, so "close" would be a separate key.
                // ToString throws NullReferenceException if the name read is null.
                string idxStrName_1 = m_Rows[i].sName.ToString() + "_" + "1";
                // On a repeated name the load stops here, and the rows after it are never created.
                if (m_dict_idx["Name_1"].ContainsKey(idxStrName_1))
                {
                    GlobalDebug.LogError("repeat idx Name_1:" + idxStrName_1);
                    return;
                }
                m_dict_idx["Name_1"].Add(idxStrName_1, (int)i);

            }
		}
        


		/// <summary>
		/// arg_sName must not be null, because ToString is called on it. An unknown name returns
		/// null.
		/// </summary>
		public ButtonStyleRow FindByName(string arg_sName){
            string idxStr = arg_sName.ToString() + "_1";
            if (!m_dict_idx["Name_1"].ContainsKey(idxStr)) { return null; }
			return m_Rows[m_dict_idx["Name_1"][idxStr]];
		}
	}
    
    /// <summary>
    /// Row of the Gifts sheet: an int id followed by five text columns.
    /// </summary>
    public class GiftsRow
    {		
        public int iID;
        public string sGiftName;
        public string sIcon;
        public string sDescription;
        public string sComment;
        public string sEvents;
        public GiftsRow() {
        }
    }
    //export Xcel for unity:Gifts

    public class _Gifts
    {
		private GiftsRow[] m_Rows;

		private Dictionary<string, Dictionary<string,  int>> m_dict_idx = new Dictionary<string, Dictionary<string,  int>>();
                
		private Dictionary<string, Dictionary<string, List< int>>> m_dict_list_idx = new Dictionary<string, Dictionary<string, List< int>>>();

        public GiftsRow[] GetAll(){
		    return m_Rows;
	    }

		/// <summary>
		/// Loads Gifts.dat and indexes each row uniquely by iID.
		/// </summary>
		public void ReadData(){
			m_dict_idx.Clear();
			m_dict_list_idx.Clear();
			Dictionary<string, int> dour12 = new Dictionary<string, int>();
            m_dict_idx.Add("ID_1", dour12);
			string szAll = SheetManager.ReadSheetData("Gifts.dat");
			if(szAll == null){
				GlobalDebug.LogError("no sheet Gifts");
				return;
			}
			System.IO.StringReader reader = new StringReader(szAll);
			int iCount = SheetManager.ReadInt(reader);
			m_Rows = new GiftsRow[iCount];
			for(int i = 0; i < m_Rows.Length; i++){
                m_Rows[i] = new GiftsRow();
				// Read order is iID, then the five strings; it must follow the sheet's column
				// layout.
				m_Rows[i].iID = SheetManager.ReadInt(reader);
				m_Rows[i].sGiftName = SheetManager.ReadString(reader);
				m_Rows[i].sIcon = SheetManager.ReadString(reader);
				m_Rows[i].sDescription = SheetManager.ReadString(reader);
				m_Rows[i].sComment = SheetManager.ReadString(reader);
				m_Rows[i].sEvents = SheetManager.ReadString(reader);
                // iID 42 gives the key "42_1", which is the same suffix FindByID appends.
                string idxStrID_1 = m_Rows[i].iID.ToString() + "_" + "1";
                if (m_dict_idx["ID_1"].ContainsKey(idxStrID_1))
                {
                    GlobalDebug.LogError("repeat idx ID_1:" + idxStrID_1);
                    return;
                }
                m_dict_idx["ID_1"].Add(idxStrID_1, (int)i);

            }
		}
        


		/// <summary>
		/// Returns the single row for the id, or null. If a repeated id stopped ReadData, ids that
		/// come after it in the sheet also return null because they were never indexed.
		/// </summary>
		public GiftsRow FindByID(int arg_iID){
            string idxStr = arg_iID.ToString() + "_1";
            if (!m_dict_idx["ID_1"].ContainsKey(idxStr)) { return null; }
			return m_Rows[m_dict_idx["ID_1"][idxStr]];
		}
	}
    
    /// <summary>
    /// Row of the SecretStore sheet; iID feeds the unique index, while iGroupID and iSellType feed
    /// the two list indexes.
    /// </summary>
    public class SecretStoreRow
    {		
        public int iID;
        public int iGroupID;
        public int iItemID1;
        public int iType1;
        public int iItemNum1;
        public int iWeight;
        public int iMinOpenCondition;
        public int iSellType;
        public int iPrice;
        public int iBoxType;
        public bool bIsSoldable;
        public string sTitleText;
        public SecretStoreRow() {
        }
    }
    //export Xcel for unity:SecretStore

    public class _SecretStore
    {
		private SecretStoreRow[] m_Rows;

		private Dictionary<string, Dictionary<string,  int>> m_dict_idx = new Dictionary<string, Dictionary<string,  int>>();
                
		/// <summary>
		/// Holds the two list indexes this table registers: one by group and one by group plus sell
		/// type.
		/// </summary>
		private Dictionary<string, Dictionary<string, List< int>>> m_dict_list_idx = new Dictionary<string, Dictionary<string, List< int>>>();

        public SecretStoreRow[] GetAll(){
		    return m_Rows;
	    }

		/// <summary>
		/// Registers one unique index and two list indexes before fetching the sheet, so all three
		/// exist even if the sheet is missing.
		/// </summary>
		public void ReadData(){
			m_dict_idx.Clear();
			m_dict_list_idx.Clear();
			Dictionary<string, int> dour10 = new Dictionary<string, int>();
            m_dict_idx.Add("ID_1", dour10);
			Dictionary<string, List< int>> dour11 = new Dictionary<string, List< int>>();
            m_dict_list_idx.Add("Index_2", dour11);
			Dictionary<string, List< int>> dour12 = new Dictionary<string, List< int>>();
            m_dict_list_idx.Add("Index_ItemType_2", dour12);
			string szAll = SheetManager.ReadSheetData("SecretStore.dat");
			if(szAll == null){
				GlobalDebug.LogError("no sheet SecretStore");
				return;
			}
			System.IO.StringReader reader = new StringReader(szAll);
			int iCount = SheetManager.ReadInt(reader);
			m_Rows = new SecretStoreRow[iCount];
			for(int i = 0; i < m_Rows.Length; i++){
                m_Rows[i] = new SecretStoreRow();
				m_Rows[i].iID = SheetManager.ReadInt(reader);
				m_Rows[i].iGroupID = SheetManager.ReadInt(reader);
				m_Rows[i].iItemID1 = SheetManager.ReadInt(reader);
				m_Rows[i].iType1 = SheetManager.ReadInt(reader);
				m_Rows[i].iItemNum1 = SheetManager.ReadInt(reader);
				m_Rows[i].iWeight = SheetManager.ReadInt(reader);
				m_Rows[i].iMinOpenCondition = SheetManager.ReadInt(reader);
				m_Rows[i].iSellType = SheetManager.ReadInt(reader);
				m_Rows[i].iPrice = SheetManager.ReadInt(reader);
				m_Rows[i].iBoxType = SheetManager.ReadInt(reader);
				// The bool and the trailing string are read at fixed positions among the int
				// columns, each with its own typed helper; swapping helpers would misalign every
				// later field.
				m_Rows[i].bIsSoldable = SheetManager.ReadBool(reader);
				m_Rows[i].sTitleText = SheetManager.ReadString(reader);
                // The unique check runs before the list indexes are updated. A row whose iID
                // repeats ends the load without appearing in either group list.
                string idxStrID_1 = m_Rows[i].iID.ToString() + "_" + "1";
                if (m_dict_idx["ID_1"].ContainsKey(idxStrID_1))
                {
                    GlobalDebug.LogError("repeat idx ID_1:" + idxStrID_1);
                    return;
                }
                m_dict_idx["ID_1"].Add(idxStrID_1, (int)i);

                // All rows with the same iGroupID share one key in ascending row order, e.g. group
                // 7 collects under "7_2".
                string idxStrIndex_2 = m_Rows[i].iGroupID.ToString() + "_" + "2";
                // The list is created for the first row of a group and appended to afterwards.
                // There is no duplicate check here, because many rows per key are expected.
                if (!m_dict_list_idx["Index_2"].ContainsKey(idxStrIndex_2))
                {
                    m_dict_list_idx["Index_2"].Add(idxStrIndex_2, new List<int>());
                }
                m_dict_list_idx["Index_2"][idxStrIndex_2].Add(i);

                // Group plus sell type, e.g. group 7 with sell type 2 gives "7_2_2". It is stored
                // in its own inner dictionary, separate from the plain group keys.
                string idxStrIndex_ItemType_2 = m_Rows[i].iGroupID.ToString() + "_" + m_Rows[i].iSellType.ToString()+ "_" + "2";
                if (!m_dict_list_idx["Index_ItemType_2"].ContainsKey(idxStrIndex_ItemType_2))
                {
                    m_dict_list_idx["Index_ItemType_2"].Add(idxStrIndex_ItemType_2, new List<int>());
                }
                m_dict_list_idx["Index_ItemType_2"][idxStrIndex_ItemType_2].Add(i);

            }
		}
        


		/// <summary>
		/// Unique lookup by id; null when absent.
		/// </summary>
		public SecretStoreRow FindByID(int arg_iID){
            string idxStr = arg_iID.ToString() + "_1";
            if (!m_dict_idx["ID_1"].ContainsKey(idxStr)) { return null; }
			return m_Rows[m_dict_idx["ID_1"][idxStr]];
		}
		/// <summary>
		/// Builds a new list on each call from the stored positions, in sheet order. An unknown
		/// group yields an empty list rather than null, so callers can iterate without a null
		/// check.
		/// </summary>
		public List<SecretStoreRow> FindByIndex(int arg_iGroupID){
            string idxStr = arg_iGroupID.ToString() + "_2";
            if (!m_dict_list_idx["Index_2"].ContainsKey(idxStr)){return new List<SecretStoreRow>();}
			List<int> IdList = m_dict_list_idx ["Index_2"] [idxStr];
			List<SecretStoreRow> List = new List<SecretStoreRow>();
			for (int i = 0; i < IdList.Count; i++){
				List.Add(m_Rows[IdList[i]]);
			}
			return List;
		}
		/// <summary>
		/// Narrows FindByIndex to one sell type within the group. The key puts the group first,
		/// matching the layout built in ReadData.
		/// </summary>
		public List<SecretStoreRow> FindByIndex_ItemType(int arg_iGroupID, int arg_iSellType){
            string idxStr = arg_iGroupID.ToString() + "_" + arg_iSellType.ToString()+ "_2";
            if (!m_dict_list_idx["Index_ItemType_2"].ContainsKey(idxStr)){return new List<SecretStoreRow>();}
			List<int> IdList = m_dict_list_idx ["Index_ItemType_2"] [idxStr];
			List<SecretStoreRow> List = new List<SecretStoreRow>();
			for (int i = 0; i < IdList.Count; i++){
				List.Add(m_Rows[IdList[i]]);
			}
			return List;
		}
	}
    
    /// <summary>
    /// Pairs a count iTimes with a value iPoint. The table is indexed uniquely on iTimes.
    /// </summary>
    public class SecretStoreRefreshTimePointRow
    {		
        public int iTimes;
        public int iPoint;
        public SecretStoreRefreshTimePointRow() {
        }
    }
    //export Xcel for unity:SecretStoreRefreshTimePoint

    public class _SecretStoreRefreshTimePoint
    {
		private SecretStoreRefreshTimePointRow[] m_Rows;

		private Dictionary<string, Dictionary<string,  int>> m_dict_idx = new Dictionary<string, Dictionary<string,  int>>();
                
		private Dictionary<string, Dictionary<string, List< int>>> m_dict_list_idx = new Dictionary<string, Dictionary<string, List< int>>>();

        public SecretStoreRefreshTimePointRow[] GetAll(){
		    return m_Rows;
	    }

		public void ReadData(){
			m_dict_idx.Clear();
			m_dict_list_idx.Clear();
			Dictionary<string, int> dour12 = new Dictionary<string, int>();
            m_dict_idx.Add("Index_1", dour12);
			string szAll = SheetManager.ReadSheetData("SecretStoreRefreshTimePoint.dat");
			if(szAll == null){
				GlobalDebug.LogError("no sheet SecretStoreRefreshTimePoint");
				return;
			}
			System.IO.StringReader reader = new StringReader(szAll);
			int iCount = SheetManager.ReadInt(reader);
			m_Rows = new SecretStoreRefreshTimePointRow[iCount];
			for(int i = 0; i < m_Rows.Length; i++){
                m_Rows[i] = new SecretStoreRefreshTimePointRow();
				m_Rows[i].iTimes = SheetManager.ReadInt(reader);
				m_Rows[i].iPoint = SheetManager.ReadInt(reader);
                // iTimes 3 gives "3_1". The index is named Index_1, but its key is iTimes.
                string idxStrIndex_1 = m_Rows[i].iTimes.ToString() + "_" + "1";
                if (m_dict_idx["Index_1"].ContainsKey(idxStrIndex_1))
                {
                    GlobalDebug.LogError("repeat idx Index_1:" + idxStrIndex_1);
                    return;
                }
                m_dict_idx["Index_1"].Add(idxStrIndex_1, (int)i);

            }
		}
        


		/// <summary>
		/// Looks up a row by its iTimes value, and returns null for counts not in the sheet.
		/// </summary>
		public SecretStoreRefreshTimePointRow FindByIndex(int arg_iTimes){
            string idxStr = arg_iTimes.ToString() + "_1";
            if (!m_dict_idx["Index_1"].ContainsKey(idxStr)) { return null; }
			return m_Rows[m_dict_idx["Index_1"][idxStr]];
		}
	}
    
    /// <summary>
    /// Row of the SecretStoreRefreshTime sheet, indexed uniquely on iTime.
    /// </summary>
    public class SecretStoreRefreshTimeRow
    {		
        public int iTime;
        public int iMinOpenCondition;
        public int iPushTime;
        public SecretStoreRefreshTimeRow() {
        }
    }
    //export Xcel for unity:SecretStoreRefreshTime

    public class _SecretStoreRefreshTime
    {
		private SecretStoreRefreshTimeRow[] m_Rows;

		private Dictionary<string, Dictionary<string,  int>> m_dict_idx = new Dictionary<string, Dictionary<string,  int>>();
                
		private Dictionary<string, Dictionary<string, List< int>>> m_dict_list_idx = new Dictionary<string, Dictionary<string, List< int>>>();

        public SecretStoreRefreshTimeRow[] GetAll(){
		    return m_Rows;
	    }

		public void ReadData(){
			m_dict_idx.Clear();
			m_dict_list_idx.Clear();
			Dictionary<string, int> dour12 = new Dictionary<string, int>();
            m_dict_idx.Add("RefreshTime_1", dour12);
			string szAll = SheetManager.ReadSheetData("SecretStoreRefreshTime.dat");
			if(szAll == null){
				GlobalDebug.LogError("no sheet SecretStoreRefreshTime");
				return;
			}
			System.IO.StringReader reader = new StringReader(szAll);
			int iCount = SheetManager.ReadInt(reader);
			m_Rows = new SecretStoreRefreshTimeRow[iCount];
			for(int i = 0; i < m_Rows.Length; i++){
                m_Rows[i] = new SecretStoreRefreshTimeRow();
				m_Rows[i].iTime = SheetManager.ReadInt(reader);
				m_Rows[i].iMinOpenCondition = SheetManager.ReadInt(reader);
				m_Rows[i].iPushTime = SheetManager.ReadInt(reader);
                // Keyed on iTime alone, e.g. 1200 gives "1200_1", so each iTime may appear only
                // once in the sheet.
                string idxStrRefreshTime_1 = m_Rows[i].iTime.ToString() + "_" + "1";
                if (m_dict_idx["RefreshTime_1"].ContainsKey(idxStrRefreshTime_1))
                {
                    GlobalDebug.LogError("repeat idx RefreshTime_1:" + idxStrRefreshTime_1);
                    return;
                }
                m_dict_idx["RefreshTime_1"].Add(idxStrRefreshTime_1, (int)i);

            }
		}
        


		/// <summary>
		/// Returns null when no row has that iTime.
		/// </summary>
		public SecretStoreRefreshTimeRow FindByRefreshTime(int arg_iTime){
            string idxStr = arg_iTime.ToString() + "_1";
            if (!m_dict_idx["RefreshTime_1"].ContainsKey(idxStr)) { return null; }
			return m_Rows[m_dict_idx["RefreshTime_1"][idxStr]];
		}
	}
    
    /// <summary>
    /// Row of the ArenaShopProductConfig sheet, one per iPositionId.
    /// </summary>
    public class ArenaShopProductConfigRow
    {		
        public int iPositionId;
        public int iType1;
        public int iItemId1;
        public int iItemNum;
        public int iPriceType;
        public int iPrice;
        public int iBuyTimesLimit;
        public int iOrder;
        public ArenaShopProductConfigRow() {
        }
    }
    //export Xcel for unity:ArenaShopProductConfig

    public class _ArenaShopProductConfig
    {
		private ArenaShopProductConfigRow[] m_Rows;

		private Dictionary<string, Dictionary<string,  int>> m_dict_idx = new Dictionary<string, Dictionary<string,  int>>();
                
		private Dictionary<string, Dictionary<string, List< int>>> m_dict_list_idx = new Dictionary<string, Dictionary<string, List< int>>>();

        public ArenaShopProductConfigRow[] GetAll(){
		    return m_Rows;
	    }

		public void ReadData(){
			m_dict_idx.Clear();
			m_dict_list_idx.Clear();
			Dictionary<string, int> dour12 = new Dictionary<string, int>();
            m_dict_idx.Add("PositionId_1", dour12);
			string szAll = SheetManager.ReadSheetData("ArenaShopProductConfig.dat");
			if(szAll == null){
				GlobalDebug.LogError("no sheet ArenaShopProductConfig");
				return;
			}
			System.IO.StringReader reader = new StringReader(szAll);
			int iCount = SheetManager.ReadInt(reader);
			m_Rows = new ArenaShopProductConfigRow[iCount];
			for(int i = 0; i < m_Rows.Length; i++){
                m_Rows[i] = new ArenaShopProductConfigRow();
				m_Rows[i].iPositionId = SheetManager.ReadInt(reader);
				m_Rows[i].iType1 = SheetManager.ReadInt(reader);
				m_Rows[i].iItemId1 = SheetManager.ReadInt(reader);
				m_Rows[i].iItemNum = SheetManager.ReadInt(reader);
				m_Rows[i].iPriceType = SheetManager.ReadInt(reader);
				m_Rows[i].iPrice = SheetManager.ReadInt(reader);
				m_Rows[i].iBuyTimesLimit = SheetManager.ReadInt(reader);
				m_Rows[i].iOrder = SheetManager.ReadInt(reader);
                // Each position id must be unique; iPositionId 4 gives "4_1".
                string idxStrPositionId_1 = m_Rows[i].iPositionId.ToString() + "_" + "1";
                if (m_dict_idx["PositionId_1"].ContainsKey(idxStrPositionId_1))
                {
                    GlobalDebug.LogError("repeat idx PositionId_1:" + idxStrPositionId_1);
                    return;
                }
                m_dict_idx["PositionId_1"].Add(idxStrPositionId_1, (int)i);

            }
		}
        


		/// <summary>
		/// Returns the row configured for that position, or null.
		/// </summary>
		public ArenaShopProductConfigRow FindByPositionId(int arg_iPositionId){
            string idxStr = arg_iPositionId.ToString() + "_1";
            if (!m_dict_idx["PositionId_1"].ContainsKey(idxStr)) { return null; }
			return m_Rows[m_dict_idx["PositionId_1"][idxStr]];
		}
	}
    
    /// <summary>
    /// Row of the QianDao sheet: an int key followed by four text columns.
    /// </summary>
    public class QianDaoRow
    {		
        public int iTime;
        public string sCalender;
        public string sYuanBao;
        public string sTeXiao;
        public string sAvertive;
        public QianDaoRow() {
        }
    }
    //export Xcel for unity:QianDao

    public class _QianDao
    {
		private QianDaoRow[] m_Rows;

		private Dictionary<string, Dictionary<string,  int>> m_dict_idx = new Dictionary<string, Dictionary<string,  int>>();
                
		private Dictionary<string, Dictionary<string, List< int>>> m_dict_list_idx = new Dictionary<string, Dictionary<string, List< int>>>();

        public QianDaoRow[] GetAll(){
		    return m_Rows;
	    }

		public void ReadData(){
			m_dict_idx.Clear();
			m_dict_list_idx.Clear();
			Dictionary<string, int> dour12 = new Dictionary<string, int>();
            m_dict_idx.Add("Time_1", dour12);
			string szAll = SheetManager.ReadSheetData("QianDao.dat");
			if(szAll == null){
				GlobalDebug.LogError("no sheet QianDao");
				return;
			}
			System.IO.StringReader reader = new StringReader(szAll);
			int iCount = SheetManager.ReadInt(reader);
			m_Rows = new QianDaoRow[iCount];
			for(int i = 0; i < m_Rows.Length; i++){
                m_Rows[i] = new QianDaoRow();
				m_Rows[i].iTime = SheetManager.ReadInt(reader);
				m_Rows[i].sCalender = SheetManager.ReadString(reader);
				m_Rows[i].sYuanBao = SheetManager.ReadString(reader);
				m_Rows[i].sTeXiao = SheetManager.ReadString(reader);
				m_Rows[i].sAvertive = SheetManager.ReadString(reader);
                // iTime 5 becomes the key "5_1". The four text columns are stored but not indexed.
                string idxStrTime_1 = m_Rows[i].iTime.ToString() + "_" + "1";
                if (m_dict_idx["Time_1"].ContainsKey(idxStrTime_1))
                {
                    GlobalDebug.LogError("repeat idx Time_1:" + idxStrTime_1);
                    return;
                }
                m_dict_idx["Time_1"].Add(idxStrTime_1, (int)i);

            }
		}
        


		/// <summary>
		/// Returns the row whose iTime matches, or null.
		/// </summary>
		public QianDaoRow FindByTime(int arg_iTime){
            string idxStr = arg_iTime.ToString() + "_1";
            if (!m_dict_idx["Time_1"].ContainsKey(idxStr)) { return null; }
			return m_Rows[m_dict_idx["Time_1"][idxStr]];
		}
	}
    
    /// <summary>
    /// Row of the RedPacketConfig sheet, thirteen int columns read in the order declared here.
    /// </summary>
    public class RedPacketConfigRow
    {		
        public int iMoneyIndex;
        public int iRedPacketId;
        public int iMoneyType;
        public int iMoneyValue;
        public int iOneDayMaxCount;
        public int iOneDayMinCount;
        public int iItem1ID;
        public int iItem1_Num;
        public int countTime;
        public int minGold;
        public int maxGold;
        public int deleSpeed;
        public int lowDeleSpeed;
        public RedPacketConfigRow() {
        }
    }
    //export Xcel for unity:RedPacketConfig

    public class _RedPacketConfig
    {
		private RedPacketConfigRow[] m_Rows;

		private Dictionary<string, Dictionary<string,  int>> m_dict_idx = new Dictionary<string, Dictionary<string,  int>>();
                
		private Dictionary<string, Dictionary<string, List< int>>> m_dict_list_idx = new Dictionary<string, Dictionary<string, List< int>>>();

        public RedPacketConfigRow[] GetAll(){
		    return m_Rows;
	    }

		public void ReadData(){
			m_dict_idx.Clear();
			m_dict_list_idx.Clear();
			Dictionary<string, int> dour12 = new Dictionary<string, int>();
            m_dict_idx.Add("ownCount_1", dour12);
			string szAll = SheetManager.ReadSheetData("RedPacketConfig.dat");
			if(szAll == null){
				GlobalDebug.LogError("no sheet RedPacketConfig");
				return;
			}
			System.IO.StringReader reader = new StringReader(szAll);
			int iCount = SheetManager.ReadInt(reader);
			m_Rows = new RedPacketConfigRow[iCount];
			for(int i = 0; i < m_Rows.Length; i++){
                m_Rows[i] = new RedPacketConfigRow();
				m_Rows[i].iMoneyIndex = SheetManager.ReadInt(reader);
				m_Rows[i].iRedPacketId = SheetManager.ReadInt(reader);
				m_Rows[i].iMoneyType = SheetManager.ReadInt(reader);
				m_Rows[i].iMoneyValue = SheetManager.ReadInt(reader);
				m_Rows[i].iOneDayMaxCount = SheetManager.ReadInt(reader);
				m_Rows[i].iOneDayMinCount = SheetManager.ReadInt(reader);
				m_Rows[i].iItem1ID = SheetManager.ReadInt(reader);
				m_Rows[i].iItem1_Num = SheetManager.ReadInt(reader);
				m_Rows[i].countTime = SheetManager.ReadInt(reader);
				m_Rows[i].minGold = SheetManager.ReadInt(reader);
				m_Rows[i].maxGold = SheetManager.ReadInt(reader);
				m_Rows[i].deleSpeed = SheetManager.ReadInt(reader);
				m_Rows[i].lowDeleSpeed = SheetManager.ReadInt(reader);
                // The index is named ownCount_1, but its key comes from iMoneyIndex, e.g. 2 gives
                // "2_1".
                string idxStrownCount_1 = m_Rows[i].iMoneyIndex.ToString() + "_" + "1";
                if (m_dict_idx["ownCount_1"].ContainsKey(idxStrownCount_1))
                {
                    GlobalDebug.LogError("repeat idx ownCount_1:" + idxStrownCount_1);
                    return;
                }
                m_dict_idx["ownCount_1"].Add(idxStrownCount_1, (int)i);

            }
		}
        


		/// <summary>
		/// The argument is compared with iMoneyIndex; the result is null when no row matches.
		/// </summary>
		public RedPacketConfigRow FindByownCount(int arg_iMoneyIndex){
            string idxStr = arg_iMoneyIndex.ToString() + "_1";
            if (!m_dict_idx["ownCount_1"].ContainsKey(idxStr)) { return null; }
			return m_Rows[m_dict_idx["ownCount_1"][idxStr]];
		}
	}
    
    /// <summary>
    /// Row of the Wings sheet; several rows may share iID or iAvatarID, and the unique indexes tell
    /// them apart by iLevel.
    /// </summary>
    public class WingsRow
    {		
        public int iID;
        public string sName;
        public string sIcon;
        public string sModelName1;
        public int iLevel;
        public int iUsingCost;
        public int iNextLevel;
        public int iNeedExp;
        public string sUnlockMessage;
        public string sEffectDesc;
        public string sDesc;
        public int iAvatarID;
        public bool bAvaterShow;
        public int iSkillID;
        public bool bIsShengxiao;
        public int iShengXiaoID;
        public int iEffectId;
        public float fBunsDamage;
        public float fEHP;
        public float fHitRate;
        public float fDodgeRate;
        public int iCostType;
        public int iRMB;
        public int iMaxRMB;
        public int iEvaluate;
        public WingsRow() {
        }
    }
    //export Xcel for unity:Wings

    public partial class _Wings
    {
		/// <summary>
		/// Rows in sheet order; both list finders return entries in this same order.
		/// </summary>
		private WingsRow[] m_Rows;

		private Dictionary<string, Dictionary<string,  int>> m_dict_idx = new Dictionary<string, Dictionary<string,  int>>();
                
		private Dictionary<string, Dictionary<string, List< int>>> m_dict_list_idx = new Dictionary<string, Dictionary<string, List< int>>>();

        public WingsRow[] GetAll(){
		    return m_Rows;
	    }

		/// <summary>
		/// Registers two list indexes and two composite unique indexes. The list indexes accept
		/// repeated ids, while each id-and-level pair and each avatar-and-level pair must occur
		/// only once.
		/// </summary>
		public void ReadData(){
			m_dict_idx.Clear();
			m_dict_list_idx.Clear();
			Dictionary<string, List< int>> dour11 = new Dictionary<string, List< int>>();
            m_dict_list_idx.Add("ID_2", dour11);
			Dictionary<string, List< int>> dour12 = new Dictionary<string, List< int>>();
            m_dict_list_idx.Add("AvatarID_2", dour12);
			Dictionary<string, int> dour15 = new Dictionary<string, int>();
            m_dict_idx.Add("AvatarID_Level_1", dour15);
			Dictionary<string, int> dour16 = new Dictionary<string, int>();
            m_dict_idx.Add("ID_Level_1", dour16);
			string szAll = SheetManager.ReadSheetData("Wings.dat");
			if(szAll == null){
				GlobalDebug.LogError("no sheet Wings");
				return;
			}
			System.IO.StringReader reader = new StringReader(szAll);
			int iCount = SheetManager.ReadInt(reader);
			m_Rows = new WingsRow[iCount];
			for(int i = 0; i < m_Rows.Length; i++){
                m_Rows[i] = new WingsRow();
				m_Rows[i].iID = SheetManager.ReadInt(reader);
				m_Rows[i].sName = SheetManager.ReadString(reader);
				m_Rows[i].sIcon = SheetManager.ReadString(reader);
				m_Rows[i].sModelName1 = SheetManager.ReadString(reader);
				m_Rows[i].iLevel = SheetManager.ReadInt(reader);
				m_Rows[i].iUsingCost = SheetManager.ReadInt(reader);
				m_Rows[i].iNextLevel = SheetManager.ReadInt(reader);
				m_Rows[i].iNeedExp = SheetManager.ReadInt(reader);
				m_Rows[i].sUnlockMessage = SheetManager.ReadString(reader);
				m_Rows[i].sEffectDesc = SheetManager.ReadString(reader);
				m_Rows[i].sDesc = SheetManager.ReadString(reader);
				m_Rows[i].iAvatarID = SheetManager.ReadInt(reader);
				m_Rows[i].bAvaterShow = SheetManager.ReadBool(reader);
				m_Rows[i].iSkillID = SheetManager.ReadInt(reader);
				m_Rows[i].bIsShengxiao = SheetManager.ReadBool(reader);
				m_Rows[i].iShengXiaoID = SheetManager.ReadInt(reader);
				m_Rows[i].iEffectId = SheetManager.ReadInt(reader);
				// Four float columns follow the ints and bools and are read with ReadFloat at
				// exactly this position.
				m_Rows[i].fBunsDamage = SheetManager.ReadFloat(reader);
				m_Rows[i].fEHP = SheetManager.ReadFloat(reader);
				m_Rows[i].fHitRate = SheetManager.ReadFloat(reader);
				m_Rows[i].fDodgeRate = SheetManager.ReadFloat(reader);
				m_Rows[i].iCostType = SheetManager.ReadInt(reader);
				m_Rows[i].iRMB = SheetManager.ReadInt(reader);
				m_Rows[i].iMaxRMB = SheetManager.ReadInt(reader);
				m_Rows[i].iEvaluate = SheetManager.ReadInt(reader);
                // Collects every row of one wing id, e.g. three levels of id 10 under "10_2".
                string idxStrID_2 = m_Rows[i].iID.ToString() + "_" + "2";
                if (!m_dict_list_idx["ID_2"].ContainsKey(idxStrID_2))
                {
                    m_dict_list_idx["ID_2"].Add(idxStrID_2, new List<int>());
                }
                m_dict_list_idx["ID_2"][idxStrID_2].Add(i);

                // Groups rows by avatar id in the same way; rows with different iID values can
                // share one avatar list.
                string idxStrAvatarID_2 = m_Rows[i].iAvatarID.ToString() + "_" + "2";
                if (!m_dict_list_idx["AvatarID_2"].ContainsKey(idxStrAvatarID_2))
                {
                    m_dict_list_idx["AvatarID_2"].Add(idxStrAvatarID_2, new List<int>());
                }
                m_dict_list_idx["AvatarID_2"][idxStrAvatarID_2].Add(i);

                // Avatar 5 at level 2 gives "5_2_1". The list indexes above already include this
                // row, so if this check fails and reading stops, the row is listed by ID and
                // avatar but has no composite entries.
                string idxStrAvatarID_Level_1 = m_Rows[i].iAvatarID.ToString() + "_"+ m_Rows[i].iLevel.ToString() + "_" + "1";
                if (m_dict_idx["AvatarID_Level_1"].ContainsKey(idxStrAvatarID_Level_1))
                {
                    GlobalDebug.LogError("repeat idx AvatarID_Level_1:" + idxStrAvatarID_Level_1);
                    return;
                }
                m_dict_idx["AvatarID_Level_1"].Add(idxStrAvatarID_Level_1, (int)i);

                // Id 10 at level 3 gives "10_3_1". This check runs after the avatar pair was
                // added, so a failure here leaves the row only in AvatarID_Level_1.
                string idxStrID_Level_1 = m_Rows[i].iID.ToString() + "_"+ m_Rows[i].iLevel.ToString() + "_" + "1";
                if (m_dict_idx["ID_Level_1"].ContainsKey(idxStrID_Level_1))
                {
                    GlobalDebug.LogError("repeat idx ID_Level_1:" + idxStrID_Level_1);
                    return;
                }
                m_dict_idx["ID_Level_1"].Add(idxStrID_Level_1, (int)i);

            }
		}
        


		/// <summary>
		/// Returns all rows for the id in sheet order, or an empty list. A new list is built on
		/// each call, so changing it does not affect the index.
		/// </summary>
		public List<WingsRow> FindByID(int arg_iID){
            string idxStr = arg_iID.ToString() + "_2";
            if (!m_dict_list_idx["ID_2"].ContainsKey(idxStr)){return new List<WingsRow>();}
			List<int> IdList = m_dict_list_idx ["ID_2"] [idxStr];
			List<WingsRow> List = new List<WingsRow>();
			for (int i = 0; i < IdList.Count; i++){
				List.Add(m_Rows[IdList[i]]);
			}
			return List;
		}
		/// <summary>
		/// Same as FindByID, but grouped by iAvatarID; an unknown avatar id yields an empty list.
		/// </summary>
		public List<WingsRow> FindByAvatarID(int arg_iAvatarID){
            string idxStr = arg_iAvatarID.ToString() + "_2";
            if (!m_dict_list_idx["AvatarID_2"].ContainsKey(idxStr)){return new List<WingsRow>();}
			List<int> IdList = m_dict_list_idx ["AvatarID_2"] [idxStr];
			List<WingsRow> List = new List<WingsRow>();
			for (int i = 0; i < IdList.Count; i++){
				List.Add(m_Rows[IdList[i]]);
			}
			return List;
		}
	}
}
