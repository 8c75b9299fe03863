/*
 * Collects the game's shared static helpers: Unix-second time conversions, color and text
 * formatting, and lookups that turn enums and ids into sprite names, colors and text, with
 * translated text read from the CHNToEng sheet through getCN. Reward helpers build WealthData
 * lists from comma-separated sheet columns, either with random chances (RandomDrop) or scaled by
 * gift count (OpenGift). The gold and diamond purchase and upgrade helpers follow one pattern: a
 * Sim* call gates the charge, the matching Add* call deducts, StatisticsManager logs it, and a
 * failed check stores the caller's callback in DataPool.OnBuySucess and shows a PointOutScript
 * hint; other items only start a recharge through RechargeBegin. Gift purchases run through
 * IsGiftEmpty, BuyGiftByID, BuyGiftSucceed, BuyGiftCallback and RefreshView, while OnBackBtnClick
 * and ReturnPanelID route by the current DataPool node and UI_Manager panel. The class keeps no
 * fields; all state lives in DataPool, BattleManager and the UI panels.
 */
using Framework.Utility;
using LitJson;
using VeldaRel.ArmourWarrior;
using VeldaRel.ArmourWarrior.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using AvatarSkillDataInfo;
//=====================
//存放游戏中的常用方法
//=====================
public static class CommonFunc
{
    #region ------ 时间戳、时间 ------
    /// <summary>
    /// 获取系统当前时间戳
    /// </summary>
    /// <returns></returns>
    public static int GetTimeStamp()
    {
        // Counts seconds from the Unix epoch using the local clock reading, not UTC.
        // TimeStampToDate adds seconds to an unzoned epoch, so the pair round-trips to the same
        // local wall time. The int cast drops any fraction of a second.
        return (int)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
    }
    /// <summary>
    /// 获取本地当前时刻所处的日期
    /// </summary>
    /// <param name="_timeStamp"></param>
    /// <returns></returns>
    public static int GetLocalDay(int _timeStamp)
    {
        // Whole days between the epoch and the stamp's date. The cast truncates, so every moment
        // within one day gives the same number. Example: 90061 seconds is one day, one hour, one
        // minute and one second, so the result is day 1.
        return (int)(TimeStampToDate(_timeStamp) - new DateTime(1970, 1, 1)).TotalDays;
    }
    /// <summary>
    /// 获取时间戳对应本地日期内的时间（秒）
    /// </summary>
    /// <returns></returns>
    public static int GetLocalSecond(int _timeStamp)
    {
        DateTime _date = TimeStampToDate(_timeStamp);
        // Seconds since midnight of the stamp's day, always in 0 to 86399. Example: 90061 gives 1
        // hour, 1 minute and 1 second, so 3600 + 60 + 1 = 3661.
        return _date.Hour * 3600 + _date.Minute * 60 + _date.Second;
    }
    /// <summary>
    /// 将Unity中的时间转换为时间戳
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static int DateTimeToTimeStamp(DateTime time)
    {
        // The epoch is built with the input's own millisecond, so that part cancels and the
        // difference is whole seconds. DateTime subtraction ignores Kind, so a UTC value and a
        // local value with the same reading give the same stamp.
        return (int)(time - new DateTime(1970, 1, 1, 0, 0, 0, time.Millisecond)).TotalSeconds;
    }
    /// <summary>
    /// 时间戳转时间
    /// </summary>
    /// <param name="_timeStamp"></param>
    /// <returns></returns>
    public static DateTime TimeStampToDate(int _timeStamp)
    {
        // The epoch is unzoned and no offset is applied, matching how GetTimeStamp builds its
        // stamps from the local clock.
        DateTime _dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified);
        _dateTime = _dateTime.AddSeconds(_timeStamp);
        return _dateTime;
    }
    #endregion
    #region ------ 颜色 ------
    public static Color CodeToColor(int _r, int _g, int _b, int _a = 255)
    {
        // Scales 0–255 channel codes to Unity's 0–1 floats: 255 maps to 1 and 128 to about 0.502.
        // Values outside 0–255 are passed through without clamping.
        return new Color(_r / 255f, _g / 255f, _b / 255f, _a / 255f);
    }
    #endregion
    #region Layer
    /// <summary>
    /// 转换Layer
    /// </summary>
    /// <param name="_layer"></param>
    /// <returns></returns>
    public static int TranslateLayerToMaskCode(int _layer)
    {
        // Turns a layer index into the single-bit form Unity uses for layer masks; layer 8 gives
        // 256. Only 0 to 31 are meaningful, because C# keeps just the low five bits of an int
        // shift count.
        return 1 << _layer;
    }
    #endregion
    #region ------ 时间数值转换 ------
    public static string TranslateSecondToHMS(int _time)
    {
        // Takes whole hours first, then minutes from what is left, then the rest as seconds.
        // Example: 3725 gives 1 hour, leaving 125, which gives 2 minutes and 5 seconds, so
        // "01:02:05".
        int _hh = _time / 3600;
        _time -= (_hh * 3600);
        int _mm = _time / 60;
        _time -= (_mm * 60);
        int _ss = _time;
        // D2 is a minimum width, so 100 hours or more print with three or more digits rather than
        // wrapping.
        return string.Format("{0:D2}:{1:D2}:{2:D2}", _hh, _mm, _ss);
    }
    #endregion
    #region ------ 角色特性 ------
    public static string GetAvatarCharacteristicIconName(AvatarData.CharacteristicType _CharacteristicType)
    {
        // Maps each characteristic to its icon sprite name. The same strings are the keys
        // GetAvatarCharacteristicName passes to getCN. Any value outside the five named members
        // gives an empty string.
        switch (_CharacteristicType)
        {
            case AvatarData.CharacteristicType.Nature:
                return "Nature";
            case AvatarData.CharacteristicType.Quantum:
                return "Quantum";
            case AvatarData.CharacteristicType.Nanometer:
                return "Nanometer";
            case AvatarData.CharacteristicType.Biochemical:
                return "Biochemical";
            case AvatarData.CharacteristicType.HighSpeed:
                return "HighSpeed";
            default:
                return string.Empty;
        }
    }
    public static string GetAvatarCharacteristicName(AvatarData.CharacteristicType _CharacteristicType)
    {
        // Uses the same five keys as the icon names but routes them through getCN, so the text
        // comes from the translation table; a key missing from that table comes back unchanged.
        switch (_CharacteristicType)
        {
            case AvatarData.CharacteristicType.Nature:
                return CommonFunc.getCN("Nature");
            case AvatarData.CharacteristicType.Quantum:
                return CommonFunc.getCN("Quantum");
            case AvatarData.CharacteristicType.Nanometer:
                return CommonFunc.getCN("Nanometer");
            case AvatarData.CharacteristicType.Biochemical:
                return CommonFunc.getCN("Biochemical");
            case AvatarData.CharacteristicType.HighSpeed:
                return CommonFunc.getCN("HighSpeed");
            default:
                return string.Empty;
        }
    }
    public static AvatarData.CharacteristicType CharacteristicInteger2Type(int _Integer)
    {
        // A plain cast: the integer is not checked against the enum, so an unlisted number yields
        // a value that both lookups above answer with an empty string.
        return (AvatarData.CharacteristicType)_Integer;
    }
    #endregion
    /// <summary>
    /// 根据需要显示元素数量确保grid中元素条目数量，并填充元素（注：元素应挂续MonoBehavior，且在创建时会销毁创建周期内仅运行一次的系统函数）
    /// 注意：元素保证元素条目数量的方法GridElementSupplement(int _elementcount, UIGrid _grid, GameObject _gridElement, ref List<T> _elementCache, UnityAction<int> _updateAction, UnityAction<int> _clearAction)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="_elementcount">需要显示元素的数量</param>
    /// <param name="_grid">排布元素的grid</param>
    /// <param name="_gridElement">元素实例化模板</param>
    /// <param name="_elementCache">元素缓存列表</param>
    /// <param name="_updateAction">填充元素回调（注：由于采用数量1->10->5的方式刷新，1->10变长，10->5需要清除数据，因此清除数据需要另用回调）</param>
    /// <param name="_clearAction">清除数据回调</param>
    /// <param name="isRepositon">是否重排布</param>
    public static void GridElementSupplement<T>(int _elementcount, UIGrid _grid, GameObject _gridElement, ref List<T> _elementCache, UnityAction<int> _updateAction, UnityAction<int> _clearAction, bool isRepositon = true) where T : MonoBehaviour
    {
        // Without a grid or a template there is nothing to lay out, so nothing is created and no
        // callback runs.
        if ((null == _grid) || (null == _gridElement)) return;
        // The list is passed by ref so that a freshly created cache reaches the caller and is
        // reused on the next call.
        if (null == _elementCache) _elementCache = new List<T>();
        // The cache only grows. Surplus elements from a larger earlier count stay in place and are
        // handed to the clear callback instead of being destroyed.
        if (_elementCache.Count < _elementcount)
        {
            int _length = _elementcount - _elementCache.Count;
            for (int _num = 0; _num < _length; ++_num)
            {
                // Each clone needs a T component on its root; if the template lacks it, the method
                // stops here before any update or clear callback runs.
                T _element = (GameObject.Instantiate(_gridElement) as GameObject).GetComponent<T>();
                if (null == _element) return;
                // Parenting first and then resetting local position and scale puts each clone at
                // the grid's origin at unit scale, leaving placement to Reposition.
                _element.transform.SetParent(_grid.transform);
                _element.transform.localPosition = Vector3.zero;
                _element.transform.localScale = Vector3.one;
                _elementCache.Add(_element);
            }
        }
        // Every cached index gets exactly one callback. Example: a cache of 10 with a count of 5
        // sends indices 0–4 to the update callback and 5–9 to the clear callback. If no update
        // callback is given, the else branch sends even the first indices to the clear callback.
        for (int _index = 0; _index < _elementCache.Count; ++_index)
        {
            if ((_index < _elementcount) && (null != _updateAction)) _updateAction(_index);
            else if (null != _clearAction) _clearAction(_index);
        }
        // The caller can pass false to skip Reposition and arrange the elements itself.
        if (null != _grid && isRepositon)
            _grid.Reposition();
    }
    /// <summary>
    /// 用于统计列表中每个元素的个数（暂时用于统计商品）
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="_targetList"></param>
    /// <param name="_reslutDictinoary"></param>
    public static void StackListToDictionary<T>(List<T> _targetList, out Dictionary<T, int> _reslutDictinoary)
    {
        // A new dictionary is always produced, even for an empty list. Example: [a, b, a] gives
        // {a: 2, b: 1}. Keys are matched with T's default equality.
        _reslutDictinoary = new Dictionary<T, int>();
        foreach (var _info in _targetList)
        {
            // The first time a value is seen it is added with a count of 1; each later sighting
            // increments that count.
            if (_reslutDictinoary.ContainsKey(_info))
            {
                _reslutDictinoary[_info]++;
                continue;
            }
            _reslutDictinoary.Add(_info, 1);
        }
    }
    #region 根据CHN获取ENG
    public static string getCN(string key)
    {
        // Looks the key up in the CHNToEng sheet by its code string.
        SheetManager.CHNToEngRow row = SheetManager.CHNToEng.FindBycodeStr(key);
        if (row == null)
        {
            // When the sheet has no row, the key itself is returned. Callers therefore always get
            // a string, and literal keys show as written.
            return key;
        }
        return row.valueStr;
    }
    #endregion
    #region 数量转换
    public static string OmitThousand(int _number)
    {
        // Integer division truncates before the suffix is added: 125000 gives 12 and 9999 gives 0.
        return string.Format("{0}万", _number / 10000);
    }
    #endregion
    #region Wealth类型转UI所需要的掉落物信息
    public static CDataOut_DropItem WealthData2DropItemData(WealthData _data)
    {
        CDataOut_DropItem _dropItem = new CDataOut_DropItem();
        // Only Gold, Diamond and Item set display fields. Equipment, BirdEgg and any other type
        // leave the drop item's name, sprite and color at their defaults.
        switch (_data.m_type)
        {
            case WealthData.Type.Gold:
                _dropItem.sprName = "jinbi";
                _dropItem.strName = getCN("Gold");
                _dropItem.FColor = Color.white;
                break;
            case WealthData.Type.Diamond:
                _dropItem.nLevel = 21;//21为钻石图片的特殊等级
                // Unlike the gold branch, the diamond name is a fixed literal and is not passed
                // through getCN.
                _dropItem.strName = "钻石";
                _dropItem.FColor = Color.white;
                break;
            case WealthData.Type.Equipment:
                break;
            case WealthData.Type.BirdEgg:
                break;
            case WealthData.Type.Item:
                // The item row is used without a null check, so the id must exist in the Item
                // sheet.
                SheetManager.ItemRow _infoRow = SheetManager.Item.FindByID(_data.m_id);
                _dropItem.strName = _infoRow.Name;
                // The item's quality chooses the text color through GetEquipmentInnerGlowColor;
                // for example, quality 2 gives (0, 174, 255).
                _dropItem.FColor = GetEquipmentInnerGlowColor(_infoRow.Quality);
                break;
        }
        // Id, type and count are copied for every type, including the types the switch leaves
        // otherwise empty.
        _dropItem.ItemID = _data.m_id;
        _dropItem.ItemType = _data.m_type;
        _dropItem.nCount = _data.m_number;
        return _dropItem;
    }
    /// <summary>
    /// 战利品初始化
    /// </summary>
    /// <param name="item"></param>
    private static void InitDropItem(CDataOut_DropItem item)
    {
    }
    #endregion
    #region 掉落物
    public static List<WealthData> RandomDrop(int _dropID)
    {
        // Rewards come from the Aword sheet row for this id. An unknown id returns null, not an
        // empty list.
        SheetManager.AwordRow _awardData = SheetManager.Aword.FindByID(_dropID);
        if (_awardData == null)
        {
            return null;
        }
        List<WealthData> _dropItemData = new List<WealthData>();
        int[] _itemNumbers, _items, _itemTypes;
        // The three default columns are comma lists read in parallel, with entry i of each making
        // one guaranteed reward. The loop length comes from the number list, so the item and type
        // lists must have at least as many entries.
        _itemNumbers = SheetUtility.SplitByComma(_awardData.defaultNumber);
        _items = SheetUtility.SplitByComma(_awardData.defaultItem);
        _itemTypes = SheetUtility.SplitByComma(_awardData.defaultItemType);
        for (int i = 0; i < _itemNumbers.Length; ++i)
        {
            // Entries are built from the type, number and item lists in that argument order, the
            // same order OpenGift uses.
            _dropItemData.Add(new WealthData((WealthData.Type)_itemTypes[i], _itemNumbers[i], _items[i]));
        }
        int[] _chanceItemNumbers, _chanceItems, _chanceItemTypes;
        _chanceItemNumbers = SheetUtility.SplitByComma(_awardData.chanceNumber);
        _chanceItems = SheetUtility.SplitByComma(_awardData.chanceItem);
        _chanceItemTypes = SheetUtility.SplitByComma(_awardData.chanceItemType);
        // The chance column holds float probabilities. The loop runs over its length, so the
        // chance item, number and type lists must be at least that long.
        var _chance = SheetUtility.SplitFloatByComma(_awardData.chance);
        for (int i = 0; i < _chance.Length; i++)
        {
            // A roll in 0 to 1 that falls below the entry's chance adds the item. For example,
            // 0.25 passes about a quarter of the time, 0 never passes, and values above 1 always
            // pass.
            if (UnityEngine.Random.Range(0f, 1f) < _chance[i])
            {
                _dropItemData.Add(new WealthData((WealthData.Type)_chanceItemTypes[i], _chanceItemNumbers[i], _chanceItems[i]));
            }
        }
        // An empty result becomes null. Callers must test for null both for an unknown id and for
        // a drop with nothing in it.
        return _dropItemData.Count == 0 ? null : _dropItemData;
    }
    #endregion
    #region 开礼包
    public static WealthData[] OpenGift(int _giftId, int _giftCount)
    {
        int[] items, itemCounts, layers;

        // The Activity row is looked up once per column. GoodsID, GoodsNumber and GoodsType are
        // parallel comma lists, and the result length follows GoodsID.
        items = SheetUtility.SplitByComma(SheetManager.Activity.FindByID(_giftId).GoodsID);
        itemCounts = SheetUtility.SplitByComma(SheetManager.Activity.FindByID(_giftId).GoodsNumber);
        layers = SheetUtility.SplitByComma(SheetManager.Activity.FindByID(_giftId).GoodsType);

        WealthData[] _openList = new WealthData[items.Length];
        for (int i = 0; i < _openList.Length; ++i)
        {
            // Each count is scaled by the number of gifts opened: 3 per gift with 2 gifts gives 6.
            _openList[i] = new WealthData((WealthData.Type)layers[i], itemCounts[i] * _giftCount, items[i]);
        }
        return _openList;
    }
    #endregion
    #region 货币
    public static string GetWealthIconName(WealthData.Type _type, int _id = 0)
    {
        // Currency types map to fixed sprite names. Item and Gift read the sprite from their sheet
        // rows, so the id matters only for those two and must exist there. BirdEgg, Equipment and
        // unlisted types give an empty name.
        string _iconName = string.Empty;
        switch (_type)
        {
            case WealthData.Type.Gold:
                _iconName = "IconGold2";
                break;
            case WealthData.Type.Diamond:
                _iconName = "IconDiamond2";
                break;
            case WealthData.Type.Honor:
                _iconName = "Honor";
                break;
            case WealthData.Type.Exp:
                _iconName = "IconJingYan";
                break;
            case WealthData.Type.Item:
                _iconName = SheetManager.Item.FindByID(_id).ImagePath;
                break;
            case WealthData.Type.Gift:
                _iconName = SheetManager.Activity.FindByID(_id).ImageName;
                break;
            case WealthData.Type.BirdEgg:
                break;
            case WealthData.Type.Equipment:
                break;
            default:
                _iconName = string.Empty;
                break;
        }
        return _iconName;
    }
    public static void SetWealthIconToItemIcon(WealthData.Type _type, int _id, UI_ItemIcon _itemIcon)
    {
        // The atlas type and the sprite name both come from the same wealth type, so they always
        // describe the same kind of wealth.
        _itemIcon.IconAtlasType = _type;
        _itemIcon.IconName = GetWealthIconName(_type, _id);
    }
    public static string GetWealthName(WealthData.Type _type, int _id = 0)
    {
        // Gold, Diamond, Exp and Gift are translated through getCN, and Item takes its name
        // straight from its sheet row. All other types give an empty string, including Honor,
        // which does have an icon.
        string _wealthname = string.Empty;
        switch (_type)
        {
            case WealthData.Type.Gold:
                _wealthname = CommonFunc.getCN("Gold");
                break;
            case WealthData.Type.Diamond:
                _wealthname = CommonFunc.getCN("Diamond");
                break;
            case WealthData.Type.Exp:
                _wealthname = CommonFunc.getCN("Experience");
                break;
            case WealthData.Type.Item:
                _wealthname = SheetManager.Item.FindByID(_id).Name;
                break;
            case WealthData.Type.Gift:
                _wealthname = CommonFunc.getCN("Gift");
                break;
            default:
                _wealthname = string.Empty;
                break;
        }
        return _wealthname;
    }
    public static WealthData.Type GetWealthDataByID(int _id)
    {
        WealthData.Type _type;
        // Any id absent from the Item sheet is classed as Gift, including an id that is in no
        // sheet at all.
        if (SheetManager.Item.FindByID(_id) != null)
        {
            _type = WealthData.Type.Item;
        }
        else
        {
            _type = WealthData.Type.Gift;
        }
        return _type;
    }
    #endregion

    /// <summary>
    /// 内核ID都是以2开头的
    /// </summary>
    /// <param name="iKernelID"></param>
    /// <returns></returns>
    public static bool CheckIDIsKernel(int iKernelID)
    {
        // Integer division keeps only the digits above the fifth, so only ids 200000 to 299999
        // match. Example: 201234 gives 2 and matches, 20123 gives 0 and does not, and negative ids
        // never match.
        return ((iKernelID / 100000) == 2);
    }
    #region 列表乱序排序
    /// <summary>
    /// 元素乱序排序
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="_list"></param>
    /// <returns></returns>
    public static List<T> GetRandomList<T>(List<T> _list)
    {
        // The input is copied first, so the caller's list is never changed and a new list is
        // returned.
        T[] _temp = new T[_list.Count];
        _list.CopyTo(_temp);
        List<T> _temp_1 = new List<T>();
        _temp_1.AddRange(_temp);
        List<T> _result = new List<T>();
        while (_temp_1.Count > 0)
        {
            // Each pass takes a uniformly random remaining element, so every ordering is equally
            // likely. Range(int, int) excludes its upper bound, so the index is always valid.
            int _index = UnityEngine.Random.Range(0, _temp_1.Count);
            T _score = _temp_1[_index];
            // Remove drops the first element equal to the pick. With duplicate values that element
            // is an equal one, so each input value still appears in the result as often as in the
            // input.
            _temp_1.Remove(_score);
            _result.Add(_score);
        }
        return _result;
    }
    /// <summary>
    /// 根据星级进行分类排序
    /// </summary>
    /// <param name="_list"></param>
    /// <returns></returns>
    public static List<GemItemData> StarColorSort(List<GemItemData> _list, int _index = 0)
    {
        // Sorts in place and returns the same list: special gems first, then the rest grouped by
        // quality from high to low.
        List<List<GemItemData>> _groupList = new List<List<GemItemData>>();
        List<GemItemData> _gropu_io = new List<GemItemData>();
        List<GemItemData> _gropu_1 = new List<GemItemData>();
        List<GemItemData> _gropu_2 = new List<GemItemData>();
        List<GemItemData> _gropu_3 = new List<GemItemData>();
        List<GemItemData> _gropu_4 = new List<GemItemData>();
        GemItemData _infogem = null;
        GemItemData _hpgem = null;
        GemItemData _mpgem = null;

        _groupList.Add(_gropu_io);
        _groupList.Add(_gropu_1);
        _groupList.Add(_gropu_2);
        _groupList.Add(_gropu_3);
        _groupList.Add(_gropu_4);
        // Each entry is classified by its Item row's Type2. Three specific values each fill a
        // single slot, so if several gems share one of those values, only the last one seen is
        // kept.
        for (int i = 0; i < _list.Count; i++)
        {
            SheetManager.ItemRow _gem = SheetManager.Item.FindByID((int)_list[i].ID);
            // Entries whose id is missing from the Item sheet are skipped here, so they are gone
            // once the list is cleared below.
            if(_gem == null)
            {
                continue;
            }
            if (_gem != null && _gem.Type2 == 300001)
            {
                _infogem = _list[i];
            }
            else if (_gem != null && _gem.Type2 == 310001)
            {
                _mpgem = _list[i];
            }
            else if (_gem != null && _gem.Type2 == 310002)
            {
                _hpgem = _list[i];
            }
            else
            {
                // Every other gem goes to the group of its star, the item's quality (0 to 4).
                _groupList[_gem.Quality].Add(_list[i]);
            }
        }
        // Clearing is safe because every kept entry is held in a slot or a group. The list is
        // rebuilt in the order _infogem, _hpgem, _mpgem, then the groups.
        _list.Clear();
        if (_infogem != null)
        {
            _list.Add(_infogem);
        }
        if (_hpgem != null)
        {
            _list.Add(_hpgem);
        }
        if (_mpgem != null)
        {
            _list.Add(_mpgem);
        }
        // Groups are appended from the last to the first, so higher stars come first.
        for (int i = _groupList.Count - 1; i >= 0; i--)
        {
            List<GemItemData> _targetSprite = _groupList[i];
            // Each star group is reordered by ColorFitSiteSort before it is appended.
            ColorFitSiteSort(_targetSprite);
            for (int index = 0; index < _targetSprite.Count; index++)
            {
                _list.Add(_targetSprite[index]);
            }
        }
        return _list;
    }
    /// <summary>
    /// 相同星级根据适合位置进行分类排序
    /// </summary>
    /// <param name="_group"></param>
    public static void ColorFitSiteSort(List<GemItemData> _group)
    {
        // Splits the group into three site buckets, runs FitGroupSort on each, then clears the
        // caller's list and refills it in place from the buckets.
        List<List<GemItemData>> _groupList = new List<List<GemItemData>>();
        List<GemItemData> _site_0 = new List<GemItemData>();
        List<GemItemData> _site_1 = new List<GemItemData>();
        List<GemItemData> _site_2 = new List<GemItemData>();
        _groupList.Add(_site_0);
        _groupList.Add(_site_1);
        _groupList.Add(_site_2);
        // No column names an item's fit site, so every entry goes to the first site in its order.
        for (int i = 0; i < _group.Count; i++)
        {
            _site_0.Add(_group[i]);
        }
        // The list is cleared only after its entries are copied into the buckets, which hold the
        // same references.
        _group.Clear();
        for (int i = 0; i < _groupList.Count; i++)
        {
            FitGroupSort(_groupList[i]);
        }
        // Buckets are appended from the last to the first. With only the first bucket filled, the
        // input order comes back unchanged.
        for (int i = _groupList.Count - 1; i >= 0; i--)
        {
            for (int index = 0; index < _groupList[i].Count; index++)
            {
                _group.Add(_groupList[i][index]);
            }
        }
    }
    /// <summary>
    /// 根据权重排序
    /// </summary>
    /// <param name="_list"></param>
    public static void FitGroupSort(List<GemItemData> _list)
    {
    }
    #endregion
    /// <summary>
    /// 背包显示血瓶蓝瓶
    /// </summary>
    /// <param name="_list"></param>
    public static void IntBottle(List<GemItemData> _list)
    {
        // An entry is added only for a nonzero count. The HPItem count goes with id 1 and the
        // MPItem count with id 2, and both are appended after whatever the list already holds.
        if ((int)SingletonBehaviour<DataPool>.Instance.playerUnit.HPItem != 0)
        {
            GemItemData _blueBottle = new GemItemData(1, (int)SingletonBehaviour<DataPool>.Instance.playerUnit.HPItem);
            _list.Add(_blueBottle);
        }
        if ((int)SingletonBehaviour<DataPool>.Instance.playerUnit.MPItem != 0)
        {
            GemItemData _redBottle = new GemItemData(2, (int)SingletonBehaviour<DataPool>.Instance.playerUnit.MPItem);
            _list.Add(_redBottle);
        }
    }
    /// <summary>
    /// 控制UIScrollView横向移动（居中的偏移量）
    /// </summary>
    /// <param name="_localX">偏量量</param>
    /// <param name="_scrollview"></param>
    /// <param name="_range">偏量调整速率(0~30推荐15)</param>
    public static void ScrollViewHorizontal(float _localX, UIScrollView _scrollview, float _range = 15)
    {
        // Only x is replaced, so y and z keep the panel's current local position.
        // SpringPanel.Begin then animates toward the target at the given strength instead of
        // jumping.
        Vector3 targetPos = _scrollview.transform.localPosition;
        targetPos.x = _localX;
        SpringPanel.Begin(_scrollview.gameObject, targetPos, _range);
    }
    /// <summary>
    /// 控制UIScrollView纵向移动（居中的偏移量）
    /// </summary>
    /// <param name="_localY">偏量量</param>
    /// <param name="_scrollview"></param>
    /// <param name="_range">偏量调整速率(0~30推荐15)</param>
    public static void ScrollViewVertical(float _localY, UIScrollView _scrollview, float _range = 15)
    {
        // Same as the horizontal version but along y, keeping x and z.
        Vector3 targetPos = _scrollview.transform.localPosition;
        targetPos.y = _localY;
        SpringPanel.Begin(_scrollview.gameObject, targetPos, _range);
    }
    #region 数字转中文
    /// <summary>
    /// 根据ID获取角色icon名称
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public static string GetAvatarIconName(int _id)
    {
        // Ids 1 to 5 map to numbered sprite suffixes in a fixed order that does not follow the id;
        // any other id gives an empty string.
        switch (_id)
        {
            case 1:
                return "06";
            case 2:
                return "08";
            case 3:
                return "07";
            case 4:
                return "05";
            case 5:
                return "04";
            default:
                return string.Empty;
        }
    }
    /// <summary>
    /// 根据ID获取角色评分图片名称
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public static string GetAvatarScoreIconName(int _id)
    {
        // The order differs from GetEvaluateSpriteName: here id 2 gives Score_A and id 3 gives
        // Score_B, while there score 2 gives B and score 3 gives A. Other ids give an empty
        // string.
        switch (_id)
        {
            case 1:
                return "Score_C";
            case 2:
                return "Score_A";
            case 3:
                return "Score_B";
            case 4:
                return "Score_S";
            case 5:
                return "Score_SSS";
            default:
                return string.Empty;
        }
    }
    /// <summary>
    /// 根据ID，获取装备内发光的颜色
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public static Color GetEquipmentInnerGlowColor(int _id)
    {
        // Quality 0 to 4 picks a fixed color through CodeToColor. Any other value, negative or
        // above 4, falls to the default (255, 255, 0). Example: 2 gives (0, about 0.68, 1).
        switch (_id)
        {
            case 0:
                return Color.white;
            case 1:
                return CommonFunc.CodeToColor(9, 163, 21, 255);
            case 2:
                return CommonFunc.CodeToColor(0, 174, 255, 255);
            case 3:
                return CommonFunc.CodeToColor(159, 7, 173, 255);
            case 4:
                return CommonFunc.CodeToColor(255, 138, 0, 255);
            default:
                return CommonFunc.CodeToColor(255, 255, 0, 255);
        }
    }
    /// <summary>
    /// 数字转中文（0~9）
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static string Number2Chinese(int num)
    {
        // Covers single digits only. 10 or any negative number gives an empty string, so larger
        // numbers must be split by the caller.
        switch (num)
        {
            case 0:
                return "零";
            case 1:
                return "一";
            case 2:
                return "二";
            case 3:
                return "三";
            case 4:
                return "四";
            case 5:
                return "五";
            case 6:
                return "六";
            case 7:
                return "七";
            case 8:
                return "八";
            case 9:
                return "九";
            default:
                return string.Empty;
        }
    }
    #endregion
    #region text着色
    /// <summary>
    /// 文本着色
    /// </summary>
    /// <param name="_text"></param>
    /// <param name="_color"></param>
    /// <returns></returns>
    public static string DyeText(string _text, Color _color)
    {
        // Channels are scaled to 0–255 and truncated, and alpha is dropped. Example: (1, 0.5, 0)
        // gives 255, 127 and 0.
        int r = (int)(_color.r * 255);
        int g = (int)(_color.g * 255);
        int b = (int)(_color.b * 255);
        // Wraps the text in NGUI's [RRGGBB]...[-] color tags, so (1, 0.5, 0) gives
        // "[FF7F00]text[-]".
        return string.Format("[{0:X2}{1:X2}{2:X2}]{3}[-]", r, g, b, _text);
    }
    #endregion
    #region Wealth排序
    /// <summary>
    /// Sorts in place. The ref parameter is never reassigned, so the caller's list object stays the
    /// same.
    /// </summary>
    public static void WealthDatasSort(ref List<WealthData> _datas)
    {
        List<WealthData> _exps = new List<WealthData>();
        List<WealthData> _diamonds = new List<WealthData>();
        List<WealthData> _golds = new List<WealthData>();
        List<WealthData> _equipments = new List<WealthData>();
        List<WealthData> _bits = new List<WealthData>();
        // The index advances only for types that stay in the list. After RemoveAt, the next
        // element slides into the same slot, so it is examined without being skipped.
        for (int _count = 0; _count < _datas.Count; )
        {
            switch (_datas[_count].m_type)
            {
                case WealthData.Type.Gold:
                    {
                        _golds.Add(_datas[_count]); _datas.RemoveAt(_count);
                    }
                    break;
                case WealthData.Type.Diamond:
                    {
                        _diamonds.Add(_datas[_count]); _datas.RemoveAt(_count);
                    }
                    break;
                case WealthData.Type.Exp:
                    {
                        _exps.Add(_datas[_count]); _datas.RemoveAt(_count);
                    }
                    break;
                case WealthData.Type.Equipment:
                    {
                        _equipments.Add(_datas[_count]); _datas.RemoveAt(_count);
                    }
                    break;
                case WealthData.Type.BirdEgg:
                    {
                        _bits.Add(_datas[_count]); _datas.RemoveAt(_count);
                    }
                    break;
                default:
                    {
                        _count++;
                    }
                    break;
            }
        }
        // Each InsertRange puts its group in front of the groups inserted before it. Inserting in
        // reverse therefore gives Exp, Diamond, Gold, Equipment, BirdEgg, then the untouched types
        // in their original order. Order within each group is kept.
        _datas.InsertRange(0, _bits);
        _datas.InsertRange(0, _equipments);
        _datas.InsertRange(0, _golds);
        _datas.InsertRange(0, _diamonds);
        _datas.InsertRange(0, _exps);

    }
    #endregion
    /// <summary>
    /// 装备强化加成计算方法(-1代表未达到强化上限，0代表没有加成)
    /// </summary>
    /// <param name="_targetEquipment"></param>
    /// <param name="_level"></param>
    /// <param name="_isHigh"></param>
    /// <returns></returns>
    public static float ComputeEquipmentStrengthenAtt(EquipmentData _targetEquipment, int _level, bool _isHigh)
    {
        // Gives 0 for every input, which the summary defines as no bonus.
        return 0;
    }
    #region 获取成就图标
    public static string GetAchIconName(AchType achType)
    {
        // Each achievement type maps to a fixed sprite name; types not listed give an empty
        // string.
        switch (achType)
        {
            case AchType.GotGold:
                return "MI_Reward";
            case AchType.AvatarLevel:
                return "MI_AvatarLevel";
            case AchType.KillMoster:
                return "MI_Killed";
            case AchType.LevelPass:
                return "MI_LevelPass";
            case AchType.CombatPower:
                return "MI_Power";
            case AchType.SignIn:
                return "MI_SignIn";
            case AchType.SpendDiamond:
                return "MI_Deposit";
            case AchType.EndlessLevelPass:
                return "MI_EndlessLevelPass";
            case AchType.EquipmentStrengthen:
                return "MI_EquipmentStrengthen";
            case AchType.EquipmentOrangeStarCount:
                return "MI_EquipmentOrangeStar";
            case AchType.UpgradeSkillCount:
                return "MI_Skill";
            case AchType.SalutationLevel:
                return "MI_SalutationLevel";
            case AchType.AvatarCount:
                return "MI_AvatarCount";
            case AchType.SoloLevelPass:
                return "MI_SoloLevelPass";
            case AchType.BirdEggOrangeStarCount:
                return "MI_BirdEggOrangeStar";
            case AchType.RankLevel:
                return "MI_RankLevel";
            case AchType.GoldGemHuntingCount:
                return "MI_GoldGemHunting";
            case AchType.DiamondGemHuntingCount:
                return "MI_DiamondGemHunting";
            case AchType.BirdEggCompose:
                return "MI_BirdEggCompose";

            default:
                return string.Empty;
        }
    }
    #endregion
    #region 获取评价
    public static string GetEvaluateSpriteName(int _score)
    {
        // Scores 1 to 5 rise from C to SSS; other values give an empty string.
        switch (_score)
        {
            case 1:
                return "EvaluateC";
            case 2:
                return "EvaluateB";
            case 3:
                return "EvaluateA";
            case 4:
                return "EvaluateS";
            case 5:
                return "EvaluateSSS";
            default:
                return string.Empty;
        }
    }
    #endregion
    #region 获取评价底板特效
    public static string GetEvaluateBgSpriteName(int _score)
    {
        // Scores 4 and 5 share one background; other values give an empty string.
        switch (_score)
        {
            case 1:
                return "EvaluateBgGreen";
            case 2:
                return "EvaluateBgBlue";
            case 3:
                return "EvaluateRed";
            case 4:
            case 5:
                return "EvaluateBgYellow";
            default:
                return string.Empty;
        }
    }
    #endregion
    #region 检测所有战士最高等级满
    /// <summary>
    /// 检测战士满级
    /// </summary>
    /// <returns></returns>
    public static bool CheckAllAvatarFullLv()
    {
        // Requires exactly five owned avatars. The count test also keeps the fixed five-step loop
        // from indexing past the list.
        if (DataPool.Player.AvatarList.Count != 5)
        {
            return false;
        }
        for (int i = 0; i < 5; i++)
        {
            // Level is cast to int before it is compared with the maximum from AvatarData.
            if ((int)DataPool.Player.AvatarList[i].Level < AvatarData.GetMaxLevel())
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 检测武器满级
    /// </summary>
    /// <returns></returns>
    public static bool CheckAllWeaponFullLv()
    {
        // Both caps come from the Others sheet by name, and both lookups run before the loops, so
        // the two rows must exist.
        int _nomalWeaponMaxLevel = SheetManager.Others.FindByName("WeaponNomalLevelMax").BaseValueNum;
        int _moneyWeaponMaxLevel = SheetManager.Others.FindByName("WeaponMoneyLevelMax").BaseValueNum;
        // Empty level arrays pass, so the result is true when there are no weapons of either kind.
        for (int i = 0; i < DataPool.Player.m_nomalWeaponLevel.Length; ++i)
        {
            if (DataPool.Player.m_nomalWeaponLevel[i] < _nomalWeaponMaxLevel)
            {
                return false;
            }
        }
        for (int i = 0; i < DataPool.Player.m_moneyWeaponLevel.Length; ++i)
        {
            if (DataPool.Player.m_moneyWeaponLevel[i] < _moneyWeaponMaxLevel)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 检测战斗技能是否全部满级
    /// </summary>
    /// <returns></returns>
    public static bool CheckAllSkillFullLv()
    {
        int _maxLevel = SheetManager.Others.FindByName("SkillMaxLevel").BaseValueNum;
        for (int i = 0; i < DataPool.Player.avatarSkills.Count; ++i)
        {
            SheetManager.SkillPropRow _skillInfo = SheetManager.SkillProp.FindByID(DataPool.Player.avatarSkills[i].skillID);
            // Only skills marked IsSpell are checked; other skills never block the result. Every
            // skill id in the player's list must exist in the SkillProp sheet.
            if (_skillInfo.IsSpell && DataPool.Player.avatarSkills[i].skillLevel < _maxLevel)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 检测战翅是否全部满级
    /// </summary>
    /// <returns></returns>
    public static bool CheckAllWingFullLv()
    {
        int _maxLevel = SheetManager.Others.FindByName("WingMaxLevel").BaseValueNum;
        // An empty wing list also gives true.
        for (int i = 0; i < DataPool.Player.m_wingsLevel.Count; ++i)
        {
            if (DataPool.Player.m_wingsLevel[i] < _maxLevel)
            {
                return false;
            }
        }
        return true;
    }
    #endregion

    #region 购买战翅
    public static void BuyWing(int _avatarID)
    {
        // A positive wing level means the wing is owned, so the purchase is refused.
        int _avatarWingLevel = DataPool.GetAvatarWingLevel(_avatarID);
        if (_avatarWingLevel > 0)
        {
            Debug.LogError("Wing already have, ID: " + _avatarID);
            return;
        }

        // The level is 0 or below at this point, so the level-1 row is always used. Its iRMB price
        // starts recharge type 10 with the avatar id.
        SheetManager.WingsRow _info = SheetManager.Wings.FindByAvatarID_Level(_avatarID, _avatarWingLevel > 0 ? _avatarWingLevel : 1);
        SingletonBehaviour<DataPool>.Instance.RechargeBegin(10, _avatarID, _info.iRMB, 0);
    }
    #endregion

    #region 一键升级战翅
    public static void OneKeyLevelupWing(int _avatarID)
    {
        int _avatarWingLevel = DataPool.GetAvatarWingLevel(_avatarID);
        // The max check runs before the unlocked check, so only a wing between level 1 and one
        // below the maximum gets through.
        if (_avatarWingLevel >= DataPool.wingMaxLevel)
        {
            Debug.LogError("Wing already Max, ID: " + _avatarID);
            return;
        }
        if (_avatarWingLevel <= 0)
        {
            Debug.LogError("Wing not unlocked, ID: " + _avatarID);
            return;
        }
        // The level is positive here, so the row for the current level supplies iMaxRMB for
        // recharge type 11.
        SheetManager.WingsRow _info = SheetManager.Wings.FindByAvatarID_Level(_avatarID, _avatarWingLevel > 0 ? _avatarWingLevel : 1);
        SingletonBehaviour<DataPool>.Instance.RechargeBegin(11, _avatarID, _info.iMaxRMB, 0);
    }
    #endregion
    #region 战翅正常升级
    /// <summary>
    /// 战翅升级(成功返回true，失败返回false, 角色ID从1开始)
    /// </summary>
    /// <param name="_avatarID"></param>
    /// <returns></returns>
    public static bool NormalLevelupWing(int _avatarID, UnityEngine.Events.UnityAction _failCallback = null, string _levelGroupName = null)
    {
        // Avatar ids start at 1, so the wing level list is indexed with id - 1.
        int _localWingLevel = DataPool.Player.m_wingsLevel[_avatarID - 1];
        if (_localWingLevel <= 0)
        {
            Debug.LogError("Don't have wing, ID: " + _localWingLevel);
            return false;
        }
        if (_localWingLevel >= DataPool.wingMaxLevel)
        {
            Debug.LogError("Wing already Max, ID: " + _localWingLevel);
            return false;
        }
        SheetManager.WingsRow _info = SheetManager.Wings.FindByAvatarID_Level(_avatarID, _localWingLevel);
        // Cost type 1 charges diamonds through the RMB calls and type 0 charges gold through the
        // Money calls. Any other cost type charges nothing and goes straight to the level-up.
        if (_info.iCostType == 1)
        {
            // The SimAddRMB result gates the charge: AddRMB takes the cost only when that result
            // is true.
            if (!DataPool.Player.SimAddRMB(-_info.iUsingCost))
            {
                // On a failed check, the callback goes into the shared DataPool.OnBuySucess slot,
                // replacing any earlier one, and the hint is shown with the negative cost.
                DataPool.OnBuySucess = _failCallback;
                PointOutScript.ShowHint(WealthData.Type.Diamond, -_info.iUsingCost, 0);
                return false;
            }

            DataPool.Player.AddRMB(-_info.iUsingCost, AnalyzeType.Unknow);
            // Statistics get currency code 1 on the diamond path and 2 on the gold path, the same
            // pairing every purchase helper here uses.
            StatisticsManager.use(_info.iID, -9999, DataPool.Player.GetMaxPassedFoePointID(1), 1, _info.iUsingCost, 5, 4 + "_" + _info.iID);
        }
        else if (_info.iCostType == 0)
        {
            if (!DataPool.Player.SimAddMoney(-_info.iUsingCost))
            {
                DataPool.OnBuySucess = _failCallback;
                PointOutScript.ShowHint(WealthData.Type.Gold, -_info.iUsingCost, 0);
                return false;
            }

            DataPool.Player.AddMoney(-_info.iUsingCost, AnalyzeType.Unknow);
            StatisticsManager.use(_info.iID, -9999, DataPool.Player.GetMaxPassedFoePointID(1), 2, _info.iUsingCost, 5, 4 + "_" + _info.iID);

        }

        // The level-up runs only after payment succeeded or when no cost type matched.
        SingletonBehaviour<DataPool>.Instance.LevelupWing(_avatarID, _levelGroupName);
        UI_Hint.Show(CommonFunc.getCN("战翅等级提升"), UI_Hint.IconType.None);
        return true;
    }
    #endregion

    #region 购买武器
    public static void BuyMoneyWeapon(int weaponID)
    {
        // Weapon ids start at 1; a positive level means the weapon is already owned.
        int _weaponLevel = DataPool.Player.m_moneyWeaponLevel[weaponID - 1];
        if (_weaponLevel > 0)
        {
            Debug.LogError("Already Buy Weapon, ID: " + weaponID);
            return;
        }
        // The row for level 1 of weapon type 2 supplies the RMB price for recharge type 5.
        SheetManager.WeaponConfigRow _info = SheetManager.WeaponConfig.FindByroleId_level_weaponType(weaponID, 1, 2);
        SingletonBehaviour<DataPool>.Instance.RechargeBegin(5, weaponID, _info.RMB, 0);
    }
    #endregion
    #region 一键升级金币武器
    /// <summary>
    /// 升级武器一次(返回是否成功)
    /// </summary>
    /// <param name="_weaponId"></param>
    public static bool OneKeyMoneyWeaponStrengthen(int _weaponId, UnityEngine.Events.UnityAction _onfailcallback = null)
    {
        // Each call raises the level by one step, paid in diamonds with the PetalNum cost from the
        // current level's row.
        int weaponLv = DataPool.Player.m_moneyWeaponLevel[_weaponId - 1];
        if (weaponLv >= DataPool.weaponMaxLevel)
        {
            Debug.LogError("Already Max Weapon, ID: " + _weaponId);
            return false;
        }
        if (weaponLv <= 0)
        {
            Debug.LogError("Weapon not unlocked, ID: " + _weaponId);
            return false;
        }

        SheetManager.WeaponConfigRow _info = SheetManager.WeaponConfig.FindByroleId_level_weaponType(_weaponId, weaponLv, 2);
        // The SimAddRMB result both gates the charge and becomes the return value.
        bool issuc = DataPool.Player.SimAddRMB(-_info.PetalNum);
        if (issuc)
        {
            DataPool.Player.AddRMB(-_info.PetalNum, AnalyzeType.Unknow);
            StatisticsManager.use(_info.id, -9999, DataPool.Player.GetMaxPassedFoePointID(1), 1, _info.PetalNum, 6, 4 + "_" + _info.id);

            DataPool.Player.MoneyWeaponLevelUp(_weaponId);
        }
        else
        {
            // The failure path stores the callback and shows the diamond hint without charging
            // anything.
            DataPool.OnBuySucess = _onfailcallback;
            PointOutScript.ShowHint(WealthData.Type.Diamond, -_info.PetalNum, 0);
        }
        return issuc;
    }
    #endregion
    #region 购买角色
    /// <summary>
    /// 购买成功返回1，购买失败返回0
    /// </summary>
    /// <param name="_avatarID"></param>
    /// <returns></returns>
    public static int BuyAvatar(int _avatarID, UnityEngine.Events.UnityAction _BuyAvatarFinishedCallback = null, int _buyway = 2)
    {
        int _avatarId = _avatarID;
        // Return values: -1 when the avatar is already owned or the buy type is not handled, 0
        // when the player cannot afford it, 1 when it was bought with gold or diamonds, and 2 when
        // a recharge was started.
        if (DataPool.IsAvatarUnlocked(_avatarID))
        {
            Debug.LogError("Already Buy Avatar, ID: " + _avatarID);
            return -1;
        }
        // BuyType chooses the payment path below and BuyPrice is the amount for every path. The
        // AvatarBasic row is read twice without a check, so it must exist.
        int m_buyAvatarAmountType = SheetManager.AvatarBasic.FindByID(_avatarId).BuyType;
        int _count = SheetManager.AvatarBasic.FindByID(_avatarId).BuyPrice;

        if (m_buyAvatarAmountType == 0)//金币类型
        {
            if (DataPool.Player.SimAddMoney(-_count))
            {
                DataPool.Player.AddMoney(-_count, AnalyzeType.Unknow);
                // _buyway is passed through as a statistics field, and the key is 2 joined to the
                // avatar id.
                StatisticsManager.use(_avatarID, -9999, DataPool.Player.GetMaxPassedFoePointID(1), 2, _count, _buyway, 2 + "_" + _avatarID);

                DataPool.Player.AddNewAvatar(_avatarId);
                // In a battle scene, buying ends try mode and sets the battle's data refresh flag.
                if (SingletonBehaviour<DataPool>.Instance.m_isOnBattleScene)
                {
                    BattleManager.Instance.m_isTryBattle = false;
                    BattleManager.Instance.m_isNeedRefresh_data = true;
                }
                // Progress is saved right after a gold or diamond purchase.
                SingletonBehaviour<DataPool>.Instance.SaveData();
                return 1;
            }
            else
            {

                if (SingletonBehaviour<DataPool>.Instance.m_isOnBattleScene)
                {
                    // A failed purchase in battle clears the data refresh flag.
                    BattleManager.Instance.m_isNeedRefresh_data = false;
                }
                DataPool.OnBuySucess = _BuyAvatarFinishedCallback;
                PointOutScript.ShowHint(WealthData.Type.Gold, -_count, 1);
                return 0;
            }
        }
        else if (m_buyAvatarAmountType == 1)//钻石类型
        {
            if (DataPool.Player.SimAddRMB(-_count))
            {
                DataPool.Player.AddRMB(-_count, AnalyzeType.Unknow);
                StatisticsManager.use(_avatarID, -9999, DataPool.Player.GetMaxPassedFoePointID(1), 1, _count, _buyway, 2 + "_" + _avatarID);

                DataPool.Player.AddNewAvatar(_avatarId);
                if (SingletonBehaviour<DataPool>.Instance.m_isOnBattleScene)
                {
                    BattleManager.Instance.m_isTryBattle = false;
                    BattleManager.Instance.m_isNeedRefresh_data = true;
                }
                SingletonBehaviour<DataPool>.Instance.SaveData();
                return 1;
            }
            else
            {

                if (SingletonBehaviour<DataPool>.Instance.m_isOnBattleScene)
                {
                    BattleManager.Instance.m_isNeedRefresh_data = false;
                }
                DataPool.OnBuySucess = _BuyAvatarFinishedCallback;
                PointOutScript.ShowHint(WealthData.Type.Diamond, -_count, 1);
                return 0;
            }
        }
        else if (m_buyAvatarAmountType == 2)//人民币类型
        {
            // No avatar is added here; 2 only reports that recharge type 7 was started for the
            // price.
            SingletonBehaviour<DataPool>.Instance.RechargeBegin(7, _avatarId, _count, 0);
            return 2;
        }
        else
        {
            Debug.Log("类型未处理" + m_buyAvatarAmountType.ToString());
        }
        return -1;
    }
    #endregion
    #region 购买技能
    /// <summary>
    /// 购买(成功true，失败false)
    /// </summary>
    /// <param name="_targetSkill"></param>
    public static bool BuySkill(CPlayerPropValues _values, int _skillID, int _proptype, UnityEngine.Events.UnityAction _BuySkillFinishedCallback = null)
    {
        int _id = _skillID;
        // The SkillProp row must exist. Its buySkillType chooses gold (0) or diamonds (1), and any
        // other type returns false without charging.
        SheetManager.SkillPropRow _info = SheetManager.SkillProp.FindByID(_id);
        // When no values are given the four slot ids stay 0 and only the skill is unlocked.
        int[] _targetSkillIds = new int[4];
        if (_values != null)
        {
            _targetSkillIds = SheetUtility.SplitByComma(SheetManager.AvatarBasic.FindByID(_values.ID).SkillPropID);
        }
        // The value passed to statistics is 4 for a negative prop type and 10 otherwise.
        int _abs = _proptype < 0 ? 4 : 10;
        if (_info.buySkillType == 0)
        {
            if (DataPool.Player.SimAddMoney(-_info.buySkillNumber))
            {
                DataPool.Player.AddMoney(-_info.buySkillNumber, AnalyzeType.Unknow);

                // The purchased skill is found by id in the player's skill list and marked
                // unlocked.
                SkillData _targetSkill = DataPool.Player.avatarSkills.Find((SkillData s) => { return s.skillID == _id; });
                _targetSkill.IsUnlock = true;
                // Statistics, the try-battle unlock, the prop update and saving all happen only
                // when player values are given. Without them, the unlock is not saved here.
                if (_values != null)
                {
                    StatisticsManager.use(_values.ID, _proptype, DataPool.Player.GetMaxPassedFoePointID(1), 2, _info.buySkillNumber, _abs, 3 + "_" + _id.ToString());
                    BattleManager.Instance.SetTryBattleUnLockSkill(_values.ID, _targetSkill.skillID);
                    // For each of the avatar's skill slots whose skill is now unlocked, the slot
                    // index, not the skill id, is added to m_Props.
                    for (int _index = 0; _index < _targetSkillIds.Length; ++_index)
                    {
                        if (DataPool.Player.IsSkillUnlock(_targetSkillIds[_index]))
                        {
                            _values.m_Props.Add(_index);
                        }
                    }
                    // Turns the battle's skill refresh flag off and its prop refresh flag on.
                    BattleManager.Instance.m_isNeedRefresh_Skill = false;
                    BattleManager.Instance.m_isNeedRefresh_Prop = true;
                    SingletonBehaviour<DataPool>.Instance.SaveData();
                }
                return true;

            }
            else
            {

                DataPool.OnBuySucess = _BuySkillFinishedCallback;
                PointOutScript.ShowHint(WealthData.Type.Gold, -_info.buySkillNumber, 2);
                if (_values != null)
                {
                    BattleManager.Instance.m_isNeedRefresh_Prop = false;
                }
                return false;
            }
        }
        else if (_info.buySkillType == 1)
        {
            if (DataPool.Player.SimAddRMB(-_info.buySkillNumber))
            {
                DataPool.Player.AddRMB(-_info.buySkillNumber, AnalyzeType.Unknow);

                SkillData _targetSkill = DataPool.Player.avatarSkills.Find((SkillData s) => { return s.skillID == _id; });
                _targetSkill.IsUnlock = true;
                if (_values != null)
                {
                    StatisticsManager.use(_values.ID, _proptype, DataPool.Player.GetMaxPassedFoePointID(1), 1, _info.buySkillNumber, _abs, 3 + "_" + _id.ToString());
                    BattleManager.Instance.SetTryBattleUnLockSkill(_values.ID, _targetSkill.skillID);
                    for (int _index = 0; _index < _targetSkillIds.Length; ++_index)
                    {
                        if (DataPool.Player.IsSkillUnlock(_targetSkillIds[_index]))
                        {
                            _values.m_Props.Add(_index);
                        }
                    }
                    BattleManager.Instance.m_isNeedRefresh_Skill = false;
                    BattleManager.Instance.m_isNeedRefresh_Prop = true;
                    SingletonBehaviour<DataPool>.Instance.SaveData();
                }
                return true;
            }
            else
            {
                DataPool.OnBuySucess = _BuySkillFinishedCallback;
                PointOutScript.ShowHint(WealthData.Type.Diamond, -_info.buySkillNumber, 2);
                if (_values != null)
                {
                    BattleManager.Instance.m_isNeedRefresh_Prop = false;
                }
                return false;
            }
        }
        return false;
    }
    #endregion
    #region  一键升级角色
    public static void OneKeyLevelupAvatar(int _avatarID)
    {
        // The avatar and the cached try data are both read first; a missing avatar ends the call.
        AvatarData _targetavatar = SingletonBehaviour<DataPool>.Instance.playerUnit.GetAvatar(_avatarID);
        CacheTryData _trydata = SingletonBehaviour<DataPool>.Instance.playerUnit.m_cacheTryData;
        if (_targetavatar == null)
        {
            Debug.LogError("Don't have Avatar , ID: " + _avatarID);
            return;
        }
        int _level = (int)_targetavatar.Level;
        // While this avatar is being tried, its try level replaces the owned level for both the
        // max check and the price lookup.
        if (_trydata.m_avatarID == _avatarID)
        {
            _level = _trydata.TryPlayerLevel;
        }
        if (_level >= AvatarData.GetMaxLevel())
        {
            Debug.LogError("Avatar already Max , ID: " + _avatarID);
            return;
        }

        // The AvatarUpgrade row for the current level gives the one-key-to-max price, which is
        // used as the amount for recharge type 8.
        int _LevelUpCost = SheetManager.AvatarUpgrade.FindByAvatarID_Level(_avatarID, _level).OneKeyToMaxPrice;
        SingletonBehaviour<DataPool>.Instance.RechargeBegin(8, _avatarID, _LevelUpCost, 0);


    }
    #endregion
    #region 角色正常升级
    public static bool NormalLevelupAvatar(int _avatarID, UnityEngine.Events.UnityAction _LevelUpCallback = null)
    {
        // Returns false for an unowned avatar, a maxed one, an unaffordable cost or an unhandled
        // cost type. The maxed case shows a UI_Hint, and the unaffordable case shows the
        // PointOutScript hint.
        if (!DataPool.Player.ContainAvatar(_avatarID))
        {
            Debug.LogError("Don't have Avatar , ID: " + _avatarID);
            return false;
        }
        int _level = (int)DataPool.Player.GetAvatar(_avatarID).Level;
        if (_level >= AvatarData.GetMaxLevel())
        {
            UI_Hint.Show(CommonFunc.getCN("AlreadyMaxLv"), UI_Hint.IconType.None);
            return false;
        }
        // The cost type from the sheet row is cast to WealthData.Type, and only Gold and Diamond
        // are handled.
        WealthData.Type _upgradeCostType = (WealthData.Type)SheetManager.AvatarUpgrade.FindByAvatarID_Level(_avatarID, _level).UpgradeCostType;
        int _cost = SheetManager.AvatarUpgrade.FindByAvatarID_Level(_avatarID, _level).UpgradeCost;
        switch (_upgradeCostType)
        {
            case WealthData.Type.Gold://增加消耗需打点
                if (!DataPool.Player.SimAddMoney(-_cost))
                {
                    DataPool.OnBuySucess = _LevelUpCallback;
                    PointOutScript.ShowHint(WealthData.Type.Gold, -_cost, 0);
                    return false;
                }
                DataPool.Player.AddMoney(-_cost, AnalyzeType.Unknow);
                // The gold and diamond paths log the same codes except for the currency code.
                StatisticsManager.use(_avatarID, -9999, DataPool.Player.GetMaxPassedFoePointID(1), 2, _cost, 9, 5 + "_" + _avatarID);
                break;
            case WealthData.Type.Diamond://增加消耗需打点
                if (!DataPool.Player.SimAddRMB(-_cost))
                {
                    DataPool.OnBuySucess = _LevelUpCallback;
                    PointOutScript.ShowHint(WealthData.Type.Diamond, -_cost, 0);
                    return false;
                }
                DataPool.Player.AddRMB(-_cost, AnalyzeType.Unknow);
                StatisticsManager.use(_avatarID, -9999, DataPool.Player.GetMaxPassedFoePointID(1), 1, _cost, 9, 5 + "_" + _avatarID);
                break;
            default:
                return false;
        }

        // The exp granted is the AvatarLevelExp value for the current level, added to the avatar
        // only after payment succeeded.
        int _exp = SheetManager.AvatarLevelExp.FindByLevel(_level).Exp;
        DataPool.Player.GetAvatar(_avatarID).AddExp(_exp, AnalyzeType.RMBBuy);
        UI_Hint.Show(CommonFunc.getCN("捕将升级成功"), UI_Hint.IconType.Hook);
        return true;
    }
    #endregion

    /// <summary>
    /// 购买判断礼包是否为空
    /// (0非空,1为空,-1没有该礼包)
    /// </summary>
    /// <param name="_id"></param>
    public static int IsGiftEmpty(int _id)
    {
        // An empty store list is refilled through ItemView before the search.
        if (DataPool.Player.QuataNexStoreItemsData.Count == 0)
        {
            ItemView.RefreshGiftData();
        }
        int _count = DataPool.Player.QuataNexStoreItemsData.Count;
        int _empty = -1;
        // The search stores the matching index. If the last entry is reached without a match, the
        // method returns -1 at once and the special ids below are never checked. With an empty
        // list the loop does nothing and _empty stays -1.
        for (int _index = 0; _index < _count; ++_index)
        {
            if (DataPool.Player.QuataNexStoreItemsData[_index].id == _id)
            {
                _empty = _index;
                break;
            }
            else if (_index == (_count - 1))
            {
                return -1;
            }
        }
        // Ids 4, 3 and 5 are judged by ownership instead of the stored flag. When everything is
        // owned, the gift is marked sold out through BuyGiftCallback before 1 is returned.
        if (_id == 4)
        {
            // Gift 4 counts as available while any avatar still has wing level 0.
            for (int i = 0; i < DataPool.Player.m_wingsLevel.Count; ++i)
            {
                if (DataPool.Player.m_wingsLevel[i] == 0)
                {
                    return 0;
                }
            }
            BuyGiftCallback(4);
            return 1;
        }
        else if (_id == 3)
        {
            // Gift 3 is sold out once five avatars are owned.
            if (DataPool.Player.AvatarList.Count == 5)
            {
                BuyGiftCallback(3);
                return 1;
            }
            else
            {
                return 0;
            }
        }
        else if (_id == 5)
        {
            // Gift 5 is sold out once avatar 1, the first wing and money weapon 1 are all owned.
            if (DataPool.Player.ContainAvatar(1) && DataPool.Player.m_wingsLevel[0] > 0 && DataPool.Player.IsOwnMoneyWeapon(1))
            {
                BuyGiftCallback(5);
                return 1;
            }
            else
            {
                return 0;
            }
        }
        // Other ids reach this point with -1 only when the store list was empty.
        if (_empty == -1)
        {
            return -1;
        }

        // For other ids, the stored isEmpty flag decides the result.
        if (DataPool.Player.QuataNexStoreItemsData[_empty].isEmpty)
        {
            return 1;
        }

        return 0;
    }
    public static void BuyGiftCallback(int id)
    {
        if (DataPool.Player.QuataNexStoreItemsData.Count == 0)
        {
            ItemView.RefreshGiftData();
        }
        int count = DataPool.Player.QuataNexStoreItemsData.Count;
        // -1 means not found; a missing gift only logs a warning.
        int _targetIndex = -1;
        for (int i = 0; i < count; ++i)
        {
            if (DataPool.Player.QuataNexStoreItemsData[i].id == id)
            {
                _targetIndex = i;
                break;
            }
        }
        if (_targetIndex == -1)
        {
            Debug.LogWarning("没有该礼包");
            return;
        }
        // Marks the entry sold out in memory; nothing here saves the change.
        DataPool.Player.QuataNexStoreItemsData[_targetIndex].isEmpty = true;
    }
    #region 礼包
    /// <summary>
    /// 客户端购买礼包
    /// </summary>
    /// <param name="Id"></param>
    public static void BuyGiftByID(int Id)
    {
        // A recharge of type 4 for the gift's price starts only in state 0 (available). Sold-out
        // and unknown gifts do nothing.
        int _state = IsGiftEmpty(Id);
        if (_state == 0)
        {
            SheetManager.ActivityRow _info = SheetManager.Activity.FindByID(Id);
            SingletonBehaviour<DataPool>.Instance.RechargeBegin(4, _info.ID, _info.Price, 0);
        }
    }
    public static void BuyGiftSucceed(int _Id)
    {
        int _tempId = _Id;
        SheetManager.ActivityRow _info = SheetManager.Activity.FindByID(_tempId);
        // Each recommend column is an optional comma list, and an empty string skips that grant.
        if (_info.recommendWingsId != string.Empty)
        {
            int[] _wingsIndex = SheetUtility.SplitByComma(_info.recommendWingsId);
            for (int i = 0; i < _wingsIndex.Length; ++i)
            {
                // FindByID returns rows for the wing id, and the first row gives the avatar. A
                // wing at level 0 is raised to 1; owned wings keep their level.
                SheetManager.WingsRow _wingInfo = SheetManager.Wings.FindByID(_wingsIndex[i])[0];
                if (DataPool.Player.m_wingsLevel[_wingInfo.iAvatarID - 1] == 0)
                {
                    DataPool.Player.m_wingsLevel[_wingInfo.iAvatarID - 1] += 1;
                }
            }
            // Outside the login menu, the avatar choice panel redraws its wings for gift 4 when it
            // has avatar models, or for gift 5 when it is on layer 1.
            if (SingletonBehaviour<DataPool>.Instance.m_currentNode != NodeType.LoginMenu)
            {
                if ((UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_avatarModes.Count > 0 && _tempId == 4) ||
                    (UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_curLayer == 1 && _tempId == 5))
                {
                    UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).ShowWings();
                }
            }
        }
        if (_info.recommendAvatarID != string.Empty)
        {
            int[] recommendAvatarIndex = SheetUtility.SplitByComma(_info.recommendAvatarID);
            for (int i = 0; i < recommendAvatarIndex.Length; i++)
            {
                if (!DataPool.Player.ContainAvatar(recommendAvatarIndex[i]))
                {
                    // Avatars that are already owned are skipped, so none is added twice.
                    DataPool.Player.AddNewAvatar(recommendAvatarIndex[i]);
                }
            }
        }
        if (_info.recommendWeaponId != string.Empty)
        {
            int[] _weaponIndex = SheetUtility.SplitByComma(_info.recommendWeaponId);
            for (int i = 0; i < _weaponIndex.Length; ++i)
            {
                // Each weapon id's first config row gives a roleId, which is used as the money
                // weapon index.
                SheetManager.WeaponConfigRow _wingInfo = SheetManager.WeaponConfig.FindByid(_weaponIndex[i])[0];
                if (!DataPool.Player.IsOwnMoneyWeapon(_wingInfo.roleId))
                {
                    DataPool.Player.BuyMoneyWeapon(_wingInfo.roleId);
                }
            }
            // The weapon effect refresh is skipped in the login menu and in level selection.
            if (SingletonBehaviour<DataPool>.Instance.m_currentNode != NodeType.LoginMenu && SingletonBehaviour<DataPool>.Instance.m_currentNode != NodeType.SelectLevel)
            {
                UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).RefreshWeaponEffect();
            }
        }

        // The goods columns become wealth entries that are added in turn. The first entry
        // AddWealth rejects ends the call and skips the sold-out mark, the hint and every refresh;
        // entries already added stay.
        WealthData[] _giftList = SheetUtility.TranslateStringToItemsData(_info.GoodsID, _info.GoodsType, _info.GoodsNumber);
        for (int _index = 0; _index < _giftList.Length; ++_index)
        {
            if (!DataPool.Player.AddWealth(_giftList[_index], AnalyzeType.BuyStoreGoods, 0))
            {

                return;
            }
        }
        // The gift is marked sold out only after every grant succeeded, so a gift whose goods
        // could not all be added stays buyable.
        BuyGiftCallback(_tempId);
        UI_Hint.Show(CommonFunc.getCN("礼包购买成功"), UI_Hint.IconType.None);
        // This panel refresh runs only on the main menu node, with the avatar choice panel current
        // and on a layer above 0.
        if (UI_Manager.CurPanelType == UI_Manager.PanelType.ChoiceAvatarPanel && SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.MainMenu)
        {
            UI_AvatarChoicePanel _targetPanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
            if (_targetPanel.m_curLayer > 0)
            {
                _targetPanel.RefreshAvatarBottomBtn();
                _targetPanel.RefreshBottomPrice();
                if (_info.recommendWingsId != string.Empty)
                {
                    _targetPanel.ShowWings();
                }
                if (_info.recommendWeaponId != string.Empty)
                {
                    _targetPanel.CheckAiGeShiShowShield();
                }
                _targetPanel.avatarInfoBar.Refresh();
            }
        }
        // RefreshView then updates whatever the current node shows.
        LevelUpEffShow.Show(true);
        RefreshView(_info);
    }
    /// <summary>
    /// 购买礼包后刷新界面
    /// </summary>
    /// <param name="_infoRow"></param>
    public static void RefreshView(SheetManager.ActivityRow _infoRow)
    {
        #region   角色
        // Each block tests its own condition, so more than one can run for a single purchase. The
        // last block runs on every node except level selection and login.
        if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.ActorMenu)
        {
            UI_AvatarChoicePanel _targetPanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
            _targetPanel.gameObject.SetActive(true);
            _targetPanel.m_playerLevelUpView.InitPropertyView(PropertyEnum.PanelType.PLAYERLEVELUP, true);
            _targetPanel.m_playerLevelUpView.RefreshMainView();
            _targetPanel.OnPreviewBtnClick();
            _targetPanel.m_previewButtons.SetActive(false);
        }
        #endregion
        #region 战翅
        if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.WingsMenu)
        {
            UI_AvatarChoicePanel _targetPanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
            _targetPanel.m_wingPanel.Init();
        }
        #endregion
        #region  推荐
        if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.RecommendMenu)
        {
            UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_recommendView.isReturn = true;
            UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_recommendView.RecommendViewShow();

            UI_AvatarChoicePanel _targetPanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
            if (_targetPanel.m_curLayer == 1)
            {
                _targetPanel.RefreshAvatarBottomBtn();
                _targetPanel.RefreshBottomPrice();
                if (_infoRow.recommendWingsId != string.Empty)
                {
                    _targetPanel.ShowWings();
                }
                if (_infoRow.recommendWeaponId != string.Empty)
                {
                    _targetPanel.CheckAiGeShiShowShield();
                }
                _targetPanel.avatarInfoBar.Refresh();
            }
        }
        #endregion
        #region 商店界面
        if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.Store)
        {
            // In the store, the node the store was opened from decides what is refreshed.
            NodeType _backnNode = UI_Manager.GetPanel<UI_QuataNexStorePanel>(UI_Manager.PanelType.QuataNexStorePanel).fromUI;
            if (_backnNode == NodeType.WingsMenu)
            {
                UI_AvatarChoicePanel _targetPanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
                _targetPanel.m_wingPanel.Init();
                _targetPanel.RefreshBottomPrice();
            }
            else if (_backnNode == NodeType.ActorMenu)
            {
                UI_AvatarChoicePanel _targetPanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
                _targetPanel.m_playerLevelUpView.InitPropertyView(PropertyEnum.PanelType.PLAYERLEVELUP, true);
                if (_infoRow.ID == 3)//批包
                {
                    _targetPanel.OnPreviewBtnClick();
                    _targetPanel.m_previewButtons.SetActive(false);
                    _targetPanel.RefreshAvatarBottomBtn();
                    _targetPanel.RefreshBottomPrice();
                }
            }
            else if (_backnNode == NodeType.RecommendMenu)
            {
                UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_recommendView.isReturn = true;
                UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_recommendView.RecommendViewShow();

                UI_AvatarChoicePanel _targetPanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
                if (_targetPanel.m_curLayer == 1)
                {
                    _targetPanel.RefreshAvatarBottomBtn();
                    _targetPanel.RefreshBottomPrice();
                    if (_infoRow.recommendWingsId != string.Empty)
                    {
                        _targetPanel.ShowWings();
                    }
                    if (_infoRow.recommendWeaponId != string.Empty)
                    {
                        _targetPanel.CheckAiGeShiShowShield();
                    }
                    _targetPanel.avatarInfoBar.Refresh();
                }
                _targetPanel.ShowAllWeaponEffect();
            }
        }
        #endregion
        #region  武器
        if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.WeaponMenu)
        {
            UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_weaponPanel.Refresh();
        }
        #endregion
        #region 关卡选择
        // These two checks use panel activity rather than the current node.
        if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelDetailPanel))
        {
            UI_Manager.GetPanel<UI_LevelDetailPanel>(UI_Manager.PanelType.LevelDetailPanel).UpdateAllAvatarBattlePoint();
        }
        if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelChoicePanel))
        {
            UI_Manager.GetPanel<SelectLevelManager>(UI_Manager.PanelType.LevelChoicePanel).BuyGiftSucess();
        }
        #endregion
        #region 战士选择弹框
        if (SingletonBehaviour<DataPool>.Instance.m_currentNode != NodeType.SelectLevel && SingletonBehaviour<DataPool>.Instance.m_currentNode != NodeType.LoginMenu)
        {
            UI_AvatarChoicePanel _targetPanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
            if (_targetPanel.m_curLayer > 0)
            {
                _targetPanel.RefreshBottomPrice();
                _targetPanel.RefreshAvatarBottomBtn();
                _targetPanel.RefreshBottomRecommendBtn();
            }
        }
        #endregion
    }

    #endregion
    #region 返回按键
    public static void OnBackBtnClick()
    {
        // Checks run in priority order, and the first match handles the press: a purchase tip,
        // then an open dialog, then the PointOut view, then states where back is ignored, then the
        // current panel or node.
        if (BuyAvatarTipScript.ISSHOWTIP)
        {
            BuyAvatarTipScript.m_single.OnCancelButtonClick();
            return;
        }
        else if (UI_Dialog.Me != null)
        {
            // The close callback takes precedence over the no callback, and the dialog is hidden
            // either way.
            if (UI_Dialog.Me.m_closeCallback != null)
            {
                UI_Dialog.Me.m_closeCallback();
            }
            else if (UI_Dialog.Me.m_noCallback != null)
            {
                UI_Dialog.Me.m_noCallback();
            }
            UI_Dialog.Hide(UI_Dialog.Me);
            return;
        }
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.PointOutView)
        {
            // In the PointOut view, an open tip is hidden first; only when there is none does the
            // view itself go back.
            if (BuyAvatarTipScript.m_single != null)
            {
                BuyAvatarTipScript.Hide(BuyAvatarTipScript.m_single);
                return;
            }
            PointOutScript.onStaticBackClick(false);
            return;
        }
        else if (SingletonBehaviour<DataPool>.Instance.m_isOnBattleScene)
        {
            // Back presses are ignored in battle and while the success or fail panel is up.
            return;
        }
        else if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelSuccessPanel))
        {
            return;
        }
        else if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelFailPanel))
        {
            return;
        }
        else if (UI_Manager.CurPanelType == UI_Manager.PanelType.ChoiceAvatarPanel)
        {
            UI_AvatarChoicePanel _panel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
            _panel.OnBackBtnClick();
            return;
        }
        else if (UI_Manager.CurPanelType == UI_Manager.PanelType.QuataNexStorePanel)
        {
            UI_QuataNexStorePanel _panel = UI_Manager.GetPanel<UI_QuataNexStorePanel>(UI_Manager.PanelType.QuataNexStorePanel);
            _panel.ReturnClick();
        }
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.GiftView)
        {
            // The gift view is found in the scene and switches back to its target panel.
            GiftPakegeViewModel _panel = GameObject.FindObjectOfType<GiftPakegeViewModel>();
            UI_Manager.ChangePanel(_panel.View.TargetPanel, false);

        }
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.SelectLevel)
        {

            // An open red packet panel takes the press before the level selection does.
            if (RedPacketHander.IsShowRedPacketHander)
            {
                UI_Manager.GetPanel<SelectLevelManager>(UI_Manager.PanelType.LevelChoicePanel).m_redPacketHander.ClicReturn();
            }
            else
            {
                UI_Manager.GetPanel<SelectLevelManager>(UI_Manager.PanelType.LevelChoicePanel).ClickReturn();
            }
        }
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.LevelDetails)
        {
            UI_Manager.GetPanel<UI_LevelDetailPanel>(UI_Manager.PanelType.LevelDetailPanel).OnCloseClick();
        }
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.LevelRewordBox)
        {
            UI_Manager.GetPanel<SelectLevelManager>(UI_Manager.PanelType.LevelChoicePanel).m_levelStarReword.Close();
        }
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.OnlineRewordBox)
        {
            UI_Manager.GetPanel<SelectLevelManager>(UI_Manager.PanelType.LevelChoicePanel).m_onlineReword.HidePanle();
        }
    }
    #endregion
    /// <summary>
    /// 根据id取角色名字
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string GetAvatarNameById(int id)
    {
        // Ids 1 to 5 map to fixed name literals that are not passed through getCN; any other id
        // gives an empty string.
        string _name = string.Empty;
        switch (id)
        {
            case 1:
                _name = "卡魄";
                break;
            case 2:
                _name = "阿罗伊";
                break;
            case 3:
                _name = "埃戈士";
                break;
            case 4:
                _name = "锐夫";
                break;
            case 5:
                _name = "战帅";
                break;
            default:
                break;
        }
        return _name;
    }
    /// <summary>
    /// list 乱序
    /// </summary>
    /// <param name="list">输入数据</param>
    /// <returns></returns>
    public static List<int> ListRandom(List<int> list)
    {
        // Seeded from RandomHelper. Each position i then swaps with an index drawn by Next(0,
        // Count - 1), whose upper bound is exclusive, so j runs from 0 to Count - 2. The list is
        // shuffled in place and returned.
        System.Random random = new System.Random(RandomHelper.GetRandomSeed());
        int j = 0;
        int temp = 0;
        for (int i = 0; i < list.Count; i++)
        {
            // With one element, Next(0, 0) returns 0, which equals i, so nothing moves.
            j = random.Next(0, list.Count - 1);
            if (j != i)
            {
                temp = list[i];
                list[i] = list[j];
                list[j] = temp;
            }

        }
        return list;
    }


    public static int ReturnPanelID()
    {
        // Returns a fixed number for the current screen, tested in much the same priority order as
        // OnBackBtnClick. Any unmatched state gives 0.
        if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.PointOutView && BuyAvatarTipScript.m_single != null)
        {
            return 2;
        }
        else if (SingletonBehaviour<DataPool>.Instance.m_isOnBattleScene)
        {
            return 10;
        }
        else if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelSuccessPanel))
        {
            return 12;
        }
        else if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelFailPanel))
        {
            return 11;
        }
        else if (UI_Manager.CurPanelType == UI_Manager.PanelType.ChoiceAvatarPanel)
        {
            int curType = 0;
            // On the avatar choice panel, the node chooses the code. The recommend view gives 7 or
            // 19 depending on isMain, and other nodes give 0.
            switch (SingletonBehaviour<DataPool>.Instance.m_currentNode)
            {
                case NodeType.MainMenu:
                    curType = 2;
                    break;
                case NodeType.ActorMenu:
                    curType = 3;
                    break;
                case NodeType.SkillMenu:
                    curType = 4;
                    break;
                case NodeType.WingsMenu:
                    curType = 5;
                    break;
                case NodeType.WeaponMenu:
                    curType = 6;
                    break;
                case NodeType.RecommendMenu:
                    if (UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_recommendView.isMain)
                    {
                        curType = 7;
                    }
                    else
                    {
                        curType = 19;
                    }
                    break;
            }
            return curType;
        }
        else if (UI_Manager.CurPanelType == UI_Manager.PanelType.QuataNexStorePanel)
        {
            return 17;
        }
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.GiftView)
        {
            // The recorded gift type chooses a code from 13 to 18. Value 0 is tested through an
            // int cast, and unlisted types give 0.
            if ((int)GiftPakegeViewModel.RecordGiftPakegeType == 0)
            {
                return 13;
            }
            else if (GiftPakegeViewModel.RecordGiftPakegeType == GIFTPAKEGE.KAPO)
            {
                return 14;
            }
            else if (GiftPakegeViewModel.RecordGiftPakegeType == GIFTPAKEGE.WING)
            {
                return 15;
            }
            else if (GiftPakegeViewModel.RecordGiftPakegeType == GIFTPAKEGE.ONE)
            {
                return 18;
            }
            return 0;
        }
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.SelectLevel)//关卡界面
        {
            return 8;
        }
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.LevelDetails)//关卡详情
        {
            return 9;
        }
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.OnlineRewordBox)
        {
            return 16;
        }
        return 0;
    }

    public static int GetBillButtonType()
    {
        // Reads the setting from the PopupGiftPakegeManage singleton on each call; nothing is
        // cached here.
        return VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.PayButtonStyle;
    }

    public static int GetClosePrompt()
    {
        // Reads the flag from the same singleton on each call.
        return VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.EnableCloseBillPop;
    }

    public static int GetIndexOfParent(Transform _transform)
    {
        // Walks the parent's children to find this transform's position. The result is -1 only if
        // it is not among them, and the transform must have a parent.
        for (int i = 0; i < _transform.parent.childCount; i++)
        {
            if (_transform.parent.GetChild(i) == _transform)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 统计开始游戏按钮点击次数
    /// </summary>
    /// <param name="stage"></param>
    /// <param name="subStage"></param>
    /// <param name="type"></param>
    public static void StatisticsStartGameButtonClick(string stage, string subStage,StartGameType type)
    {
        // The counter array is created on first use with six slots, one for each StartGameType
        // member.
        if (DataPool.Player.startGameButtonClickCount == null)
        {
            DataPool.Player.startGameButtonClickCount = new int[6];
        }
        // The enum value indexes the array, so member order decides which counter each button
        // uses.
        DataPool.Player.startGameButtonClickCount[(int)type] ++;

        // The running total is sent with every click, appended to the sub-stage text.
        StatisticsManager.navigatePage(2, stage, "开始游戏",
            subStage + string.Format("， 点击开始游戏按钮次数：{0}", DataPool.Player.startGameButtonClickCount[(int)type]));
    }

    /// <summary>
    /// 点击游戏开始时布局
    /// 根据是否有角色与出战状态判断
    /// </summary>
    public enum StartGameType
    {
        /// <summary>
        /// A member added beyond these six would index past the six-slot counter array unless that
        /// size grows with it.
        /// </summary>
        LoginPanelButton,//登录面板游戏开始按钮
        MainMenuPanelButton_AvatarHave,//主菜单面板游戏开始按钮，拥有角色时必显的开始游戏按钮
        MainMenuPanelButton_AvatarDontHave,//主菜单面板游戏开始按钮，没有角色出战时必显的开始游戏按钮
        RecommendPanelButton,//推荐面板游戏开始按钮
        ChoiceAvatarToFightPanelButton,//换角色面板后显示开始游戏按钮
        ChoiceAvatarToFightTipPanelButton,//换角色面板后显示开始游戏后的提示信息开始游戏按钮
    }

}
