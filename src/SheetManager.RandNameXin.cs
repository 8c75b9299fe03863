/*
 * Parses RandNameXin.dat into RandNameXinRow entries, each an iid and a names string, and indexes
 * them by iid for FindByID. GetAll hands back the internal array, so edits to its rows are seen by
 * FindByID too.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public partial class SheetManager {
    public class RandNameXinRow {
        public int iid;
        public string names;
    }
    
    public class _RandNameXin {
        RandNameXinRow[] mySheet;
        Dictionary<string,Dictionary<string,int>> myIndex = new Dictionary<string,Dictionary<string,int>>();
        Dictionary<string,Dictionary<string,List<int>>> myListIndex = new Dictionary<string,Dictionary<string,List<int>>>();
        
        public _RandNameXin() {
        }
        
        public RandNameXinRow[] GetAll() {
            return mySheet;
        }
        
        
        public void ReadData() {
            myIndex.Clear();
            myListIndex.Clear();
            Dictionary<string, int> ID_1_Index = new Dictionary<string, int>();
            myIndex.Add("ID_1", ID_1_Index);
            
            string text = SheetManager.ReadSheetData("RandNameXin.dat");
            // The error is logged and the empty index stays registered, so FindByID returns null
            // for every iid.
            if (text == null) {
                GlobalDebug.LogError("no sheet RandNameXin");
                return;
            }
            StringReader sr = new StringReader(text);
            // Row count, then an iid and a string per row, read strictly in that order.
            int n = SheetManager.ReadInt(sr);
            mySheet = new RandNameXinRow[n];
            for (int i = 0; i < mySheet.Length; i++) {
                mySheet[i] = new RandNameXinRow();
                
                mySheet[i].iid = SheetManager.ReadInt(sr);
                mySheet[i].names = SheetManager.ReadString(sr);
                
                // iid 300 gives the key "300_1".
                string ID_1_Index_idx = mySheet[i].iid.ToString() + "_1";
                // Loading halts at the first repeated iid; later slots of mySheet stay null.
                if (ID_1_Index.ContainsKey(ID_1_Index_idx)) {
                    GlobalDebug.LogError("repeat idx ID_1:" + ID_1_Index_idx);
                    return;
                }
                ID_1_Index.Add(ID_1_Index_idx, i);
            }
        }
        
        /// <summary>
        /// Null when the iid was never loaded or ReadData got no sheet text.
        /// </summary>
        public RandNameXinRow FindByID(int iid) {
            string ID_1_Index_idx = iid.ToString() + "_1";
            if (!myIndex["ID_1"].ContainsKey(ID_1_Index_idx)) {
                return null;
            }
            return mySheet[myIndex["ID_1"][ID_1_Index_idx]];
        }
        
    }
}
