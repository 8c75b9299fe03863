/*
 * Loads RandNameForbidden.dat, a list of rows each holding an iid and a names string, and indexes
 * them by iid so FindByID can return one row. ReadData must be called before FindByID, which reads
 * the "ID_1" map it registers.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public partial class SheetManager {
    public class RandNameForbiddenRow {
        public int iid;
        public string names;
    }
    
    public class _RandNameForbidden {
        RandNameForbiddenRow[] mySheet;
        Dictionary<string,Dictionary<string,int>> myIndex = new Dictionary<string,Dictionary<string,int>>();
        Dictionary<string,Dictionary<string,List<int>>> myListIndex = new Dictionary<string,Dictionary<string,List<int>>>();
        
        public _RandNameForbidden() {
        }
        
        public RandNameForbiddenRow[] GetAll() {
            return mySheet;
        }
        
        
        public void ReadData() {
            myIndex.Clear();
            myListIndex.Clear();
            Dictionary<string, int> ID_1_Index = new Dictionary<string, int>();
            myIndex.Add("ID_1", ID_1_Index);
            
            string text = SheetManager.ReadSheetData("RandNameForbidden.dat");
            if (text == null) {
                GlobalDebug.LogError("no sheet RandNameForbidden");
                return;
            }
            StringReader sr = new StringReader(text);
            // Row count first, then an iid and a string for each row.
            int n = SheetManager.ReadInt(sr);
            mySheet = new RandNameForbiddenRow[n];
            for (int i = 0; i < mySheet.Length; i++) {
                mySheet[i] = new RandNameForbiddenRow();
                
                mySheet[i].iid = SheetManager.ReadInt(sr);
                mySheet[i].names = SheetManager.ReadString(sr);
                
                // Key is iid plus "_1", e.g. iid 7 gives "7_1".
                string ID_1_Index_idx = mySheet[i].iid.ToString() + "_1";
                // A repeated iid ends loading; the remaining array slots stay null and GetAll
                // returns them as such.
                if (ID_1_Index.ContainsKey(ID_1_Index_idx)) {
                    GlobalDebug.LogError("repeat idx ID_1:" + ID_1_Index_idx);
                    return;
                }
                ID_1_Index.Add(ID_1_Index_idx, i);
            }
        }
        
        /// <summary>
        /// Returns the row whose iid equals the argument, or null when none was loaded.
        /// </summary>
        public RandNameForbiddenRow FindByID(int iid) {
            string ID_1_Index_idx = iid.ToString() + "_1";
            if (!myIndex["ID_1"].ContainsKey(ID_1_Index_idx)) {
                return null;
            }
            return mySheet[myIndex["ID_1"][ID_1_Index_idx]];
        }
        
    }
}
