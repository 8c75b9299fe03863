/*
 * Loads configuration sheets into arrays of row objects and builds string-keyed dictionary indexes
 * over them. Each loader's ReadData follows the same steps. It clears its indexes and registers
 * empty index tables. It fetches the sheet text by file name, reads a row count, then reads each
 * row's fields in a fixed order from one StringReader, recording each row's array position under a
 * key built from its field values. The FindBy methods rebuild the same key from their arguments
 * and return one row, null, or a list of rows. ReadData must run before any FindBy call, because
 * the index tables exist only after ReadData registers them.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public partial class SheetManager  {

    public partial class _RankName
    {
        /// <summary>
        /// Maps an index name to a table from key string to row position in Container. ReadData
        /// fills it and FindByID reads it, so both must build keys the same way.
        /// </summary>
        private Dictionary<string, Dictionary<string, int>> uniqueIdxDict = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> uniqueListIdxDict = new Dictionary<string, Dictionary<string, List<int>>>();
    
        /// <summary>
        /// Returns the array itself, not a copy. Changes made to its rows are also seen through
        /// FindByID, which hands out the same row objects.
        /// </summary>
        public RankNameRow[] GetAll()
        {
            return Container;
        }
        public void ReadData()
        {
            // Clearing lets ReadData be called again to reload. Old keys would otherwise still
            // point at positions in the array that the reload replaces.
            uniqueIdxDict.Clear();
            uniqueListIdxDict.Clear();

            // The "ID_1" table is registered before the sheet is fetched. Even when the sheet is
            // missing, FindByID then finds the table and returns null instead of throwing
            // KeyNotFoundException from the outer dictionary.
            Dictionary<string, int> chkIdDict = new Dictionary<string, int>();
            uniqueIdxDict.Add("ID_1", chkIdDict);


            // If this returns null, ReadData logs and returns with an empty index and Container
            // left as it was before the call.
            string sheetAllText = ReadSheetData("RankName.dat");
            if (sheetAllText == null)
            {
                GlobalDebug.LogError("no sheet RankName");
                return;
            }
            StringReader reader_sheetAllText = new StringReader(sheetAllText);

            // The first value is the row count, which sizes Container. A count of 0 gives an empty
            // array, skips the loop and leaves the index empty; a negative count makes the array
            // allocation throw OverflowException.
            int rowCount = ReadInt(reader_sheetAllText);
            Container = new RankNameRow[rowCount];
            for (int i = 0; i < Container.Length; ++i)
            {
                Container[i] = new RankNameRow();
                // Every read consumes the next value from the same reader, so these calls must
                // stay in the column order of the data file. Swapping two reads would shift every
                // later value in the row and in all following rows.
                Container[i].ID = ReadInt(reader_sheetAllText);
                Container[i].Name = ReadString(reader_sheetAllText);

                // The key is the ID text plus "_1", so ID 105 gives "105_1". In this file, keys of
                // unique indexes end in "_1" and keys of list indexes end in "_2".
                string chkId = Container[i].ID.ToString()+"_1";
                // A repeated ID logs and ends the load. The repeated row is already in Container
                // but gets no index entry, and the slots after it are never filled.
                if (uniqueIdxDict["ID_1"].ContainsKey(chkId))
                {
                    GlobalDebug.LogError("repeat idx ID_1:"+chkId);
                    return;
                }
                uniqueIdxDict["ID_1"].Add(chkId, i);
            }

            return;
        }

        public RankNameRow FindByID(int _ID)
        {
            // Builds the key exactly as ReadData does: FindByID(105) looks up "105_1". An ID not
            // present in the sheet, or any ID after a failed load, gives null.
            string findID = _ID.ToString()+"_1";
            if (!uniqueIdxDict["ID_1"].ContainsKey(findID))
            {
                return null;
            }
            return Container[uniqueIdxDict["ID_1"][findID]];
        }

    }

    /// <summary>
    /// One tutorial step. Its fields are declared in the same order ReadData reads them from
    /// Tutorial.dat.
    /// </summary>
    public class TutorialRow
    {
        public int Step;
        public int PreStep;
        public int Group;
        public int TutorialType;
        public int NextStepDelay;
        public bool BlockClickScene;
        public float highlightX;
        public float highlightY;
        public float Width;
        public float Height;
        public int OpenBagForSelectEId;
        public string Des;
    }
    /// <summary>
    /// Holds tutorial steps, with a unique index on Step and a list index that returns every row
    /// sharing a Group.
    /// </summary>
    public class _Tutorial
    {
        /// <summary>
        /// Holds rows in sheet order and stays null until a ReadData call finds its sheet. Both
        /// index tables store positions into this array, so the array and the tables must come from
        /// the same ReadData pass.
        /// </summary>
        private TutorialRow[] dataArr;
        private Dictionary<string, Dictionary<string, int>> uniqueIdxDict = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> listIdxDict = new Dictionary<string, Dictionary<string, List<int>>>();
    
        /// <summary>
        /// Returns the internal array by reference, or null if no load has succeeded yet.
        /// </summary>
        public TutorialRow[] GetAll()
        {
            return dataArr;
        }
        /// <summary>
        /// Both indexes are built in the same pass. A duplicate Step ends the pass before this
        /// row's Group entry is added.
        /// </summary>
        public void ReadData()
        {
            uniqueIdxDict.Clear();
            listIdxDict.Clear();

            // Registered before the sheet is fetched, so FindByStep returns null rather than
            // throwing when the sheet is missing.
            Dictionary<string, int> chkStepDict = new Dictionary<string, int>();
            uniqueIdxDict.Add("Step_1", chkStepDict);

            // Each key in this table maps to a list of positions, because many steps can share one
            // Group.
            Dictionary<string, List<int>> chkGroupDict = new Dictionary<string, List<int>>();
            listIdxDict.Add("Group_2", chkGroupDict);


            string sheetAllText = ReadSheetData("Tutorial.dat");
            if (sheetAllText == null)
            {
                GlobalDebug.LogError("no sheet Tutorial");
                return;
            }
            StringReader reader_sheetAllText = new StringReader(sheetAllText);

            // The row count sizes dataArr. Zero rows leave both indexes empty, so FindByStep
            // returns null and FindByGroup returns an empty list.
            int rowCount = ReadInt(reader_sheetAllText);
            dataArr = new TutorialRow[rowCount];
            for (int i = 0; i < dataArr.Length; ++i)
            {
                dataArr[i] = new TutorialRow();
                // Twelve values are read per row in this order: Step, PreStep, Group, four more
                // ints and bools, four floats, an int, then the Des string. The data file must lay
                // out columns the same way.
                dataArr[i].Step = ReadInt(reader_sheetAllText);
                dataArr[i].PreStep = ReadInt(reader_sheetAllText);
                dataArr[i].Group = ReadInt(reader_sheetAllText);
                dataArr[i].TutorialType = ReadInt(reader_sheetAllText);
                dataArr[i].NextStepDelay = ReadInt(reader_sheetAllText);
                dataArr[i].BlockClickScene = ReadBool(reader_sheetAllText);
                dataArr[i].highlightX = ReadFloat(reader_sheetAllText);
                dataArr[i].highlightY = ReadFloat(reader_sheetAllText);
                dataArr[i].Width = ReadFloat(reader_sheetAllText);
                dataArr[i].Height = ReadFloat(reader_sheetAllText);
                dataArr[i].OpenBagForSelectEId = ReadInt(reader_sheetAllText);
                dataArr[i].Des = ReadString(reader_sheetAllText);

                // Step 3 gives key "3_1". Because the unique check comes before the Group step, a
                // repeated Step is missing from both indexes.
                string chkStep = dataArr[i].Step.ToString()+"_1";
                if (uniqueIdxDict["Step_1"].ContainsKey(chkStep))
                {
                    GlobalDebug.LogError("repeat idx Step_1:"+chkStep);
                    return;
                }
                uniqueIdxDict["Step_1"].Add(chkStep, i);

                // The "Group_2" index is filled from the Group field.
                // FindByGroup(n) therefore returns the rows whose Group equals n.
                string chkGroup = dataArr[i].Group.ToString()+"_2";
                // The first row of a group creates its list and later rows append to it, so each
                // list keeps sheet order. For example, rows 0 and 4 with Group 2 give "2_2" mapped
                // to [0, 4].
                if (!listIdxDict["Group_2"].ContainsKey(chkGroup))
                {
                    listIdxDict["Group_2"].Add(chkGroup, new List<int>());
                }
                listIdxDict["Group_2"][chkGroup].Add(i);
            }

            return;
        }

        public TutorialRow FindByStep(int _Step)
        {
            // Step 7 is looked up as "7_1". Steps absent from the sheet give null.
            string findStep = _Step.ToString()+"_1";
            if (!uniqueIdxDict["Step_1"].ContainsKey(findStep))
            {
                return null;
            }
            return dataArr[uniqueIdxDict["Step_1"][findStep]];
        }
        public List<TutorialRow> FindByGroup(int _Group)
        {
            // Uses the "_2" suffix to match how ReadData keyed this table. Group 2 looks up "2_2".
            string findGroup = _Group.ToString()+"_2";
            if (!listIdxDict["Group_2"].ContainsKey(findGroup))
            {
                // An unknown group gives a new empty list rather than null, so callers can loop
                // over the result without a null check.
                return new List<TutorialRow>();
            }
            List<int> resultIdxList = listIdxDict["Group_2"][findGroup];
            // A fresh list is built on each call, so callers may add or remove entries without
            // altering the index. The row objects themselves are shared with dataArr.
            List<TutorialRow> result = new List<TutorialRow>();
            for (int i = 0; i < resultIdxList.Count; ++i)
            {
                result.Add(dataArr[resultIdxList[i]]);
            }
            return result;
        }
    }

    /// <summary>
    /// One gem compound entry. The first three fields form its unique lookup key.
    /// </summary>
    public class GemCompoundRow
    {
        public int StarLevel;
        public int Color;
        public int Num;
        public int CompoundGoldCost;
        public int CompoundNum;
    }
    /// <summary>
    /// Holds GemCompound rows, found by the combination of StarLevel, Color and Num.
    /// </summary>
    public class _GemCompound
    {
        private GemCompoundRow[] dataArr;
        private Dictionary<string, Dictionary<string, int>> uniqueIdxDict = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> listIdxDict = new Dictionary<string, Dictionary<string, List<int>>>();
    
        public GemCompoundRow[] GetAll()
        {
            return dataArr;
        }
        public void ReadData()
        {
            uniqueIdxDict.Clear();
            listIdxDict.Clear();

            // Registered before the sheet is fetched, so lookups return null instead of throwing
            // when the sheet is missing.
            Dictionary<string, int> chkStar_Color_NumDict = new Dictionary<string, int>();
            uniqueIdxDict.Add("Star_Color_Num_1", chkStar_Color_NumDict);


            string sheetAllText = ReadSheetData("GemCompound.dat");
            if (sheetAllText == null)
            {
                GlobalDebug.LogError("no sheet GemCompound");
                return;
            }
            StringReader reader_sheetAllText = new StringReader(sheetAllText);

            // The row count sizes dataArr. Each pass then reads five ints in declaration order.
            int rowCount = ReadInt(reader_sheetAllText);
            dataArr = new GemCompoundRow[rowCount];
            for (int i = 0; i < dataArr.Length; ++i)
            {
                dataArr[i] = new GemCompoundRow();
                dataArr[i].StarLevel = ReadInt(reader_sheetAllText);
                dataArr[i].Color = ReadInt(reader_sheetAllText);
                dataArr[i].Num = ReadInt(reader_sheetAllText);
                dataArr[i].CompoundGoldCost = ReadInt(reader_sheetAllText);
                dataArr[i].CompoundNum = ReadInt(reader_sheetAllText);

                // Joins the three values with underscores, then appends "_1": StarLevel 3, Color
                // 2, Num 4 gives "3_2_4_1". Int text never contains an underscore, so two
                // different triples cannot produce the same key.
                string chkStar_Color_Num = dataArr[i].StarLevel.ToString()+"_"+dataArr[i].Color.ToString()+"_"+dataArr[i].Num.ToString()+"_1";
                // A second row with the same triple logs and ends the load. Rows after it are left
                // unread and their slots stay null.
                if (uniqueIdxDict["Star_Color_Num_1"].ContainsKey(chkStar_Color_Num))
                {
                    GlobalDebug.LogError("repeat idx Star_Color_Num_1:"+chkStar_Color_Num);
                    return;
                }
                uniqueIdxDict["Star_Color_Num_1"].Add(chkStar_Color_Num, i);
            }

            return;
        }

        public GemCompoundRow FindByStar_Color_Num(int _StarLevel, int _Color, int _Num)
        {
            // Arguments must be passed in StarLevel, Color, Num order. (3, 2, 4) finds "3_2_4_1",
            // while (2, 3, 4) looks for "2_3_4_1", a different row.
            string findStar_Color_Num = _StarLevel.ToString()+"_"+_Color.ToString()+"_"+_Num.ToString()+"_1";
            if (!uniqueIdxDict["Star_Color_Num_1"].ContainsKey(findStar_Color_Num))
            {
                return null;
            }
            return dataArr[uniqueIdxDict["Star_Color_Num_1"][findStar_Color_Num]];
        }
    }

    /// <summary>
    /// A named setting that carries an int, a string and a float value side by side.
    /// </summary>
    public class OthersRow
    {
        public string Name;
        public int BaseValueNum;
        public string BaseValueStr;
        public float BaseValueFloat;
    }
    /// <summary>
    /// Holds Others rows, looked up by their Name text.
    /// </summary>
    public class _Others
    {
        private OthersRow[] dataArr;
        private Dictionary<string, Dictionary<string, int>> uniqueIdxDict = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> listIdxDict = new Dictionary<string, Dictionary<string, List<int>>>();
    
        public OthersRow[] GetAll()
        {
            return dataArr;
        }
        public void ReadData()
        {
            uniqueIdxDict.Clear();
            listIdxDict.Clear();

            // Registered up front, so FindByName returns null rather than throwing if Others.dat
            // is missing.
            Dictionary<string, int> chkNameDict = new Dictionary<string, int>();
            uniqueIdxDict.Add("Name_1", chkNameDict);


            string sheetAllText = ReadSheetData("Others.dat");
            if (sheetAllText == null)
            {
                GlobalDebug.LogError("no sheet Others");
                return;
            }
            StringReader reader_sheetAllText = new StringReader(sheetAllText);

            int rowCount = ReadInt(reader_sheetAllText);
            dataArr = new OthersRow[rowCount];
            for (int i = 0; i < dataArr.Length; ++i)
            {
                dataArr[i] = new OthersRow();
                // The read order is string, int, string, float, matching the field order of
                // OthersRow.
                dataArr[i].Name = ReadString(reader_sheetAllText);
                dataArr[i].BaseValueNum = ReadInt(reader_sheetAllText);
                dataArr[i].BaseValueStr = ReadString(reader_sheetAllText);
                dataArr[i].BaseValueFloat = ReadFloat(reader_sheetAllText);

                // Name is already a string, so ToString returns the same text: a name "A" gives
                // key "A_1". Underscores inside a name are harmless because the suffix is always
                // the last two characters.
                string chkName = dataArr[i].Name.ToString()+"_1";
                if (uniqueIdxDict["Name_1"].ContainsKey(chkName))
                {
                    GlobalDebug.LogError("repeat idx Name_1:"+chkName);
                    return;
                }
                uniqueIdxDict["Name_1"].Add(chkName, i);
            }

            return;
        }

        public OthersRow FindByName(string _Name)
        {
            // The dictionary uses the default string comparer, so the match is exact and
            // case-sensitive. A null _Name throws NullReferenceException at the ToString call.
            string findName = _Name.ToString()+"_1";
            if (!uniqueIdxDict["Name_1"].ContainsKey(findName))
            {
                return null;
            }
            return dataArr[uniqueIdxDict["Name_1"][findName]];
        }
    }

    /// <summary>
    /// One tip entry: an ID, a Condition value and its description text.
    /// </summary>
    public class ConditionalTipRow
    {
        public int ID;
        public int Condition;
        public string InfoDes;
    }
    /// <summary>
    /// Holds ConditionalTip rows, found by unique ID.
    /// </summary>
    public class _ConditionalTip
    {
        private ConditionalTipRow[] dataArr;
        private Dictionary<string, Dictionary<string, int>> uniqueIdxDict = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> listIdxDict = new Dictionary<string, Dictionary<string, List<int>>>();
    
        public ConditionalTipRow[] GetAll()
        {
            return dataArr;
        }
        public void ReadData()
        {
            uniqueIdxDict.Clear();
            listIdxDict.Clear();

            // The table exists before the sheet is read, so FindByID works even after a load that
            // found no sheet.
            Dictionary<string, int> chkIdDict = new Dictionary<string, int>();
            uniqueIdxDict.Add("ID_1", chkIdDict);


            string sheetAllText = ReadSheetData("ConditionalTip.dat");
            if (sheetAllText == null)
            {
                GlobalDebug.LogError("no sheet ConditionalTip");
                return;
            }
            StringReader reader_sheetAllText = new StringReader(sheetAllText);

            int rowCount = ReadInt(reader_sheetAllText);
            dataArr = new ConditionalTipRow[rowCount];
            for (int i = 0; i < dataArr.Length; ++i)
            {
                dataArr[i] = new ConditionalTipRow();
                // Reads int, int, string per row, matching the field order of ConditionalTipRow.
                dataArr[i].ID = ReadInt(reader_sheetAllText);
                dataArr[i].Condition = ReadInt(reader_sheetAllText);
                dataArr[i].InfoDes = ReadString(reader_sheetAllText);

                // ID 4 gives "4_1". A repeat logs, stops the load and leaves the remaining slots
                // null.
                string chkId = dataArr[i].ID.ToString()+"_1";
                if (uniqueIdxDict["ID_1"].ContainsKey(chkId))
                {
                    GlobalDebug.LogError("repeat idx ID_1:"+chkId);
                    return;
                }
                uniqueIdxDict["ID_1"].Add(chkId, i);
            }

            return;
        }

        public ConditionalTipRow FindByID(int _ID)
        {
            // Returns the single row whose key matches, or null when the ID is absent.
            string findID = _ID.ToString()+"_1";
            if (!uniqueIdxDict["ID_1"].ContainsKey(findID))
            {
                return null;
            }
            return dataArr[uniqueIdxDict["ID_1"][findID]];
        }
    }

    /// <summary>
    /// One weapon entry. The id may repeat across rows, while roleId, level and weaponType together
    /// identify a row.
    /// </summary>
    public class WeaponConfigRow
    {
        public int id;
        public int roleId;
        public int level;
        public string buffNum;
        public string buff;
        public int weaponType;
        public int weaponLv;
        public int Price;
        public int EquipId;
        public int isLook;
        public int NeedLevel;
        public string NeedNum;
        public string NeedList;
        public int cost;
        public int RMB;
        public int PetalNum;
        public string SpriteName;
        public int HP;
        public int Defence;
        public int Power;
        public int CriticalRate;
        public int BillCost;
    }
    /// <summary>
    /// Indexes WeaponConfig rows two ways: a list index on id, and a unique index on the roleId,
    /// level and weaponType triple.
    /// </summary>
    public class _WeaponConfig
    {
        private WeaponConfigRow[] dataArr;
        private Dictionary<string, Dictionary<string, int>> uniqueIdxDict = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> listIdxDict = new Dictionary<string, Dictionary<string, List<int>>>();
    
        public WeaponConfigRow[] GetAll()
        {
            return dataArr;
        }
        public void ReadData()
        {
            uniqueIdxDict.Clear();
            listIdxDict.Clear();

            // The list index on id is registered first. A missing sheet still leaves both tables
            // present, so lookups return empty results instead of throwing.
            Dictionary<string, List<int>> chkidDict = new Dictionary<string, List<int>>();
            listIdxDict.Add("id_2", chkidDict);

            Dictionary<string, int> chkroleId_level_weaponTypeDict = new Dictionary<string, int>();
            uniqueIdxDict.Add("roleId_level_weaponType_1", chkroleId_level_weaponTypeDict);


            string sheetAllText = ReadSheetData("WeaponConfig.dat");
            if (sheetAllText == null)
            {
                GlobalDebug.LogError("no sheet WeaponConfig");
                return;
            }
            StringReader reader_sheetAllText = new StringReader(sheetAllText);

            // The row count sizes dataArr. Zero rows leave both indexes empty.
            int rowCount = ReadInt(reader_sheetAllText);
            dataArr = new WeaponConfigRow[rowCount];
            for (int i = 0; i < dataArr.Length; ++i)
            {
                dataArr[i] = new WeaponConfigRow();
                // Twenty-two values are read per row, mixing ints and strings in declaration
                // order. Inserting or removing a column in the data file requires the same change
                // here.
                dataArr[i].id = ReadInt(reader_sheetAllText);
                dataArr[i].roleId = ReadInt(reader_sheetAllText);
                dataArr[i].level = ReadInt(reader_sheetAllText);
                dataArr[i].buffNum = ReadString(reader_sheetAllText);
                dataArr[i].buff = ReadString(reader_sheetAllText);
                dataArr[i].weaponType = ReadInt(reader_sheetAllText);
                dataArr[i].weaponLv = ReadInt(reader_sheetAllText);
                dataArr[i].Price = ReadInt(reader_sheetAllText);
                dataArr[i].EquipId = ReadInt(reader_sheetAllText);
                dataArr[i].isLook = ReadInt(reader_sheetAllText);
                dataArr[i].NeedLevel = ReadInt(reader_sheetAllText);
                dataArr[i].NeedNum = ReadString(reader_sheetAllText);
                dataArr[i].NeedList = ReadString(reader_sheetAllText);
                dataArr[i].cost = ReadInt(reader_sheetAllText);
                dataArr[i].RMB = ReadInt(reader_sheetAllText);
                dataArr[i].PetalNum = ReadInt(reader_sheetAllText);
                dataArr[i].SpriteName = ReadString(reader_sheetAllText);
                dataArr[i].HP = ReadInt(reader_sheetAllText);
                dataArr[i].Defence = ReadInt(reader_sheetAllText);
                dataArr[i].Power = ReadInt(reader_sheetAllText);
                dataArr[i].CriticalRate = ReadInt(reader_sheetAllText);
                dataArr[i].BillCost = ReadInt(reader_sheetAllText);

                // The row is added to its id list before the triple is checked. A row whose triple
                // repeats is therefore still returned by FindByid, though not by the triple
                // lookup.
                string chkid = dataArr[i].id.ToString()+"_2";
                if (!listIdxDict["id_2"].ContainsKey(chkid))
                {
                    listIdxDict["id_2"].Add(chkid, new List<int>());
                }
                listIdxDict["id_2"][chkid].Add(i);
                // roleId 1, level 10, weaponType 2 gives "1_10_2_1". A repeat logs and ends the
                // load, leaving later rows unread.
                string chkroleId_level_weaponType = dataArr[i].roleId.ToString()+"_"+dataArr[i].level.ToString()+"_"+dataArr[i].weaponType.ToString()+"_1";
                if (uniqueIdxDict["roleId_level_weaponType_1"].ContainsKey(chkroleId_level_weaponType))
                {
                    GlobalDebug.LogError("repeat idx roleId_level_weaponType_1:"+chkroleId_level_weaponType);
                    return;
                }
                uniqueIdxDict["roleId_level_weaponType_1"].Add(chkroleId_level_weaponType, i);
            }

            return;
        }

        public List<WeaponConfigRow> FindByid(int _id)
        {
            // Looks up with the "_2" suffix used for the id list: id 8 gives "8_2".
            string findid = _id.ToString()+"_2";
            if (!listIdxDict["id_2"].ContainsKey(findid))
            {
                // An id with no rows gives a new empty list, not null.
                return new List<WeaponConfigRow>();
            }
            List<int> resultIdxList = listIdxDict["id_2"][findid];
            List<WeaponConfigRow> result = new List<WeaponConfigRow>();
            // Collects the rows in the order they appeared in the sheet, into a new list on each
            // call.
            for (int i = 0; i < resultIdxList.Count; ++i)
            {
                result.Add(dataArr[resultIdxList[i]]);
            }
            return result;
        }
        public WeaponConfigRow FindByroleId_level_weaponType(int _roleId, int _level, int _weaponType)
        {
            // Arguments must follow the roleId, level, weaponType order used when the key was
            // built in ReadData.
            string findroleId_level_weaponType = _roleId.ToString()+"_"+_level.ToString()+"_"+_weaponType.ToString()+"_1";
            if (!uniqueIdxDict["roleId_level_weaponType_1"].ContainsKey(findroleId_level_weaponType))
            {
                return null;
            }
            return dataArr[uniqueIdxDict["roleId_level_weaponType_1"][findroleId_level_weaponType]];
        }
    }

    /// <summary>
    /// One daily mission entry: numeric ID, Type, Finish and Point, followed by five text fields.
    /// </summary>
    public class EverydayMissionRow
    {
        public int ID;
        public int Type;
        public int Finish;
        public int Point;
        public string Title;
        public string MissionSketch;
        public string Reward;
        public string Describe;
        public string appToPage;
    }
    /// <summary>
    /// Holds EverydayMission rows, with a unique index on ID and a list index on Type.
    /// </summary>
    public class _EverydayMission
    {
        private EverydayMissionRow[] dataArr;
        private Dictionary<string, Dictionary<string, int>> uniqueIdxDict = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> listIdxDict = new Dictionary<string, Dictionary<string, List<int>>>();
    
        public EverydayMissionRow[] GetAll()
        {
            return dataArr;
        }
        public void ReadData()
        {
            uniqueIdxDict.Clear();
            listIdxDict.Clear();

            Dictionary<string, int> chkIDDict = new Dictionary<string, int>();
            uniqueIdxDict.Add("ID_1", chkIDDict);

            // Several missions can share a Type, so this table maps each Type key to a list of
            // positions.
            Dictionary<string, List<int>> chkTypeDict = new Dictionary<string, List<int>>();
            listIdxDict.Add("Type_2", chkTypeDict);


            string sheetAllText = ReadSheetData("EverydayMission.dat");
            if (sheetAllText == null)
            {
                GlobalDebug.LogError("no sheet EverydayMission");
                return;
            }
            StringReader reader_sheetAllText = new StringReader(sheetAllText);

            int rowCount = ReadInt(reader_sheetAllText);
            dataArr = new EverydayMissionRow[rowCount];
            for (int i = 0; i < dataArr.Length; ++i)
            {
                dataArr[i] = new EverydayMissionRow();
                // Reads four ints, then five strings, in declaration order.
                dataArr[i].ID = ReadInt(reader_sheetAllText);
                dataArr[i].Type = ReadInt(reader_sheetAllText);
                dataArr[i].Finish = ReadInt(reader_sheetAllText);
                dataArr[i].Point = ReadInt(reader_sheetAllText);
                dataArr[i].Title = ReadString(reader_sheetAllText);
                dataArr[i].MissionSketch = ReadString(reader_sheetAllText);
                dataArr[i].Reward = ReadString(reader_sheetAllText);
                dataArr[i].Describe = ReadString(reader_sheetAllText);
                dataArr[i].appToPage = ReadString(reader_sheetAllText);

                // The ID check runs before the Type step. A repeated ID ends the load, and that
                // row is left out of both indexes.
                string chkID = dataArr[i].ID.ToString()+"_1";
                if (uniqueIdxDict["ID_1"].ContainsKey(chkID))
                {
                    GlobalDebug.LogError("repeat idx ID_1:"+chkID);
                    return;
                }
                uniqueIdxDict["ID_1"].Add(chkID, i);

                // Type 1 gives key "1_2". Rows of the same Type collect into one list, in sheet
                // order.
                string chkType = dataArr[i].Type.ToString()+"_2";
                if (!listIdxDict["Type_2"].ContainsKey(chkType))
                {
                    listIdxDict["Type_2"].Add(chkType, new List<int>());
                }
                listIdxDict["Type_2"][chkType].Add(i);
            }

            return;
        }

        public EverydayMissionRow FindByID(int _ID)
        {
            // ID 20 is looked up as "20_1". Missing IDs give null.
            string findID = _ID.ToString()+"_1";
            if (!uniqueIdxDict["ID_1"].ContainsKey(findID))
            {
                return null;
            }
            return dataArr[uniqueIdxDict["ID_1"][findID]];
        }
        public List<EverydayMissionRow> FindByType(int _Type)
        {
            // Type 1 is looked up as "1_2". An unknown Type gives a new empty list.
            string findType = _Type.ToString()+"_2";
            if (!listIdxDict["Type_2"].ContainsKey(findType))
            {
                return new List<EverydayMissionRow>();
            }
            List<int> resultIdxList = listIdxDict["Type_2"][findType];
            // A new list is filled on each call, so edits to it do not reach the index.
            List<EverydayMissionRow> result = new List<EverydayMissionRow>();
            for (int i = 0; i < resultIdxList.Count; ++i)
            {
                result.Add(dataArr[resultIdxList[i]]);
            }
            return result;
        }
    }

    /// <summary>
    /// One activity entry. Most of its fields are kept as raw strings, exactly as the sheet stores
    /// them.
    /// </summary>
    public class ActivityRow
    {
        public int ID;
        public string Activityname;
        public int Activitytype;
        public bool Islock;
        public bool IsSoon;
        public string ActivityTime;
        public string ActivityReward;
        public string ActivityRule;
        public string ActivityBtn;
        public string Ignore_Tutorial_Ids;
        public string challenge_Tutorial_Ids;
        public string Activityeffect;
        public string skip_Tutorial_Ids;
        public int ActivityLogType;
        public int Price;
        public string GoodsID;
        public string GoodsType;
        public string GoodsNumber;
        public string ImageName;
        public string recommendAvatarID;
        public string recommendWingsId;
        public string recommendWeaponId;
    }
    /// <summary>
    /// Holds Activity rows, found by unique ID.
    /// </summary>
    public class _Activity
    {
        private ActivityRow[] dataArr;
        private Dictionary<string, Dictionary<string, int>> uniqueIdxDict = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> listIdxDict = new Dictionary<string, Dictionary<string, List<int>>>();
    
        public ActivityRow[] GetAll()
        {
            return dataArr;
        }
        public void ReadData()
        {
            uniqueIdxDict.Clear();
            listIdxDict.Clear();

            // Registered before the sheet is fetched, so FindByID returns null rather than
            // throwing when Activity.dat is missing.
            Dictionary<string, int> chkIDDict = new Dictionary<string, int>();
            uniqueIdxDict.Add("ID_1", chkIDDict);


            string sheetAllText = ReadSheetData("Activity.dat");
            if (sheetAllText == null)
            {
                GlobalDebug.LogError("no sheet Activity");
                return;
            }
            StringReader reader_sheetAllText = new StringReader(sheetAllText);

            int rowCount = ReadInt(reader_sheetAllText);
            dataArr = new ActivityRow[rowCount];
            for (int i = 0; i < dataArr.Length; ++i)
            {
                dataArr[i] = new ActivityRow();
                // Twenty-two values are read per row, including two bools after Activitytype. The
                // order must match the sheet's columns.
                dataArr[i].ID = ReadInt(reader_sheetAllText);
                dataArr[i].Activityname = ReadString(reader_sheetAllText);
                dataArr[i].Activitytype = ReadInt(reader_sheetAllText);
                dataArr[i].Islock = ReadBool(reader_sheetAllText);
                dataArr[i].IsSoon = ReadBool(reader_sheetAllText);
                dataArr[i].ActivityTime = ReadString(reader_sheetAllText);
                dataArr[i].ActivityReward = ReadString(reader_sheetAllText);
                dataArr[i].ActivityRule = ReadString(reader_sheetAllText);
                dataArr[i].ActivityBtn = ReadString(reader_sheetAllText);
                dataArr[i].Ignore_Tutorial_Ids = ReadString(reader_sheetAllText);
                dataArr[i].challenge_Tutorial_Ids = ReadString(reader_sheetAllText);
                dataArr[i].Activityeffect = ReadString(reader_sheetAllText);
                dataArr[i].skip_Tutorial_Ids = ReadString(reader_sheetAllText);
                dataArr[i].ActivityLogType = ReadInt(reader_sheetAllText);
                dataArr[i].Price = ReadInt(reader_sheetAllText);
                dataArr[i].GoodsID = ReadString(reader_sheetAllText);
                dataArr[i].GoodsType = ReadString(reader_sheetAllText);
                dataArr[i].GoodsNumber = ReadString(reader_sheetAllText);
                dataArr[i].ImageName = ReadString(reader_sheetAllText);
                dataArr[i].recommendAvatarID = ReadString(reader_sheetAllText);
                dataArr[i].recommendWingsId = ReadString(reader_sheetAllText);
                dataArr[i].recommendWeaponId = ReadString(reader_sheetAllText);

                // ID 3 gives "3_1". A repeated ID logs and stops the load, so rows after it stay
                // null in the array GetAll returns.
                string chkID = dataArr[i].ID.ToString()+"_1";
                if (uniqueIdxDict["ID_1"].ContainsKey(chkID))
                {
                    GlobalDebug.LogError("repeat idx ID_1:"+chkID);
                    return;
                }
                uniqueIdxDict["ID_1"].Add(chkID, i);
            }

            return;
        }

        public ActivityRow FindByID(int _ID)
        {
            // Rebuilds the "_1" key and returns the matching row, or null.
            string findID = _ID.ToString()+"_1";
            if (!uniqueIdxDict["ID_1"].ContainsKey(findID))
            {
                return null;
            }
            return dataArr[uniqueIdxDict["ID_1"][findID]];
        }
    }

    /// <summary>
    /// One entry holding a Type, a cdKey string and a BuyGemCost value.
    /// </summary>
    public class ActiveCodingRow
    {
        public int Type;
        public string cdKey;
        public int BuyGemCost;
    }
    /// <summary>
    /// Holds ActiveCoding rows, keyed by Type. Each Type may appear only once in the sheet.
    /// </summary>
    public class _ActiveCoding
    {
        private ActiveCodingRow[] dataArr;
        private Dictionary<string, Dictionary<string, int>> uniqueIdxDict = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> listIdxDict = new Dictionary<string, Dictionary<string, List<int>>>();
    
        public ActiveCodingRow[] GetAll()
        {
            return dataArr;
        }
        public void ReadData()
        {
            uniqueIdxDict.Clear();
            listIdxDict.Clear();

            Dictionary<string, int> chkTypeDict = new Dictionary<string, int>();
            uniqueIdxDict.Add("Type_1", chkTypeDict);


            string sheetAllText = ReadSheetData("ActiveCoding.dat");
            if (sheetAllText == null)
            {
                GlobalDebug.LogError("no sheet ActiveCoding");
                return;
            }
            StringReader reader_sheetAllText = new StringReader(sheetAllText);

            int rowCount = ReadInt(reader_sheetAllText);
            dataArr = new ActiveCodingRow[rowCount];
            for (int i = 0; i < dataArr.Length; ++i)
            {
                // Reads int, string, int per row, matching ActiveCodingRow's field order.
                dataArr[i] = new ActiveCodingRow();
                dataArr[i].Type = ReadInt(reader_sheetAllText);
                dataArr[i].cdKey = ReadString(reader_sheetAllText);
                dataArr[i].BuyGemCost = ReadInt(reader_sheetAllText);

                // Type 2 gives "2_1". A second row with the same Type ends the load.
                string chkType = dataArr[i].Type.ToString()+"_1";
                if (uniqueIdxDict["Type_1"].ContainsKey(chkType))
                {
                    GlobalDebug.LogError("repeat idx Type_1:"+chkType);
                    return;
                }
                uniqueIdxDict["Type_1"].Add(chkType, i);
            }

            return;
        }

        public ActiveCodingRow FindByType(int _Type)
        {
            // Returns the row for this Type, or null when the Type is absent.
            string findType = _Type.ToString()+"_1";
            if (!uniqueIdxDict["Type_1"].ContainsKey(findType))
            {
                return null;
            }
            return dataArr[uniqueIdxDict["Type_1"][findType]];
        }
    }

    /// <summary>
    /// A Level paired with a Gold amount.
    /// </summary>
    public class DianZanGoldRow
    {
        public int Level;
        public int Gold;
    }
    /// <summary>
    /// Holds DianZanGold rows, found by exact Level. A Level missing from the sheet gives null,
    /// with no fallback to a nearby level.
    /// </summary>
    public class _DianZanGold
    {
        private DianZanGoldRow[] dataArr;
        private Dictionary<string, Dictionary<string, int>> uniqueIdxDict = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> listIdxDict = new Dictionary<string, Dictionary<string, List<int>>>();
    
        public DianZanGoldRow[] GetAll()
        {
            return dataArr;
        }
        public void ReadData()
        {
            uniqueIdxDict.Clear();
            listIdxDict.Clear();

            // The table is registered up front, so a lookup after a failed load returns null
            // rather than throwing.
            Dictionary<string, int> chkLevelDict = new Dictionary<string, int>();
            uniqueIdxDict.Add("Level_1", chkLevelDict);


            string sheetAllText = ReadSheetData("DianZanGold.dat");
            if (sheetAllText == null)
            {
                GlobalDebug.LogError("no sheet DianZanGold");
                return;
            }
            StringReader reader_sheetAllText = new StringReader(sheetAllText);

            int rowCount = ReadInt(reader_sheetAllText);
            dataArr = new DianZanGoldRow[rowCount];
            for (int i = 0; i < dataArr.Length; ++i)
            {
                dataArr[i] = new DianZanGoldRow();
                // Reads two ints per row: Level, then Gold.
                dataArr[i].Level = ReadInt(reader_sheetAllText);
                dataArr[i].Gold = ReadInt(reader_sheetAllText);

                // Level 5 gives "5_1". A repeated Level logs and ends the load.
                string chkLevel = dataArr[i].Level.ToString()+"_1";
                if (uniqueIdxDict["Level_1"].ContainsKey(chkLevel))
                {
                    GlobalDebug.LogError("repeat idx Level_1:"+chkLevel);
                    return;
                }
                uniqueIdxDict["Level_1"].Add(chkLevel, i);
            }

            return;
        }

        public DianZanGoldRow FindByLevel(int _Level)
        {
            // FindByLevel(5) looks up "5_1".
            string findLevel = _Level.ToString()+"_1";
            if (!uniqueIdxDict["Level_1"].ContainsKey(findLevel))
            {
                return null;
            }
            return dataArr[uniqueIdxDict["Level_1"][findLevel]];
        }
    }

    /// <summary>
    /// Pairs an ID with an EffectPath string.
    /// </summary>
    public class EffectPropRow
    {
        public int ID;
        public string EffectPath;
    }
    /// <summary>
    /// Holds EffectProp rows, found by unique ID.
    /// </summary>
    public class _EffectProp
    {
        private EffectPropRow[] dataArr;
        private Dictionary<string, Dictionary<string, int>> uniqueIdxDict = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, Dictionary<string, List<int>>> listIdxDict = new Dictionary<string, Dictionary<string, List<int>>>();
    
        public EffectPropRow[] GetAll()
        {
            return dataArr;
        }
        public void ReadData()
        {
            uniqueIdxDict.Clear();
            listIdxDict.Clear();

            Dictionary<string, int> chkIDDict = new Dictionary<string, int>();
            // Registered before the sheet is fetched, so FindByID returns null rather than
            // throwing when EffectProp.dat is missing.
            uniqueIdxDict.Add("ID_1", chkIDDict);


            string sheetAllText = ReadSheetData("EffectProp.dat");
            if (sheetAllText == null)
            {
                GlobalDebug.LogError("no sheet EffectProp");
                return;
            }
            StringReader reader_sheetAllText = new StringReader(sheetAllText);

            int rowCount = ReadInt(reader_sheetAllText);
            dataArr = new EffectPropRow[rowCount];
            for (int i = 0; i < dataArr.Length; ++i)
            {
                dataArr[i] = new EffectPropRow();
                // Reads an int, then a string, per row.
                dataArr[i].ID = ReadInt(reader_sheetAllText);
                dataArr[i].EffectPath = ReadString(reader_sheetAllText);

                // ID 12 gives "12_1". A repeated ID logs and ends the load, leaving later slots
                // null.
                string chkID = dataArr[i].ID.ToString()+"_1";
                if (uniqueIdxDict["ID_1"].ContainsKey(chkID))
                {
                    GlobalDebug.LogError("repeat idx ID_1:"+chkID);
                    return;
                }
                uniqueIdxDict["ID_1"].Add(chkID, i);
            }

            return;
        }

        public EffectPropRow FindByID(int _ID)
        {
            // Rebuilds the "_1" key, then returns the row at the stored position, or null.
            string findID = _ID.ToString()+"_1";
            if (!uniqueIdxDict["ID_1"].ContainsKey(findID))
            {
                return null;
            }
            return dataArr[uniqueIdxDict["ID_1"][findID]];
        }
    }

    public partial class PopupGiftRow
    {
        public int PopupGiftID;
        public int LoginDay;
        public int ChangeMoney;
        public int ChangeMoneyType;
        public int SetTime;
        public int giftType;
    }
}
