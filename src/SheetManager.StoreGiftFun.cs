/*
 * Loads StoreGiftFun.dat into StoreGiftFunRow records and indexes them by src_data, which serves
 * as the unique key, so FindByID can return one row. Each row is read field by field from one
 * shared reader in the declared order. ReadData must run before FindByID, which otherwise throws
 * on the missing "ID_1" entry.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public partial class SheetManager {
    public class StoreGiftFunRow {
        public int src_data;
        public string trigger_condition;
        public string PopDeadline;
        public int GiftContinueTime;
        public string GiftName;
        public string GiftImage;
        public string GiftDescribe;
        public int TotalTimes;
        public int RefreshTime;
        public int GiftDiscount;
        public int SalesPrice;
        public int DisplayType;
        public int DisplayOrder;
        public string PopDeadlineData;
    }
    
    public class _StoreGiftFun {
        /// <summary>
        /// Filled by ReadData; GetAll returns this same array, so changes to its rows show up in
        /// FindByID results.
        /// </summary>
        StoreGiftFunRow[] mySheet;
        Dictionary<string,Dictionary<string,int>> myIndex = new Dictionary<string,Dictionary<string,int>>();
        Dictionary<string,Dictionary<string,List<int>>> myListIndex = new Dictionary<string,Dictionary<string,List<int>>>();
        
        public _StoreGiftFun() {
        }
        
        public StoreGiftFunRow[] GetAll() {
            return mySheet;
        }
        
        
        public void ReadData() {
            myIndex.Clear();
            myListIndex.Clear();
            // Named ID_1 but keyed by src_data; registered before reading so an absent file leaves
            // it empty rather than missing.
            Dictionary<string, int> ID_1_Index = new Dictionary<string, int>();
            myIndex.Add("ID_1", ID_1_Index);
            
            string text = SheetManager.ReadSheetData("StoreGiftFun.dat");
            if (text == null) {
                GlobalDebug.LogError("no sheet StoreGiftFun");
                return;
            }
            StringReader sr = new StringReader(text);
            // Leading integer is the row count; fourteen fields follow per row.
            int n = SheetManager.ReadInt(sr);
            mySheet = new StoreGiftFunRow[n];
            for (int i = 0; i < mySheet.Length; i++) {
                mySheet[i] = new StoreGiftFunRow();
                
                mySheet[i].src_data = SheetManager.ReadInt(sr);
                mySheet[i].trigger_condition = SheetManager.ReadString(sr);
                mySheet[i].PopDeadline = SheetManager.ReadString(sr);
                mySheet[i].GiftContinueTime = SheetManager.ReadInt(sr);
                mySheet[i].GiftName = SheetManager.ReadString(sr);
                mySheet[i].GiftImage = SheetManager.ReadString(sr);
                mySheet[i].GiftDescribe = SheetManager.ReadString(sr);
                mySheet[i].TotalTimes = SheetManager.ReadInt(sr);
                mySheet[i].RefreshTime = SheetManager.ReadInt(sr);
                mySheet[i].GiftDiscount = SheetManager.ReadInt(sr);
                mySheet[i].SalesPrice = SheetManager.ReadInt(sr);
                mySheet[i].DisplayType = SheetManager.ReadInt(sr);
                mySheet[i].DisplayOrder = SheetManager.ReadInt(sr);
                mySheet[i].PopDeadlineData = SheetManager.ReadString(sr);
                
                // Key is src_data plus "_1", e.g. src_data 2001 gives "2001_1".
                string ID_1_Index_idx = mySheet[i].src_data.ToString() + "_1";
                // A repeated src_data stops the load; this row and all later ones stay null in
                // mySheet and are absent from the index.
                if (ID_1_Index.ContainsKey(ID_1_Index_idx)) {
                    GlobalDebug.LogError("repeat idx ID_1:" + ID_1_Index_idx);
                    return;
                }
                ID_1_Index.Add(ID_1_Index_idx, i);
            }
        }
        
        /// <summary>
        /// mod_key is compared with src_data; returns null if no loaded row carries it.
        /// </summary>
        public StoreGiftFunRow FindByID(int mod_key) {
            string ID_1_Index_idx = mod_key.ToString() + "_1";
            if (!myIndex["ID_1"].ContainsKey(ID_1_Index_idx)) {
                return null;
            }
            return mySheet[myIndex["ID_1"][ID_1_Index_idx]];
        }
        
    }
}
