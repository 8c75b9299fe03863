/*
 * Defines StoreGiftRow, a record of fourteen fields of mixed types, and the storage side of
 * _StoreGift: the row array, a unique and a grouping index map, and GetAll, which returns the
 * array itself rather than a copy.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class SheetManager {
    public class StoreGiftRow {
        public int id;
        public string cycle;
        public int type;
        public string Resource;
        public int money_type;
        public bool IsItem;
        public bool IsEffective;
        public string cost;
        public string gift;
        public string Describe;
        public int gotTime;
        public int compTimes;
        public bool IsDisCount;
        public int giftId;
    }
    
    public partial class _StoreGift {
        /// <summary>
        /// Null until assigned.
        /// </summary>
        StoreGiftRow[] mySheet;
        Dictionary<string,Dictionary<string,int>> myIndex = new Dictionary<string,Dictionary<string,int>>();
        Dictionary<string,Dictionary<string,List<int>>> myListIndex = new Dictionary<string,Dictionary<string,List<int>>>();
        
        public _StoreGift() {
        }
        
        public StoreGiftRow[] GetAll() {
            return mySheet;
        }
        
        
    }
}
