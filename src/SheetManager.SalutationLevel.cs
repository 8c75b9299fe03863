/*
 * Loads SalutationLevel.dat as pairs of Level and LevelExp and indexes them by Level so
 * FindByLevel returns one pair directly. ReadData must precede FindByLevel, which reads the
 * "Level_1" map that ReadData registers.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public partial class SheetManager {
    public class SalutationLevelRow {
        public int Level;
        public int LevelExp;
    }
    
    public class _SalutationLevel {
        SalutationLevelRow[] mySheet;
        Dictionary<string,Dictionary<string,int>> myIndex = new Dictionary<string,Dictionary<string,int>>();
        Dictionary<string,Dictionary<string,List<int>>> myListIndex = new Dictionary<string,Dictionary<string,List<int>>>();
        
        public _SalutationLevel() {
        }
        
        public SalutationLevelRow[] GetAll() {
            return mySheet;
        }
        
        
        /// <summary>
        /// Clears and rebuilds the index maps each call, so calling it again reloads the sheet from
        /// scratch.
        /// </summary>
        public void ReadData() {
            myIndex.Clear();
            myListIndex.Clear();
            Dictionary<string, int> Level_1_Index = new Dictionary<string, int>();
            myIndex.Add("Level_1", Level_1_Index);
            
            string text = SheetManager.ReadSheetData("SalutationLevel.dat");
            if (text == null) {
                GlobalDebug.LogError("no sheet SalutationLevel");
                return;
            }
            StringReader sr = new StringReader(text);
            // First integer is the row count; each row is then two integers.
            int n = SheetManager.ReadInt(sr);
            mySheet = new SalutationLevelRow[n];
            for (int i = 0; i < mySheet.Length; i++) {
                mySheet[i] = new SalutationLevelRow();
                
                mySheet[i].Level = SheetManager.ReadInt(sr);
                mySheet[i].LevelExp = SheetManager.ReadInt(sr);
                
                // Level 5 becomes the key "5_1".
                string Level_1_Index_idx = mySheet[i].Level.ToString() + "_1";
                // A repeated Level stops the load, leaving this and later array slots null.
                if (Level_1_Index.ContainsKey(Level_1_Index_idx)) {
                    GlobalDebug.LogError("repeat idx Level_1:" + Level_1_Index_idx);
                    return;
                }
                Level_1_Index.Add(Level_1_Index_idx, i);
            }
        }
        
        /// <summary>
        /// Exact Level lookup; returns null for levels absent from the sheet or not reached because
        /// loading stopped early.
        /// </summary>
        public SalutationLevelRow FindByLevel(int level) {
            string Level_1_Index_idx = level.ToString() + "_1";
            if (!myIndex["Level_1"].ContainsKey(Level_1_Index_idx)) {
                return null;
            }
            return mySheet[myIndex["Level_1"][Level_1_Index_idx]];
        }
        
    }
}
