/*
 * Loads the Drama sheet into DramaRow records and builds two lookups in one pass: a unique map
 * from iid to array position, and a grouping map from the barrier, difficulty and chapter progress
 * flag triple to the positions of all matching rows. Both Find methods read these maps by name, so
 * ReadData must run first; before it, the name lookup throws KeyNotFoundException. Rows are handed
 * out by reference, so GetAll and the Find methods share the same objects.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public partial class SheetManager {
    public class DramaRow {
        public int iid;
        public int src_data;
        public int barrier_id;
        public int difficult;
        public int chapter_progress_flag;
        public int next_iid;
        public string drama_csb;
        public string save_csb_key;
        public string trigger_condition;
        public int craft_type;
        public string npc_pic;
        public string dial;
        public string npc_name;
        public int npc_task;
    }
    
    public class _Drama {
        /// <summary>
        /// The index maps store positions into this array, and it is assigned only in ReadData,
        /// right after the maps are reset.
        /// </summary>
        DramaRow[] mySheet;
        /// <summary>
        /// Index name to a map from key string to one row position.
        /// </summary>
        Dictionary<string,Dictionary<string,int>> myIndex = new Dictionary<string,Dictionary<string,int>>();
        Dictionary<string,Dictionary<string,List<int>>> myListIndex = new Dictionary<string,Dictionary<string,List<int>>>();
        
        public _Drama() {
        }
        
        public DramaRow[] GetAll() {
            return mySheet;
        }
        
        
        /// <summary>
        /// The maps are registered before the file is read, so a null text still leaves the Find
        /// methods returning null or an empty list.
        /// </summary>
        public void ReadData() {
            myIndex.Clear();
            myListIndex.Clear();
            Dictionary<string, int> Index_1_Index = new Dictionary<string, int>();
            myIndex.Add("Index_1", Index_1_Index);
            Dictionary<string, List<int> > BarrierId_BarrierDiff_ChapterProgressFlag_2_Index = new Dictionary<string, List<int>>();
            myListIndex.Add("BarrierId_BarrierDiff_ChapterProgressFlag_2", BarrierId_BarrierDiff_ChapterProgressFlag_2_Index);
            
            string text = SheetManager.ReadSheetData("Drama.dat");
            if (text == null) {
                GlobalDebug.LogError("no sheet Drama");
                return;
            }
            StringReader sr = new StringReader(text);
            // Row count comes first; each row's fields follow in exactly the order read below, so
            // this sequence must match the data file's columns.
            int n = SheetManager.ReadInt(sr);
            mySheet = new DramaRow[n];
            for (int i = 0; i < mySheet.Length; i++) {
                mySheet[i] = new DramaRow();
                
                mySheet[i].iid = SheetManager.ReadInt(sr);
                mySheet[i].src_data = SheetManager.ReadInt(sr);
                mySheet[i].barrier_id = SheetManager.ReadInt(sr);
                mySheet[i].difficult = SheetManager.ReadInt(sr);
                mySheet[i].chapter_progress_flag = SheetManager.ReadInt(sr);
                mySheet[i].next_iid = SheetManager.ReadInt(sr);
                mySheet[i].drama_csb = SheetManager.ReadString(sr);
                mySheet[i].save_csb_key = SheetManager.ReadString(sr);
                mySheet[i].trigger_condition = SheetManager.ReadString(sr);
                mySheet[i].craft_type = SheetManager.ReadInt(sr);
                mySheet[i].npc_pic = SheetManager.ReadString(sr);
                mySheet[i].dial = SheetManager.ReadString(sr);
                mySheet[i].npc_name = SheetManager.ReadString(sr);
                mySheet[i].npc_task = SheetManager.ReadInt(sr);
                
                // iid 1001 gives the key "1001_1".
                string Index_1_Index_idx = mySheet[i].iid.ToString() + "_1";
                // A repeated iid stops the load here; this and later slots of mySheet stay null
                // and unindexed.
                if (Index_1_Index.ContainsKey(Index_1_Index_idx)) {
                    GlobalDebug.LogError("repeat idx Index_1:" + Index_1_Index_idx);
                    return;
                }
                Index_1_Index.Add(Index_1_Index_idx, i);
                // The grouping key is barrier, difficulty and chapter progress flag, e.g. barrier 5,
                // difficulty 2, flag 1 gives "5_2_1_2".
                string BarrierId_BarrierDiff_ChapterProgressFlag_2_Index_idx = mySheet[i].barrier_id.ToString() + "_" + mySheet[i].difficult.ToString() + "_" + mySheet[i].chapter_progress_flag.ToString() + "_2";
                if (!BarrierId_BarrierDiff_ChapterProgressFlag_2_Index.ContainsKey(BarrierId_BarrierDiff_ChapterProgressFlag_2_Index_idx)) {
                    BarrierId_BarrierDiff_ChapterProgressFlag_2_Index.Add(BarrierId_BarrierDiff_ChapterProgressFlag_2_Index_idx, new List<int>());
                }
                // Positions are appended in file order, which is the order the list Find returns.
                BarrierId_BarrierDiff_ChapterProgressFlag_2_Index[BarrierId_BarrierDiff_ChapterProgressFlag_2_Index_idx].Add(i);
            }
        }
        
        /// <summary>
        /// The argument is matched against iid, not used as an array position: FindByIndex(1001)
        /// returns the row whose iid is 1001, or null.
        /// </summary>
        public DramaRow FindByIndex(int index) {
            string Index_1_Index_idx = index.ToString() + "_1";
            if (!myIndex["Index_1"].ContainsKey(Index_1_Index_idx)) {
                return null;
            }
            return mySheet[myIndex["Index_1"][Index_1_Index_idx]];
        }
        
        /// <summary>
        /// Returns an empty list, not null, on no match.
        /// </summary>
        public List<DramaRow> FindByBarrierId_BarrierDiff_ChapterProgressFlag(int Id, int difficult, int chapter_progress_flag) {
            // Arguments map to barrier_id, difficult and chapter_progress_flag in that order, the
            // same order as the key built in ReadData.
            string BarrierId_BarrierDiff_ChapterProgressFlag_2_Index_idx = Id.ToString() + "_" + difficult.ToString() + "_" + chapter_progress_flag.ToString() + "_2";
            if (!myListIndex["BarrierId_BarrierDiff_ChapterProgressFlag_2"].ContainsKey(BarrierId_BarrierDiff_ChapterProgressFlag_2_Index_idx)) {
                return new List<DramaRow>();
            }
            List<int> idxlist = myListIndex["BarrierId_BarrierDiff_ChapterProgressFlag_2"][BarrierId_BarrierDiff_ChapterProgressFlag_2_Index_idx];
            // A fresh list is built each call, so callers can change it without touching the
            // index.
            List<DramaRow> rlist = new List<DramaRow>();
            for (int i = 0; i < idxlist.Count; i++) {
                rlist.Add(mySheet[idxlist[i]]);
            }
            return rlist;
        }
        
    }
}
