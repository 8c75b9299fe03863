/*
 * Loads fixed-layout tables from sheet files and indexes their rows for lookup by key. Each
 * table's ReadData clears its maps and registers the empty ones it needs. It then fetches the text
 * through SheetManager.ReadSheetData and reads a row count, followed by each row's fields in a
 * fixed order from one StringReader, filling unique maps (key to one row position) and grouped
 * maps (key to a list of positions) as rows arrive. The Find methods rebuild the same string keys
 * from their arguments and resolve them against those maps and the row array, so they return
 * results only after ReadData has run. Unique keys end in "_1", grouped keys end in "_2", and
 * compound keys join their parts with underscores.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using ICSharpCode.SharpZipLib.GZip;


public partial class SheetManager
{
    public partial class _Achievement {
        /// <summary>
        /// Rebuilds the row array and a grouped index in which each row's ID plus "_2" maps to the
        /// positions of every row carrying that ID. Repeated IDs are collected rather than
        /// rejected, so unlike the unique indexes below this load never stops early.
        /// </summary>
        public void ReadData()
        {
            // Both maps are emptied first, so a second call does not leave positions from an
            // earlier load that would point at the wrong rows of the new array, or past its end.
            this.IDData.Clear();
            this.IndexData.Clear();
            Dictionary<string, List<int>> dict_0 = new Dictionary<string, List<int>>();
            // The bucket map is registered before reading, so FindByType can index IndexData["Type_2"]
            // without a KeyNotFoundException even when the sheet failed to load.
            this.IndexData.Add ("Type_2", dict_0);
            string strText = SheetManager.ReadSheetData("Achievement.dat");
            // A null text means the sheet could not be fetched. The method logs and returns before
            // data is reassigned, so data keeps whatever an earlier load left while the bucket map
            // stays empty.
            if (strText == null)
            {
                GlobalDebug.LogError("no sheet Achievement");
                return;
            }
            System.IO.StringReader sr = new System.IO.StringReader(strText);
            // The first value is the row count, and the fields of each row follow in exactly the
            // order read below. Reading one field too many, too few, or with the wrong type shifts
            // every later value in the stream.
            int rowNum = SheetManager.ReadInt(sr);
            this.data = new SheetManager.AchievementRow[rowNum];
            for(int rowIdx=0;rowIdx<this.data.Length;rowIdx++)
            {
                this.data[rowIdx] = new SheetManager.AchievementRow();
                this.data[rowIdx].ID = SheetManager.ReadInt(sr);
                this.data[rowIdx].isSingle = SheetManager.ReadInt(sr);
                this.data[rowIdx].MissionLimit = SheetManager.ReadInt(sr);
                this.data[rowIdx].LimitKeyID = SheetManager.ReadString(sr);
                this.data[rowIdx].MissionName = SheetManager.ReadString(sr);
                this.data[rowIdx].RewardListID = SheetManager.ReadString(sr);
                this.data[rowIdx].MissionDescribe = SheetManager.ReadString(sr);
                this.data[rowIdx].MissionIcon = SheetManager.ReadString(sr);
                {
                    // For example, ID 1005 gives key "1005_2". A second row with ID 1005 appends
                    // its position to the same list, so each list keeps its rows in file order.
                    string key = this.data[rowIdx].ID.ToString() + "_2";
                    if (!this.IndexData["Type_2"].ContainsKey(key))
                    {
                        this.IndexData["Type_2"].Add (key, new List<int>());
                    }
                    this.IndexData["Type_2"][key].Add(rowIdx);
                }
            }
        }
        /// <summary>
        /// Rebuilds the "_2" key from the argument (7 becomes "7_2") and copies the matching rows
        /// out of data in the order they were indexed. A key that is absent yields an empty list
        /// rather than null, so callers can iterate the result without a check.
        /// </summary>
        public List<SheetManager.AchievementRow> FindByType(int __Type)
        {
            string key = __Type.ToString() + "_2";
            if(!this.IndexData["Type_2"].ContainsKey(key))
            {
                return new List<SheetManager.AchievementRow>();
            }
            List<int> index = this.IndexData["Type_2"][key];
            // A new list is built on each call, so a caller may add or remove entries without
            // disturbing the index. The row objects inside it are the same instances held in data,
            // though.
            List<SheetManager.AchievementRow> ret = new List<SheetManager.AchievementRow>();
            for(int i=0;i<index.Count;i++)
            {
                ret.Add(this.data[index[i]]);
            }
            return ret;
        }
    }

    /// <summary>
    /// Field holder for one CombatFormula row. _CombatFormula.ReadData fills the fields in their
    /// declaration order, so a new column has to be read at its matching position there as well.
    /// </summary>
    public class CombatFormulaRow {
        public int ID;
        public float Base;
        public float Coff1;
        public float Coff2;
        public float CoffMax;
        public CombatFormulaRow()
        {
        }
    }
    /// <summary>
    /// Holds the CombatFormula rows in file order, with a unique map from ID to row position.
    /// </summary>
    public class _CombatFormula {
        private SheetManager.CombatFormulaRow[] _All;
        private Dictionary<string, Dictionary<string, int>> _Index = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> _KeyIndex = new Dictionary<string, Dictionary<string, List<int>>>();
        public _CombatFormula()
        {
        }
        /// <summary>
        /// Returns the internal array itself, so changes made through it reach every later FindByID
        /// result. It is null until a load gets past the null-text check, and a later failed reload
        /// leaves the previous array in place.
        /// </summary>
        public SheetManager.CombatFormulaRow[] GetAll()
        {
            return this._All;
        }
        public void ReadData()
        {
            // The maps are cleared and "ID_1" is registered before any reading, so FindByID can
            // look the map up without throwing even when the sheet is missing.
            this._Index.Clear();
            this._KeyIndex.Clear();
            Dictionary<string, int> dict_0 = new Dictionary<string, int>();
            this._Index.Add ("ID_1", dict_0);
            string strText = SheetManager.ReadSheetData("CombatFormula.dat");
            // On missing text the method logs and returns with _All untouched, while the cleared
            // ID map makes every FindByID call return null.
            if (strText == null)
            {
                GlobalDebug.LogError("no sheet CombatFormula");
                return;
            }
            System.IO.StringReader sr = new System.IO.StringReader(strText);
            // The row count sizes _All; each of its rows then supplies one int and four floats, in
            // that order.
            int rowNum = SheetManager.ReadInt(sr);
            this._All = new SheetManager.CombatFormulaRow[rowNum];
            for(int rowIdx=0;rowIdx<this._All.Length;rowIdx++)
            {
                this._All[rowIdx] = new SheetManager.CombatFormulaRow();
                this._All[rowIdx].ID = SheetManager.ReadInt(sr);
                this._All[rowIdx].Base = SheetManager.ReadFloat(sr);
                this._All[rowIdx].Coff1 = SheetManager.ReadFloat(sr);
                this._All[rowIdx].Coff2 = SheetManager.ReadFloat(sr);
                this._All[rowIdx].CoffMax = SheetManager.ReadFloat(sr);
                {
                    // ID 3 becomes key "3_1". When an ID repeats, the method logs and stops the
                    // whole load: rows read earlier stay indexed, the duplicate and every later
                    // entry of _All stay null, and none of them can be found.
                    string key = this._All[rowIdx].ID.ToString() + "_1";
                    if(this._Index["ID_1"].ContainsKey(key))
                    {
                        GlobalDebug.LogError("repeat idx ID_1:" + key);
                        return;
                    } else
                    {
                        this._Index["ID_1"].Add(key, rowIdx);
                    }
                }
            }
        }
        /// <summary>
        /// Returns null when the ID has no entry. That covers lookups before any load, after a
        /// missing sheet, and for rows that lay past a duplicate which stopped loading.
        /// </summary>
        public SheetManager.CombatFormulaRow FindByID(int __ID)
        {
            string key = __ID.ToString() + "_1";
            if(!this._Index["ID_1"].ContainsKey(key))
            {
                return null;
            }
            int rowIdx = (int)this._Index["ID_1"][key];
            return this._All[rowIdx];
        }
    }

    /// <summary>
    /// Field holder for one Sweep row: an int level ID followed by three strings, read in this
    /// order by _Sweep.ReadData.
    /// </summary>
    public class SweepRow {
        public int LevelID;
        public string SweepLevel;
        public string SweepStarLevel;
        public string SweepFelosofy;
        public SweepRow()
        {
        }
    }
    /// <summary>
    /// Holds the Sweep rows, indexed uniquely by LevelID under the map named "LevelID_1".
    /// </summary>
    public class _Sweep {
        private SheetManager.SweepRow[] _All;
        private Dictionary<string, Dictionary<string, int>> _Index = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> _KeyIndex = new Dictionary<string, Dictionary<string, List<int>>>();
        public _Sweep()
        {
        }
        /// <summary>
        /// Hands out the internal array, not a copy, and returns null before the first load that
        /// gets past the missing-sheet check.
        /// </summary>
        public SheetManager.SweepRow[] GetAll()
        {
            return this._All;
        }
        public void ReadData()
        {
            // The reset and map registration happen before the fetch, so FindByLevelID finds an
            // empty map rather than throwing when the sheet is absent.
            this._Index.Clear();
            this._KeyIndex.Clear();
            Dictionary<string, int> dict_0 = new Dictionary<string, int>();
            this._Index.Add ("LevelID_1", dict_0);
            string strText = SheetManager.ReadSheetData("Sweep.dat");
            if (strText == null)
            {
                GlobalDebug.LogError("no sheet Sweep");
                return;
            }
            System.IO.StringReader sr = new System.IO.StringReader(strText);
            // The row count comes first, then each row's LevelID and its three strings.
            int rowNum = SheetManager.ReadInt(sr);
            this._All = new SheetManager.SweepRow[rowNum];
            for(int rowIdx=0;rowIdx<this._All.Length;rowIdx++)
            {
                this._All[rowIdx] = new SheetManager.SweepRow();
                this._All[rowIdx].LevelID = SheetManager.ReadInt(sr);
                this._All[rowIdx].SweepLevel = SheetManager.ReadString(sr);
                this._All[rowIdx].SweepStarLevel = SheetManager.ReadString(sr);
                this._All[rowIdx].SweepFelosofy = SheetManager.ReadString(sr);
                {
                    // LevelID 120 becomes "120_1". A repeated level ID logs and ends the load
                    // early, leaving the later slots of _All null and unindexed.
                    string key = this._All[rowIdx].LevelID.ToString() + "_1";
                    if(this._Index["LevelID_1"].ContainsKey(key))
                    {
                        GlobalDebug.LogError("repeat idx LevelID_1:" + key);
                        return;
                    } else
                    {
                        this._Index["LevelID_1"].Add(key, rowIdx);
                    }
                }
            }
        }
        /// <summary>
        /// Builds the same "_1" key as ReadData and returns the matching row, or null if that level
        /// was never indexed.
        /// </summary>
        public SheetManager.SweepRow FindByLevelID(int __LevelID)
        {
            string key = __LevelID.ToString() + "_1";
            if(!this._Index["LevelID_1"].ContainsKey(key))
            {
                return null;
            }
            int rowIdx = (int)this._Index["LevelID_1"][key];
            return this._All[rowIdx];
        }
    }

    /// <summary>
    /// Field holder for one SkillProp row. ReadData reads ints, bools, strings and floats in this
    /// exact declaration order, so fields must not be reordered or inserted here without the same
    /// change in the reader.
    /// </summary>
    public class SkillPropRow {
        public int SpellID;
        public int AvatarID;
        public bool IsSpell;
        public bool IsStoneSlot;
        public int ActiveTime;
        public int RetentionTime;
        public string SkillName;
        public string NotNormalAppearanceLayer;
        public int SkillScale;
        public string DZSkill;
        public int SkillType;
        public bool IsRetention;
        public float AccelerationMove;
        public float VelocityMove;
        public float AccelerationRotate;
        public float VelocityRotate;
        public int AimingPhaseShowType;
        public float DelayTime;
        public string StoneSlotResSkillIDs;
        public string StoneSlotFctSkillIDs;
        public int buySkillType;
        public int buySkillNumber;
        public int m_voiceID;
        public string m_effectName;
        public bool IsUpgradable;
        public bool IsUnlock;
        public SkillPropRow()
        {
        }
    }
    /// <summary>
    /// Holds the SkillProp rows with two unique maps (SpellID alone, and AvatarID with SpellID) and
    /// two grouped maps (SkillType, and AvatarID). All four are filled in one pass over the rows.
    /// </summary>
    public class _SkillProp {
        private SheetManager.SkillPropRow[] _All;
        private Dictionary<string, Dictionary<string, int>> _Index = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> _KeyIndex = new Dictionary<string, Dictionary<string, List<int>>>();
        public _SkillProp()
        {
        }
        /// <summary>
        /// Returns the live internal array shared with every Find result, or null if no load has
        /// yet got past the missing-sheet check.
        /// </summary>
        public SheetManager.SkillPropRow[] GetAll()
        {
            return this._All;
        }
        public void ReadData()
        {
            // All four maps are registered before the fetch, which lets each Find method index
            // them without a KeyNotFoundException even when SkillProp.dat is missing.
            this._Index.Clear();
            this._KeyIndex.Clear();
            Dictionary<string, int> dict_0 = new Dictionary<string, int>();
            this._Index.Add ("ID_1", dict_0);
            Dictionary<string, int> dict_2 = new Dictionary<string, int>();
            this._Index.Add ("AvatarID_ID_1", dict_2);
            Dictionary<string, List<int>> dict_5 = new Dictionary<string, List<int>>();
            this._KeyIndex.Add ("SkillType_2", dict_5);
            Dictionary<string, List<int>> dict_7 = new Dictionary<string, List<int>>();
            this._KeyIndex.Add ("AvatarID_2", dict_7);
            string strText = SheetManager.ReadSheetData("SkillProp.dat");
            if (strText == null)
            {
                GlobalDebug.LogError("no sheet SkillProp");
                return;
            }
            System.IO.StringReader sr = new System.IO.StringReader(strText);
            // The row count sizes _All. Every row after it must hold all the fields read below, or
            // every later row is read out of step.
            int rowNum = SheetManager.ReadInt(sr);
            this._All = new SheetManager.SkillPropRow[rowNum];
            for(int rowIdx=0;rowIdx<this._All.Length;rowIdx++)
            {
                this._All[rowIdx] = new SheetManager.SkillPropRow();
                this._All[rowIdx].SpellID = SheetManager.ReadInt(sr);
                this._All[rowIdx].AvatarID = SheetManager.ReadInt(sr);
                this._All[rowIdx].IsSpell = SheetManager.ReadBool(sr);
                this._All[rowIdx].IsStoneSlot = SheetManager.ReadBool(sr);
                this._All[rowIdx].ActiveTime = SheetManager.ReadInt(sr);
                this._All[rowIdx].RetentionTime = SheetManager.ReadInt(sr);
                this._All[rowIdx].SkillName = SheetManager.ReadString(sr);
                this._All[rowIdx].NotNormalAppearanceLayer = SheetManager.ReadString(sr);
                this._All[rowIdx].SkillScale = SheetManager.ReadInt(sr);
                this._All[rowIdx].DZSkill = SheetManager.ReadString(sr);
                this._All[rowIdx].SkillType = SheetManager.ReadInt(sr);
                this._All[rowIdx].IsRetention = SheetManager.ReadBool(sr);
                this._All[rowIdx].AccelerationMove = SheetManager.ReadFloat(sr);
                this._All[rowIdx].VelocityMove = SheetManager.ReadFloat(sr);
                this._All[rowIdx].AccelerationRotate = SheetManager.ReadFloat(sr);
                this._All[rowIdx].VelocityRotate = SheetManager.ReadFloat(sr);
                this._All[rowIdx].AimingPhaseShowType = SheetManager.ReadInt(sr);
                this._All[rowIdx].DelayTime = SheetManager.ReadFloat(sr);
                this._All[rowIdx].StoneSlotResSkillIDs = SheetManager.ReadString(sr);
                this._All[rowIdx].StoneSlotFctSkillIDs = SheetManager.ReadString(sr);
                this._All[rowIdx].buySkillType = SheetManager.ReadInt(sr);
                this._All[rowIdx].buySkillNumber = SheetManager.ReadInt(sr);
                this._All[rowIdx].m_voiceID = SheetManager.ReadInt(sr);
                this._All[rowIdx].m_effectName = SheetManager.ReadString(sr);
                this._All[rowIdx].IsUpgradable = SheetManager.ReadBool(sr);
                this._All[rowIdx].IsUnlock = SheetManager.ReadBool(sr);
                {
                    // The map registered as "ID_1" is keyed by SpellID, so spell 345 becomes
                    // "345_1". A repeated SpellID logs and ends the load before that row is added
                    // to any map.
                    string key = this._All[rowIdx].SpellID.ToString() + "_1";
                    if(this._Index["ID_1"].ContainsKey(key))
                    {
                        GlobalDebug.LogError("repeat idx ID_1:" + key);
                        return;
                    } else
                    {
                        this._Index["ID_1"].Add(key, rowIdx);
                    }
                }
                {
                    // The pair key joins both ids, so AvatarID 12 with SpellID 345 becomes
                    // "12_345_1". The underscore separator keeps pairs such as 1 with 23 and 12
                    // with 3 on separate keys.
                    string key = this._All[rowIdx].AvatarID.ToString() + "_" + this._All[rowIdx].SpellID.ToString() + "_1";
                    if(this._Index["AvatarID_ID_1"].ContainsKey(key))
                    {
                        GlobalDebug.LogError("repeat idx AvatarID_ID_1:" + key);
                        return;
                    } else
                    {
                        this._Index["AvatarID_ID_1"].Add(key, rowIdx);
                    }
                }
                {
                    // Groups rows by SkillType. SkillType 2 collects every row with that type
                    // under "2_2", in file order.
                    string key = this._All[rowIdx].SkillType.ToString() + "_2";
                    if(!this._KeyIndex["SkillType_2"].ContainsKey(key))
                    {
                        this._KeyIndex["SkillType_2"].Add (key, new List<int>());
                    }
                    this._KeyIndex["SkillType_2"][key].Add(rowIdx);
                }
                {
                    // Groups rows by AvatarID alone, so one avatar's several spells all land in a
                    // single list; the pair map above resolves one of them exactly.
                    string key = this._All[rowIdx].AvatarID.ToString() + "_2";
                    if(!this._KeyIndex["AvatarID_2"].ContainsKey(key))
                    {
                        this._KeyIndex["AvatarID_2"].Add (key, new List<int>());
                    }
                    this._KeyIndex["AvatarID_2"][key].Add(rowIdx);
                }
            }
        }
        /// <summary>
        /// The parameter is a SpellID, looked up in the "ID_1" map. Returns null for a spell that
        /// was never indexed.
        /// </summary>
        public SheetManager.SkillPropRow FindByID(int __SpellID)
        {
            string key = __SpellID.ToString() + "_1";
            if(!this._Index["ID_1"].ContainsKey(key))
            {
                return null;
            }
            int rowIdx = (int)this._Index["ID_1"][key];
            return this._All[rowIdx];
        }
        /// <summary>
        /// Both ids must match one stored pair; for example (12, 345) resolves only through key
        /// "12_345_1". Returns null otherwise.
        /// </summary>
        public SheetManager.SkillPropRow FindByAvatarID_ID(int __AvatarID, int __SpellID)
        {
            string key = __AvatarID.ToString() + "_" + __SpellID.ToString() + "_1";
            if(!this._Index["AvatarID_ID_1"].ContainsKey(key))
            {
                return null;
            }
            int rowIdx = (int)this._Index["AvatarID_ID_1"][key];
            return this._All[rowIdx];
        }
        /// <summary>
        /// Copies every row of the given SkillType into a new list in file order, or returns an
        /// empty list when none exist.
        /// </summary>
        public List<SheetManager.SkillPropRow> FindBySkillType(int __SkillType)
        {
            string key = __SkillType.ToString() + "_2";
            if(!this._KeyIndex["SkillType_2"].ContainsKey(key))
            {
                return new List<SheetManager.SkillPropRow>();
            }
            List<int> index = this._KeyIndex["SkillType_2"][key];
            List<SheetManager.SkillPropRow> ret = new List<SheetManager.SkillPropRow>();
            for(int i=0;i<index.Count;i++)
            {
                ret.Add(this._All[index[i]]);
            }
            return ret;
        }
        /// <summary>
        /// Returns every row of one avatar, in file order, as a new list that is empty when the
        /// avatar has no rows.
        /// </summary>
        public List<SheetManager.SkillPropRow> FindByAvatarID(int __AvatarID)
        {
            string key = __AvatarID.ToString() + "_2";
            if(!this._KeyIndex["AvatarID_2"].ContainsKey(key))
            {
                return new List<SheetManager.SkillPropRow>();
            }
            List<int> index = this._KeyIndex["AvatarID_2"][key];
            List<SheetManager.SkillPropRow> ret = new List<SheetManager.SkillPropRow>();
            for(int i=0;i<index.Count;i++)
            {
                ret.Add(this._All[index[i]]);
            }
            return ret;
        }
    }

    /// <summary>
    /// Field holder for one SkillMPCost row, with three ints read in declaration order.
    /// </summary>
    public class SkillMPCostRow {
        public int SkillID;
        public int AvatarLevel;
        public int MPCost;
        public SkillMPCostRow()
        {
        }
    }
    /// <summary>
    /// Holds per-level MP costs, indexed uniquely by the pair of SkillID and AvatarLevel.
    /// </summary>
    public class _SkillMPCost {
        private SheetManager.SkillMPCostRow[] _All;
        private Dictionary<string, Dictionary<string, int>> _Index = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> _KeyIndex = new Dictionary<string, Dictionary<string, List<int>>>();
        public _SkillMPCost()
        {
        }
        public SheetManager.SkillMPCostRow[] GetAll()
        {
            return this._All;
        }
        public void ReadData()
        {
            // Registering "SkillID_AvatarLevel_1" before the fetch keeps FindBySkillID_AvatarLevel
            // from throwing when the sheet is absent; it simply returns null.
            this._Index.Clear();
            this._KeyIndex.Clear();
            Dictionary<string, int> dict_0 = new Dictionary<string, int>();
            this._Index.Add ("SkillID_AvatarLevel_1", dict_0);
            string strText = SheetManager.ReadSheetData("SkillMPCost.dat");
            if (strText == null)
            {
                GlobalDebug.LogError("no sheet SkillMPCost");
                return;
            }
            System.IO.StringReader sr = new System.IO.StringReader(strText);
            // Each row after the count holds exactly three ints: SkillID, AvatarLevel and MPCost.
            int rowNum = SheetManager.ReadInt(sr);
            this._All = new SheetManager.SkillMPCostRow[rowNum];
            for(int rowIdx=0;rowIdx<this._All.Length;rowIdx++)
            {
                this._All[rowIdx] = new SheetManager.SkillMPCostRow();
                this._All[rowIdx].SkillID = SheetManager.ReadInt(sr);
                this._All[rowIdx].AvatarLevel = SheetManager.ReadInt(sr);
                this._All[rowIdx].MPCost = SheetManager.ReadInt(sr);
                {
                    // SkillID 2001 at AvatarLevel 10 becomes "2001_10_1". One skill may appear at
                    // many levels; only a repeated pair of skill and level logs and stops the
                    // load.
                    string key = this._All[rowIdx].SkillID.ToString() + "_" + this._All[rowIdx].AvatarLevel.ToString() + "_1";
                    if(this._Index["SkillID_AvatarLevel_1"].ContainsKey(key))
                    {
                        GlobalDebug.LogError("repeat idx SkillID_AvatarLevel_1:" + key);
                        return;
                    } else
                    {
                        this._Index["SkillID_AvatarLevel_1"].Add(key, rowIdx);
                    }
                }
            }
        }
        /// <summary>
        /// Needs an exact level match: a level with no row of its own returns null and is not
        /// rounded to a neighbouring level.
        /// </summary>
        public SheetManager.SkillMPCostRow FindBySkillID_AvatarLevel(int __SkillID, int __AvatarLevel)
        {
            string key = __SkillID.ToString() + "_" + __AvatarLevel.ToString() + "_1";
            if(!this._Index["SkillID_AvatarLevel_1"].ContainsKey(key))
            {
                return null;
            }
            int rowIdx = (int)this._Index["SkillID_AvatarLevel_1"][key];
            return this._All[rowIdx];
        }
    }

    /// <summary>
    /// Field holder for one SkillDZStage row, read as two ints and a string.
    /// </summary>
    public class SkillDZStageRow {
        public int DZDid;
        public int SpellID;
        public string DZingText;
        public SkillDZStageRow()
        {
        }
    }
    /// <summary>
    /// Holds the SkillDZStage rows, indexed uniquely by DZDid and grouped by SpellID.
    /// </summary>
    public class _SkillDZStage {
        private SheetManager.SkillDZStageRow[] _All;
        private Dictionary<string, Dictionary<string, int>> _Index = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> _KeyIndex = new Dictionary<string, Dictionary<string, List<int>>>();
        public _SkillDZStage()
        {
        }
        public SheetManager.SkillDZStageRow[] GetAll()
        {
            return this._All;
        }
        public void ReadData()
        {
            // Both maps are registered up front so that FindByDZDid and FindBySpellID stay usable,
            // returning null or an empty list, when the sheet cannot be read.
            this._Index.Clear();
            this._KeyIndex.Clear();
            Dictionary<string, int> dict_0 = new Dictionary<string, int>();
            this._Index.Add ("DZDid_1", dict_0);
            Dictionary<string, List<int>> dict_2 = new Dictionary<string, List<int>>();
            this._KeyIndex.Add ("SpellID_2", dict_2);
            string strText = SheetManager.ReadSheetData("SkillDZStage.dat");
            if (strText == null)
            {
                GlobalDebug.LogError("no sheet SkillDZStage");
                return;
            }
            System.IO.StringReader sr = new System.IO.StringReader(strText);
            // The row count is followed by each row's DZDid, SpellID and text.
            int rowNum = SheetManager.ReadInt(sr);
            this._All = new SheetManager.SkillDZStageRow[rowNum];
            for(int rowIdx=0;rowIdx<this._All.Length;rowIdx++)
            {
                this._All[rowIdx] = new SheetManager.SkillDZStageRow();
                this._All[rowIdx].DZDid = SheetManager.ReadInt(sr);
                this._All[rowIdx].SpellID = SheetManager.ReadInt(sr);
                this._All[rowIdx].DZingText = SheetManager.ReadString(sr);
                {
                    // DZDid must be unique across the sheet. A repeat logs and ends the load
                    // before that row reaches the SpellID grouping.
                    string key = this._All[rowIdx].DZDid.ToString() + "_1";
                    if(this._Index["DZDid_1"].ContainsKey(key))
                    {
                        GlobalDebug.LogError("repeat idx DZDid_1:" + key);
                        return;
                    } else
                    {
                        this._Index["DZDid_1"].Add(key, rowIdx);
                    }
                }
                {
                    // Several stage rows may share one SpellID; they are collected under a single
                    // key such as "345_2" in file order.
                    string key = this._All[rowIdx].SpellID.ToString() + "_2";
                    if(!this._KeyIndex["SpellID_2"].ContainsKey(key))
                    {
                        this._KeyIndex["SpellID_2"].Add (key, new List<int>());
                    }
                    this._KeyIndex["SpellID_2"][key].Add(rowIdx);
                }
            }
        }
        /// <summary>
        /// Returns the row whose DZDid matches, or null when no row has it.
        /// </summary>
        public SheetManager.SkillDZStageRow FindByDZDid(int __DZDid)
        {
            string key = __DZDid.ToString() + "_1";
            if(!this._Index["DZDid_1"].ContainsKey(key))
            {
                return null;
            }
            int rowIdx = (int)this._Index["DZDid_1"][key];
            return this._All[rowIdx];
        }
        /// <summary>
        /// Gathers every stage row of the spell into a new list, empty when there is none.
        /// </summary>
        public List<SheetManager.SkillDZStageRow> FindBySpellID(int __SpellID)
        {
            string key = __SpellID.ToString() + "_2";
            if(!this._KeyIndex["SpellID_2"].ContainsKey(key))
            {
                return new List<SheetManager.SkillDZStageRow>();
            }
            List<int> index = this._KeyIndex["SpellID_2"][key];
            List<SheetManager.SkillDZStageRow> ret = new List<SheetManager.SkillDZStageRow>();
            for(int i=0;i<index.Count;i++)
            {
                ret.Add(this._All[index[i]]);
            }
            return ret;
        }
    }

    /// <summary>
    /// Field holder for one SkillUpgrade row. The reader takes its thirteen ints and one string in
    /// this declaration order.
    /// </summary>
    public class SkillUpgradeRow {
        public int SpellID;
        public int Level;
        public int TopLevel;
        public int SellCopper;
        public int UpgradeCopperCost;
        public int UpgradeMaterialCount;
        public int UpgradeMaterialID;
        public int DZDid;
        public int AvatarModifier;
        public int Quality;
        public string Desc;
        public int UpgradeDiamondCost;
        public int HurtValue;
        public int HurtRate;
        public SkillUpgradeRow()
        {
        }
    }
    /// <summary>
    /// Holds the SkillUpgrade rows, indexed uniquely by the pair of SpellID and Level.
    /// </summary>
    public class _SkillUpgrade {
        private SheetManager.SkillUpgradeRow[] _All;
        private Dictionary<string, Dictionary<string, int>> _Index = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> _KeyIndex = new Dictionary<string, Dictionary<string, List<int>>>();
        public _SkillUpgrade()
        {
        }
        public SheetManager.SkillUpgradeRow[] GetAll()
        {
            return this._All;
        }
        public void ReadData()
        {
            // The map is registered before the fetch, so FindByID_Level returns null instead of
            // throwing when the sheet is missing.
            this._Index.Clear();
            this._KeyIndex.Clear();
            Dictionary<string, int> dict_0 = new Dictionary<string, int>();
            this._Index.Add ("ID_Level_1", dict_0);
            string strText = SheetManager.ReadSheetData("SkillUpgrade.dat");
            if (strText == null)
            {
                GlobalDebug.LogError("no sheet SkillUpgrade");
                return;
            }
            System.IO.StringReader sr = new System.IO.StringReader(strText);
            // Each row after the count has to supply every field below in order; Desc is the only
            // string among them.
            int rowNum = SheetManager.ReadInt(sr);
            this._All = new SheetManager.SkillUpgradeRow[rowNum];
            for(int rowIdx=0;rowIdx<this._All.Length;rowIdx++)
            {
                this._All[rowIdx] = new SheetManager.SkillUpgradeRow();
                this._All[rowIdx].SpellID = SheetManager.ReadInt(sr);
                this._All[rowIdx].Level = SheetManager.ReadInt(sr);
                this._All[rowIdx].TopLevel = SheetManager.ReadInt(sr);
                this._All[rowIdx].SellCopper = SheetManager.ReadInt(sr);
                this._All[rowIdx].UpgradeCopperCost = SheetManager.ReadInt(sr);
                this._All[rowIdx].UpgradeMaterialCount = SheetManager.ReadInt(sr);
                this._All[rowIdx].UpgradeMaterialID = SheetManager.ReadInt(sr);
                this._All[rowIdx].DZDid = SheetManager.ReadInt(sr);
                this._All[rowIdx].AvatarModifier = SheetManager.ReadInt(sr);
                this._All[rowIdx].Quality = SheetManager.ReadInt(sr);
                this._All[rowIdx].Desc = SheetManager.ReadString(sr);
                this._All[rowIdx].UpgradeDiamondCost = SheetManager.ReadInt(sr);
                this._All[rowIdx].HurtValue = SheetManager.ReadInt(sr);
                this._All[rowIdx].HurtRate = SheetManager.ReadInt(sr);
                {
                    // The map named "ID_Level_1" is keyed by SpellID and Level, so spell 345 at
                    // level 4 becomes "345_4_1". A repeated pair logs and stops loading.
                    string key = this._All[rowIdx].SpellID.ToString() + "_" + this._All[rowIdx].Level.ToString() + "_1";
                    if(this._Index["ID_Level_1"].ContainsKey(key))
                    {
                        GlobalDebug.LogError("repeat idx ID_Level_1:" + key);
                        return;
                    } else
                    {
                        this._Index["ID_Level_1"].Add(key, rowIdx);
                    }
                }
            }
        }
        /// <summary>
        /// Looks up one exact spell and level pair, returning null when that level has no row.
        /// </summary>
        public SheetManager.SkillUpgradeRow FindByID_Level(int __SpellID, int __Level)
        {
            string key = __SpellID.ToString() + "_" + __Level.ToString() + "_1";
            if(!this._Index["ID_Level_1"].ContainsKey(key))
            {
                return null;
            }
            int rowIdx = (int)this._Index["ID_Level_1"][key];
            return this._All[rowIdx];
        }
    }

    /// <summary>
    /// Field holder for one SkillHitProp row: five ints followed by five floats, read in that
    /// order.
    /// </summary>
    public class SkillHitPropRow {
        public int ID;
        public int KVAKey;
        public int ContinueAttackNum;
        public int BirdMaxNum;
        public int ContinueAttackDis;
        public float FlyTime;
        public float HoverTime;
        public float HoverRandomOffset;
        public float Gravity;
        public float HurtOffset;
        public SkillHitPropRow()
        {
        }
    }
    /// <summary>
    /// Holds the SkillHitProp rows, indexed uniquely by ID.
    /// </summary>
    public class _SkillHitProp {
        private SheetManager.SkillHitPropRow[] _All;
        private Dictionary<string, Dictionary<string, int>> _Index = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> _KeyIndex = new Dictionary<string, Dictionary<string, List<int>>>();
        public _SkillHitProp()
        {
        }
        public SheetManager.SkillHitPropRow[] GetAll()
        {
            return this._All;
        }
        public void ReadData()
        {
            // The "ID_1" map exists before the fetch, so FindByID works against an empty map when
            // SkillHitProp.dat is absent.
            this._Index.Clear();
            this._KeyIndex.Clear();
            Dictionary<string, int> dict_0 = new Dictionary<string, int>();
            this._Index.Add ("ID_1", dict_0);
            string strText = SheetManager.ReadSheetData("SkillHitProp.dat");
            if (strText == null)
            {
                GlobalDebug.LogError("no sheet SkillHitProp");
                return;
            }
            System.IO.StringReader sr = new System.IO.StringReader(strText);
            // The row count sizes _All; after it come each row's int fields and then its float
            // fields.
            int rowNum = SheetManager.ReadInt(sr);
            this._All = new SheetManager.SkillHitPropRow[rowNum];
            for(int rowIdx=0;rowIdx<this._All.Length;rowIdx++)
            {
                this._All[rowIdx] = new SheetManager.SkillHitPropRow();
                this._All[rowIdx].ID = SheetManager.ReadInt(sr);
                this._All[rowIdx].KVAKey = SheetManager.ReadInt(sr);
                this._All[rowIdx].ContinueAttackNum = SheetManager.ReadInt(sr);
                this._All[rowIdx].BirdMaxNum = SheetManager.ReadInt(sr);
                this._All[rowIdx].ContinueAttackDis = SheetManager.ReadInt(sr);
                this._All[rowIdx].FlyTime = SheetManager.ReadFloat(sr);
                this._All[rowIdx].HoverTime = SheetManager.ReadFloat(sr);
                this._All[rowIdx].HoverRandomOffset = SheetManager.ReadFloat(sr);
                this._All[rowIdx].Gravity = SheetManager.ReadFloat(sr);
                this._All[rowIdx].HurtOffset = SheetManager.ReadFloat(sr);
                {
                    // ID 9 becomes "9_1". A repeated ID logs and leaves the rest of _All unread
                    // and null.
                    string key = this._All[rowIdx].ID.ToString() + "_1";
                    if(this._Index["ID_1"].ContainsKey(key))
                    {
                        GlobalDebug.LogError("repeat idx ID_1:" + key);
                        return;
                    } else
                    {
                        this._Index["ID_1"].Add(key, rowIdx);
                    }
                }
            }
        }
        /// <summary>
        /// Returns null for an ID that was never indexed, whether because it is absent from the
        /// sheet or because a duplicate ended loading before it.
        /// </summary>
        public SheetManager.SkillHitPropRow FindByID(int __ID)
        {
            string key = __ID.ToString() + "_1";
            if(!this._Index["ID_1"].ContainsKey(key))
            {
                return null;
            }
            int rowIdx = (int)this._Index["ID_1"][key];
            return this._All[rowIdx];
        }
    }

    /// <summary>
    /// Field holder for one DrawCardCfg row: three ints and two strings, in read order.
    /// </summary>
    public class DrawCardCfgRow {
        public int DrawCount;
        public int HasNPC;
        public int NPCQuality;
        public string TopParams;
        public string CoinParams;
        public DrawCardCfgRow()
        {
        }
    }
    /// <summary>
    /// Holds the DrawCardCfg rows, with a unique index whose key comes from each row's DrawCount.
    /// </summary>
    public class _DrawCardCfg {
        private SheetManager.DrawCardCfgRow[] _All;
        private Dictionary<string, Dictionary<string, int>> _Index = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> _KeyIndex = new Dictionary<string, Dictionary<string, List<int>>>();
        public _DrawCardCfg()
        {
        }
        public SheetManager.DrawCardCfgRow[] GetAll()
        {
            return this._All;
        }
        public void ReadData()
        {
            // The map is registered before the fetch, so lookups against a missing sheet return
            // null rather than throwing.
            this._Index.Clear();
            this._KeyIndex.Clear();
            Dictionary<string, int> dict_0 = new Dictionary<string, int>();
            this._Index.Add ("ID_1", dict_0);
            string strText = SheetManager.ReadSheetData("DrawCardCfg.dat");
            if (strText == null)
            {
                GlobalDebug.LogError("no sheet DrawCardCfg");
                return;
            }
            System.IO.StringReader sr = new System.IO.StringReader(strText);
            // The row count comes first, then each row's three ints and two strings.
            int rowNum = SheetManager.ReadInt(sr);
            this._All = new SheetManager.DrawCardCfgRow[rowNum];
            for(int rowIdx=0;rowIdx<this._All.Length;rowIdx++)
            {
                this._All[rowIdx] = new SheetManager.DrawCardCfgRow();
                this._All[rowIdx].DrawCount = SheetManager.ReadInt(sr);
                this._All[rowIdx].HasNPC = SheetManager.ReadInt(sr);
                this._All[rowIdx].NPCQuality = SheetManager.ReadInt(sr);
                this._All[rowIdx].TopParams = SheetManager.ReadString(sr);
                this._All[rowIdx].CoinParams = SheetManager.ReadString(sr);
                {
                    // The map named "ID_1" is keyed by DrawCount, so a count of 10 becomes "10_1".
                    // Two rows with the same count log and stop the load.
                    string key = this._All[rowIdx].DrawCount.ToString() + "_1";
                    if(this._Index["ID_1"].ContainsKey(key))
                    {
                        GlobalDebug.LogError("repeat idx ID_1:" + key);
                        return;
                    } else
                    {
                        this._Index["ID_1"].Add(key, rowIdx);
                    }
                }
            }
        }
        /// <summary>
        /// The parameter is a draw count, matched exactly against the DrawCount values loaded; any
        /// other count returns null.
        /// </summary>
        public SheetManager.DrawCardCfgRow FindByID(int __DrawCount)
        {
            string key = __DrawCount.ToString() + "_1";
            if(!this._Index["ID_1"].ContainsKey(key))
            {
                return null;
            }
            int rowIdx = (int)this._Index["ID_1"][key];
            return this._All[rowIdx];
        }
    }

    /// <summary>
    /// Field holder for one EndlessLevel row. _EndlessLevel.ReadData reads it as mixed ints,
    /// strings and one bool, in this order.
    /// </summary>
    public class EndlessLevelRow {
        public int EndlessLevelID;
        public string CharMonsterIDLayer;
        public bool IsTryCombat;
        public string MonsterID;
        public string Boss;
        public string FightingCapacity;
        public int FightMonsterSpeedUp;
        public int FightMonsterDropUp;
        public int FightMonsterHPUP;
        public int FightMonsterAttackUp;
        public string Hotkeys;
        public string UnlockSkills;
        public string FirstWinAwards;
        public int CanLimitBreakLevel;
        public int TopInstanceID;
        public EndlessLevelRow()
        {
        }
    }
    public partial class _EndlessLevel {
        /// <summary>
        /// Rows in file order; null until a load gets past the missing-sheet check, and left in
        /// place by a later failed reload.
        /// </summary>
        private SheetManager.EndlessLevelRow[] _All;
        private Dictionary<string, Dictionary<string, int>> _Index = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> _KeyIndex = new Dictionary<string, Dictionary<string, List<int>>>();
        public _EndlessLevel()
        {
        }
        public SheetManager.EndlessLevelRow[] GetAll()
        {
            return this._All;
        }
        /// <summary>
        /// Rebuilds the rows with a unique index on EndlessLevelID and a grouping by the
        /// IsTryCombat flag. Both maps are registered before the fetch, so they exist even when the
        /// sheet is missing.
        /// </summary>
        public void ReadData()
        {
            this._Index.Clear();
            this._KeyIndex.Clear();
            Dictionary<string, int> dict_0 = new Dictionary<string, int>();
            this._Index.Add ("ID_1", dict_0);
            Dictionary<string, List<int>> dict_3 = new Dictionary<string, List<int>>();
            this._KeyIndex.Add ("IsTryCombat_2", dict_3);
            string strText = SheetManager.ReadSheetData("EndlessLevel.dat");
            if (strText == null)
            {
                GlobalDebug.LogError("no sheet EndlessLevel");
                return;
            }
            System.IO.StringReader sr = new System.IO.StringReader(strText);
            // The row count comes first, and each row must then supply all fifteen fields below in
            // order.
            int rowNum = SheetManager.ReadInt(sr);
            this._All = new SheetManager.EndlessLevelRow[rowNum];
            for(int rowIdx=0;rowIdx<this._All.Length;rowIdx++)
            {
                this._All[rowIdx] = new SheetManager.EndlessLevelRow();
                this._All[rowIdx].EndlessLevelID = SheetManager.ReadInt(sr);
                this._All[rowIdx].CharMonsterIDLayer = SheetManager.ReadString(sr);
                this._All[rowIdx].IsTryCombat = SheetManager.ReadBool(sr);
                this._All[rowIdx].MonsterID = SheetManager.ReadString(sr);
                this._All[rowIdx].Boss = SheetManager.ReadString(sr);
                this._All[rowIdx].FightingCapacity = SheetManager.ReadString(sr);
                this._All[rowIdx].FightMonsterSpeedUp = SheetManager.ReadInt(sr);
                this._All[rowIdx].FightMonsterDropUp = SheetManager.ReadInt(sr);
                this._All[rowIdx].FightMonsterHPUP = SheetManager.ReadInt(sr);
                this._All[rowIdx].FightMonsterAttackUp = SheetManager.ReadInt(sr);
                this._All[rowIdx].Hotkeys = SheetManager.ReadString(sr);
                this._All[rowIdx].UnlockSkills = SheetManager.ReadString(sr);
                this._All[rowIdx].FirstWinAwards = SheetManager.ReadString(sr);
                this._All[rowIdx].CanLimitBreakLevel = SheetManager.ReadInt(sr);
                this._All[rowIdx].TopInstanceID = SheetManager.ReadInt(sr);
                {
                    // EndlessLevelID 50 becomes "50_1". A repeated ID logs and ends the load
                    // before that row is grouped by its flag.
                    string key = this._All[rowIdx].EndlessLevelID.ToString() + "_1";
                    if(this._Index["ID_1"].ContainsKey(key))
                    {
                        GlobalDebug.LogError("repeat idx ID_1:" + key);
                        return;
                    } else
                    {
                        this._Index["ID_1"].Add(key, rowIdx);
                    }
                }
                {
                    // bool.ToString yields "True" or "False", so this grouping holds at most two
                    // keys, "True_2" and "False_2", each listing row positions in file order.
                    string key = this._All[rowIdx].IsTryCombat.ToString() + "_2";
                    if(!this._KeyIndex["IsTryCombat_2"].ContainsKey(key))
                    {
                        this._KeyIndex["IsTryCombat_2"].Add (key, new List<int>());
                    }
                    this._KeyIndex["IsTryCombat_2"][key].Add(rowIdx);
                }
            }
        }
    }
}
