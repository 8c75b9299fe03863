/*
 * Loads Store.dat into StoreRow records and builds three lookups in one pass: a unique map by id,
 * a grouping map by commodity_type, and a unique map by the commodity_type and commodity_idx pair.
 * FindByID and FindByType_Idx return a single row or null, while FindByType returns every row of a
 * type as a new list. All three rely on maps that ReadData registers, so it must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public partial class SheetManager {
    public class StoreRow {
        public int id;
        public int commodity_type;
        public int commodity_idx;
        public string Resource;
        public string Name;
        public string Descirbe;
        public int MoneyType;
        public int MoneyPrice;
        public int MoneyPriceMax;
        public int rate_type;
        public int buytimes;
        public bool PopDownReward;
        public bool SpecialGiveRole;
        public string SetSaleTime;
        public int RMB;
        public int GoldCount;
        public int RMBCount;
        public int BodyID;
    }
    
    public class _Store {
        StoreRow[] mySheet;
        Dictionary<string,Dictionary<string,int>> myIndex = new Dictionary<string,Dictionary<string,int>>();
        Dictionary<string,Dictionary<string,List<int>>> myListIndex = new Dictionary<string,Dictionary<string,List<int>>>();
        
        public _Store() {
        }
        
        public StoreRow[] GetAll() {
            return mySheet;
        }
        
        
        public void ReadData() {
            myIndex.Clear();
            myListIndex.Clear();
            Dictionary<string, int> ID_1_Index = new Dictionary<string, int>();
            myIndex.Add("ID_1", ID_1_Index);
            Dictionary<string, List<int> > Type_2_Index = new Dictionary<string, List<int>>();
            myListIndex.Add("Type_2", Type_2_Index);
            // All three maps exist before the file is read, so a missing sheet still lets each
            // Find answer with null or an empty list.
            Dictionary<string, int> Type_Idx_1_Index = new Dictionary<string, int>();
            myIndex.Add("Type_Idx_1", Type_Idx_1_Index);
            
            string text = SheetManager.ReadSheetData("Store.dat");
            if (text == null) {
                GlobalDebug.LogError("no sheet Store");
                return;
            }
            StringReader sr = new StringReader(text);
            int n = SheetManager.ReadInt(sr);
            mySheet = new StoreRow[n];
            for (int i = 0; i < mySheet.Length; i++) {
                mySheet[i] = new StoreRow();
                
                // Fields are read in this exact order; the sequence must match the columns in
                // Store.dat, including the two bools read into PopDownReward and SpecialGiveRole.
                mySheet[i].id = SheetManager.ReadInt(sr);
                mySheet[i].commodity_type = SheetManager.ReadInt(sr);
                mySheet[i].commodity_idx = SheetManager.ReadInt(sr);
                mySheet[i].Resource = SheetManager.ReadString(sr);
                mySheet[i].Name = SheetManager.ReadString(sr);
                mySheet[i].Descirbe = SheetManager.ReadString(sr);
                mySheet[i].MoneyType = SheetManager.ReadInt(sr);
                mySheet[i].MoneyPrice = SheetManager.ReadInt(sr);
                mySheet[i].MoneyPriceMax = SheetManager.ReadInt(sr);
                mySheet[i].rate_type = SheetManager.ReadInt(sr);
                mySheet[i].buytimes = SheetManager.ReadInt(sr);
                mySheet[i].PopDownReward = SheetManager.ReadBool(sr);
                mySheet[i].SpecialGiveRole = SheetManager.ReadBool(sr);
                mySheet[i].SetSaleTime = SheetManager.ReadString(sr);
                mySheet[i].RMB = SheetManager.ReadInt(sr);
                mySheet[i].GoldCount = SheetManager.ReadInt(sr);
                mySheet[i].RMBCount = SheetManager.ReadInt(sr);
                mySheet[i].BodyID = SheetManager.ReadInt(sr);
                
                // Unique id key, e.g. id 501 gives "501_1".
                string ID_1_Index_idx = mySheet[i].id.ToString() + "_1";
                // A repeated id stops the load before this row reaches the other two maps.
                if (ID_1_Index.ContainsKey(ID_1_Index_idx)) {
                    GlobalDebug.LogError("repeat idx ID_1:" + ID_1_Index_idx);
                    return;
                }
                ID_1_Index.Add(ID_1_Index_idx, i);
                // Rows of one commodity_type collect in file order; type 3 gives the key "3_2".
                string Type_2_Index_idx = mySheet[i].commodity_type.ToString() + "_2";
                if (!Type_2_Index.ContainsKey(Type_2_Index_idx)) {
                    Type_2_Index.Add(Type_2_Index_idx, new List<int>());
                }
                Type_2_Index[Type_2_Index_idx].Add(i);
                // The type and idx pair must be unique, e.g. type 3 with idx 12 gives "3_12_1";
                // the "_" separator keeps pairs such as 1 and 23 apart from 12 and 3.
                string Type_Idx_1_Index_idx = mySheet[i].commodity_type.ToString() + "_" + mySheet[i].commodity_idx.ToString() + "_1";
                // A duplicate pair stops loading after this row was already added to the id and
                // type maps, so FindByID and FindByType can return it while FindByType_Idx cannot.
                if (Type_Idx_1_Index.ContainsKey(Type_Idx_1_Index_idx)) {
                    GlobalDebug.LogError("repeat idx Type_Idx_1:" + Type_Idx_1_Index_idx);
                    return;
                }
                Type_Idx_1_Index.Add(Type_Idx_1_Index_idx, i);
            }
        }
        
        public StoreRow FindByID(int id) {
            string ID_1_Index_idx = id.ToString() + "_1";
            if (!myIndex["ID_1"].ContainsKey(ID_1_Index_idx)) {
                return null;
            }
            return mySheet[myIndex["ID_1"][ID_1_Index_idx]];
        }
        
        /// <summary>
        /// An unknown type gives a new empty list, never null; the rows inside are the same objects
        /// GetAll exposes.
        /// </summary>
        public List<StoreRow> FindByType(int type) {
            string Type_2_Index_idx = type.ToString() + "_2";
            if (!myListIndex["Type_2"].ContainsKey(Type_2_Index_idx)) {
                return new List<StoreRow>();
            }
            List<int> idxlist = myListIndex["Type_2"][Type_2_Index_idx];
            List<StoreRow> rlist = new List<StoreRow>();
            for (int i = 0; i < idxlist.Count; i++) {
                rlist.Add(mySheet[idxlist[i]]);
            }
            return rlist;
        }
        
        /// <summary>
        /// Arguments are combined in the same order as in ReadData: type first, then idx.
        /// </summary>
        public StoreRow FindByType_Idx(int commodity_type, int commodity_idx) {
            string Type_Idx_1_Index_idx = commodity_type.ToString() + "_" + commodity_idx.ToString() + "_1";
            if (!myIndex["Type_Idx_1"].ContainsKey(Type_Idx_1_Index_idx)) {
                return null;
            }
            return mySheet[myIndex["Type_Idx_1"][Type_Idx_1_Index_idx]];
        }
        
    }
}
