/*
 * Loads the FunctionOpen sheet into FunctionOpenRow records and indexes them by ID so FindByID can
 * fetch one row directly. Each row mixes integers, strings, a bool and a float, read in a fixed
 * order from one shared reader. ReadData must run before FindByID, because the "ID_1" map only
 * exists after it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public partial class SheetManager {
    public class FunctionOpenRow {
        public int ID;
        public bool HeartChange;
        public string InteriorShowThree;
        public int ManipulateState;
        public string Interior;
        public float OnOffInteriorPos;
        public string Manipulate;
        public string OnOffLobbyPos;
        public int planet_id;
        public int ContinentId;
        public string FunctionResources;
    }
    
    public class _FunctionOpen {
        FunctionOpenRow[] mySheet;
        Dictionary<string,Dictionary<string,int>> myIndex = new Dictionary<string,Dictionary<string,int>>();
        Dictionary<string,Dictionary<string,List<int>>> myListIndex = new Dictionary<string,Dictionary<string,List<int>>>();
        
        public _FunctionOpen() {
        }
        
        public FunctionOpenRow[] GetAll() {
            return mySheet;
        }
        
        
        public void ReadData() {
            myIndex.Clear();
            myListIndex.Clear();
            // Registered before the file is read, so a missing sheet leaves an empty but usable
            // index.
            Dictionary<string, int> ID_1_Index = new Dictionary<string, int>();
            myIndex.Add("ID_1", ID_1_Index);
            
            string text = SheetManager.ReadSheetData("FunctionOpen.dat");
            if (text == null) {
                GlobalDebug.LogError("no sheet FunctionOpen");
                return;
            }
            StringReader sr = new StringReader(text);
            int n = SheetManager.ReadInt(sr);
            mySheet = new FunctionOpenRow[n];
            for (int i = 0; i < mySheet.Length; i++) {
                mySheet[i] = new FunctionOpenRow();
                
                // The read sequence must match the column layout of FunctionOpen.dat exactly; one
                // extra or missing read shifts every later field and row.
                mySheet[i].ID = SheetManager.ReadInt(sr);
                mySheet[i].HeartChange = SheetManager.ReadBool(sr);
                mySheet[i].InteriorShowThree = SheetManager.ReadString(sr);
                mySheet[i].ManipulateState = SheetManager.ReadInt(sr);
                mySheet[i].Interior = SheetManager.ReadString(sr);
                mySheet[i].OnOffInteriorPos = SheetManager.ReadFloat(sr);
                mySheet[i].Manipulate = SheetManager.ReadString(sr);
                mySheet[i].OnOffLobbyPos = SheetManager.ReadString(sr);
                mySheet[i].planet_id = SheetManager.ReadInt(sr);
                mySheet[i].ContinentId = SheetManager.ReadInt(sr);
                mySheet[i].FunctionResources = SheetManager.ReadString(sr);
                
                // Key is ID plus "_1", e.g. ID 40 gives "40_1".
                string ID_1_Index_idx = mySheet[i].ID.ToString() + "_1";
                // On a repeated ID loading stops here; this and all later array entries remain
                // null and unindexed.
                if (ID_1_Index.ContainsKey(ID_1_Index_idx)) {
                    GlobalDebug.LogError("repeat idx ID_1:" + ID_1_Index_idx);
                    return;
                }
                ID_1_Index.Add(ID_1_Index_idx, i);
            }
        }
        
        /// <summary>
        /// mod_key is compared with a row's ID; returns null when no row has it.
        /// </summary>
        public FunctionOpenRow FindByID(int mod_key) {
            string ID_1_Index_idx = mod_key.ToString() + "_1";
            if (!myIndex["ID_1"].ContainsKey(ID_1_Index_idx)) {
                return null;
            }
            return mySheet[myIndex["ID_1"][ID_1_Index_idx]];
        }
        
    }
}
