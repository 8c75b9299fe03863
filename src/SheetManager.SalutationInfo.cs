/*
 * Loads SalutationInfo.dat into SalutationInfoRow records keyed by Level, one row per level, so
 * FindByLevel can return a single row. Each row is a Level, two strings, then fourteen integers,
 * read in that order from one shared reader. ReadData has to run before FindByLevel, since the
 * "Level_1" map is registered there.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public partial class SheetManager {
    public class SalutationInfoRow {
        public int Level;
        public string LevelUpSrc;
        public string NameSrc;
        public int StarQuality;
        public int WhetherBaoTu;
        public int LeFeederExpCoefficient;
        public int RatiocinationExpCoefficient;
        public int InfectExpCoefficient;
        public int LimitLevel;
        public int CriticalBasis;
        public int MaxCriticalBasis;
        public int CriticalMultiple;
        public int AttackResistCoefficient;
        public int MagicAttackCoefficient;
        public int SpeedResistCoefficient;
        public int HpCoefficient;
        public int DefenseResistCoefficient;
    }
    
    public class _SalutationInfo {
        /// <summary>
        /// Rows in file order; the Level_1 map stores positions into this array.
        /// </summary>
        SalutationInfoRow[] mySheet;
        Dictionary<string,Dictionary<string,int>> myIndex = new Dictionary<string,Dictionary<string,int>>();
        Dictionary<string,Dictionary<string,List<int>>> myListIndex = new Dictionary<string,Dictionary<string,List<int>>>();
        
        public _SalutationInfo() {
        }
        
        public SalutationInfoRow[] GetAll() {
            return mySheet;
        }
        
        
        public void ReadData() {
            myIndex.Clear();
            myListIndex.Clear();
            // Created and registered before the read, so an absent file still leaves FindByLevel
            // able to answer null.
            Dictionary<string, int> Level_1_Index = new Dictionary<string, int>();
            myIndex.Add("Level_1", Level_1_Index);
            
            string text = SheetManager.ReadSheetData("SalutationInfo.dat");
            if (text == null) {
                GlobalDebug.LogError("no sheet SalutationInfo");
                return;
            }
            StringReader sr = new StringReader(text);
            int n = SheetManager.ReadInt(sr);
            mySheet = new SalutationInfoRow[n];
            for (int i = 0; i < mySheet.Length; i++) {
                mySheet[i] = new SalutationInfoRow();
                
                // These reads consume the stream by position; the sequence must mirror the data
                // file's columns, and a field added to the row type needs a read inserted at the
                // matching place.
                mySheet[i].Level = SheetManager.ReadInt(sr);
                mySheet[i].LevelUpSrc = SheetManager.ReadString(sr);
                mySheet[i].NameSrc = SheetManager.ReadString(sr);
                mySheet[i].StarQuality = SheetManager.ReadInt(sr);
                mySheet[i].WhetherBaoTu = SheetManager.ReadInt(sr);
                mySheet[i].LeFeederExpCoefficient = SheetManager.ReadInt(sr);
                mySheet[i].RatiocinationExpCoefficient = SheetManager.ReadInt(sr);
                mySheet[i].InfectExpCoefficient = SheetManager.ReadInt(sr);
                mySheet[i].LimitLevel = SheetManager.ReadInt(sr);
                mySheet[i].CriticalBasis = SheetManager.ReadInt(sr);
                mySheet[i].MaxCriticalBasis = SheetManager.ReadInt(sr);
                mySheet[i].CriticalMultiple = SheetManager.ReadInt(sr);
                mySheet[i].AttackResistCoefficient = SheetManager.ReadInt(sr);
                mySheet[i].MagicAttackCoefficient = SheetManager.ReadInt(sr);
                mySheet[i].SpeedResistCoefficient = SheetManager.ReadInt(sr);
                mySheet[i].HpCoefficient = SheetManager.ReadInt(sr);
                mySheet[i].DefenseResistCoefficient = SheetManager.ReadInt(sr);
                
                // Key is the level plus "_1", e.g. Level 12 gives "12_1".
                string Level_1_Index_idx = mySheet[i].Level.ToString() + "_1";
                // Two rows with the same Level end the load here; the current and later entries
                // stay null and unindexed, so FindByLevel returns null for those levels.
                if (Level_1_Index.ContainsKey(Level_1_Index_idx)) {
                    GlobalDebug.LogError("repeat idx Level_1:" + Level_1_Index_idx);
                    return;
                }
                Level_1_Index.Add(Level_1_Index_idx, i);
            }
        }
        
        /// <summary>
        /// Returns the row for that exact Level; there is no fallback to a nearby level, so a gap
        /// in the sheet yields null.
        /// </summary>
        public SalutationInfoRow FindByLevel(int Level) {
            string Level_1_Index_idx = Level.ToString() + "_1";
            if (!myIndex["Level_1"].ContainsKey(Level_1_Index_idx)) {
                return null;
            }
            return mySheet[myIndex["Level_1"][Level_1_Index_idx]];
        }
        
    }
}
