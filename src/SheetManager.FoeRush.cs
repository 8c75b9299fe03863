/*
 * Loads the FoeRush sheet into _array and groups the rows by their ID and Diff pair, so
 * FindByID_Diff can return every row for one combination. No unique index is built; myIndex is
 * cleared but stays empty. ReadData must run before FindByID_Diff, which otherwise throws on the
 * missing "ID_Diff_2" entry.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public partial class SheetManager {
    public partial class _FoeRush {
        Dictionary<string,Dictionary<string,int>> myIndex = new Dictionary<string,Dictionary<string,int>>();
        Dictionary<string,Dictionary<string,List<int>>> myListIndex = new Dictionary<string,Dictionary<string,List<int>>>();
        
        public _FoeRush() {
        }
        
        public FoeRushRow[] GetAll() {
            return _array;
        }
        
        
        public void ReadData() {
            myIndex.Clear();
            myListIndex.Clear();
            Dictionary<string, List<int> > ID_Diff_2_Index = new Dictionary<string, List<int>>();
            myListIndex.Add("ID_Diff_2", ID_Diff_2_Index);
            
            string text = SheetManager.ReadSheetData("FoeRush.dat");
            // The list index is already registered at this point, so with no text every lookup
            // returns an empty list.
            if (text == null) {
                GlobalDebug.LogError("no sheet FoeRush");
                return;
            }
            StringReader sr = new StringReader(text);
            // Row count first, then four integers per row in the order below.
            int n = SheetManager.ReadInt(sr);
            _array = new FoeRushRow[n];
            for (int i = 0; i < _array.Length; i++) {
                _array[i] = new FoeRushRow();
                
                _array[i].ID = SheetManager.ReadInt(sr);
                _array[i].Diff = SheetManager.ReadInt(sr);
                _array[i].foeID = SheetManager.ReadInt(sr);
                _array[i].foeCount = SheetManager.ReadInt(sr);
                
                // Key is "ID_Diff_2": level ID 7 (ID) and difficulty 3 (Diff) give "7_3_2".
                // Duplicates are allowed and collect into one list.
                string ID_Diff_2_Index_idx = _array[i].ID.ToString() + "_" + _array[i].Diff.ToString() + "_2";
                if (!ID_Diff_2_Index.ContainsKey(ID_Diff_2_Index_idx)) {
                    ID_Diff_2_Index.Add(ID_Diff_2_Index_idx, new List<int>());
                }
                ID_Diff_2_Index[ID_Diff_2_Index_idx].Add(i);
            }
        }
        
        /// <summary>
        /// Despite the parameter names, the first argument is compared with a row's ID and the
        /// second with its Diff. An unknown pair yields a new empty list rather than null; matched
        /// rows come back in file order as shared references.
        /// </summary>
        public List<FoeRushRow> FindByID_Diff(int Model_Key, int Group_Key) {
            string ID_Diff_2_Index_idx = Model_Key.ToString() + "_" + Group_Key.ToString() + "_2";
            if (!myListIndex["ID_Diff_2"].ContainsKey(ID_Diff_2_Index_idx)) {
                return new List<FoeRushRow>();
            }
            List<int> idxlist = myListIndex["ID_Diff_2"][ID_Diff_2_Index_idx];
            List<FoeRushRow> rlist = new List<FoeRushRow>();
            for (int i = 0; i < idxlist.Count; i++) {
                rlist.Add(_array[idxlist[i]]);
            }
            return rlist;
        }
        
    }
}
