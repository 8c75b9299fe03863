/*
 * Forwards gameplay statistics and login requests to Android Java code. Most reporting methods
 * first check DataPool.GetHaveApkPay and return at once when it is false; several, such as pay,
 * buy and onEvent, do nothing beyond that check. The methods that do report build their arguments
 * in C#, such as a summary of dead heroes, a consumption description or a currency label. They
 * then call a static method on a Java helper class cached by getJC. The login-related helpers
 * instead call methods on Unity's current activity or hand data straight to DataPool.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using VeldaRel.ArmourWarrior;

public class StatisticsManager : Singleton<StatisticsManager> {
    /// <summary>
    /// Java class handle created on the first getJC call and then reused for the rest of the run.
    /// </summary>
    private static AndroidJavaClass jc = null;

    public static AndroidJavaClass getJC() {
        if (StatisticsManager.jc == null) {
            StatisticsManager.jc = new AndroidJavaClass("com.veldarel.armorherocaptor.QuataNexSDKHelper");
        }
        return StatisticsManager.jc;
    }

    public static void Login()
    {
        if (!DataPool.GetHaveApkPay())
        {
            return;
        }
    }

    public static void miLogin()
    {
        if(!DataPool.GetHaveApkPay())
        {
            return;
        }
        // Hands the Java milogin call a GameObject name and a callback method name as plain
        // strings.
        string strGameObject = "GlobalObject";
        string strCallbackFunc = "miLoginCallBack";
        // 获取当前的 Activity
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("milogin", strGameObject, strCallbackFunc);
        }
    }

    public static void TencentLogin(DataPool.TencentLoginType type)
    {
        DebugConsole.Log(type);

        // Makes no Java call. The login type's int value is joined with 0 as "type,0", so a value
        // of 2 gives "2,0", and that string goes straight to DataPool's login-done handler.
        string gameData = (int)type + ",0";
        DataPool.Instance.TencentLoginDone(gameData);
    }

    public static void TencentLoginOut()
    {
        // 获取当前的 Activity
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            // Unlike the reporting methods, logout and auto-login run without the GetHaveApkPay
            // check.
            jo.Call("logout");
        }
    }

    public static void TencentNotifyBeginAutoLogin()
    {
        // 获取当前的 Activity
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("autoLogin");
        }
    }

    public static void setPlayerLevel(int level)
    {
        if (!DataPool.GetHaveApkPay())
        {
            return;
        }
    }

    public static void startLevel(int level)
    {
        if (!DataPool.GetHaveApkPay())
        {
            return;
        }
        AndroidJavaClass jc = StatisticsManager.getJC();
        // The level is sent with a fixed second argument of 0.
        jc.CallStatic("game_begin", level, 0);
    }


    public static void failLevel(string level)
    {
        if (!DataPool.GetHaveApkPay())
        {
            return;
        }
    }

    public static void finishLevel(int man_level, int man_star, int check_point, int result, int spend_time, int money, int gem, List<int> list)
    {
        if (!DataPool.GetHaveApkPay())
        {
            return;
        }
        // The death summary is built before the Java call, so a failing table lookup inside it
        // throws before anything is sent.
        string cause_attribution = GetDeathAttribution(list);
        AndroidJavaClass jc = StatisticsManager.getJC();
        jc.CallStatic("game_finish", man_level, man_star, check_point, result, spend_time, money, gem, cause_attribution);
    }

    public static string GetDeathAttribution(List<int> list)
    {
        string result = string.Empty;
        //先得到死亡英雄的等级
        for (int i = 0; i < list.Count; i++)
        {
            // For each avatar this appends ID_level_wings_normalWeapon_moneyWeapon and then a
            // bracketed block of names. For example, avatar 2 at level 5 with wings, normal and
            // money weapon levels 3, 1 and 4 starts "2_5_3_1_4[". Entries for consecutive avatars
            // are joined with no separator.
            AvatarData curAvatar = DataPool.Player.GetAvatar(list[i]);
            //ID+级数
            result += curAvatar.ID;
            // The three level arrays are indexed by ID - 1, so avatar IDs are expected to start at
            // 1.
            result += "_" + curAvatar.Level;
            //这里Wings的索引从0开始
            result += "_" + DataPool.Player.m_wingsLevel[curAvatar.ID - 1];
            //这里NomalWeapon的ID从0开始
            result += "_" + DataPool.Player.m_nomalWeaponLevel[curAvatar.ID - 1];
            //这里moneyWeapon的ID从0开始
            result += "_" + DataPool.Player.m_moneyWeaponLevel[curAvatar.ID - 1];
            //角色ID,人物等级，战翅等级，，武器等级,战翅等级
            result += "[" + SheetManager.AvatarBasic.FindByID(curAvatar.ID).Name + "_角色等级";
            // The names come from the level-1 rows of the wings and weapon tables (weapon types 1
            // and 2), so they stay the same whatever levels the avatar has reached.
            result += "_" + SheetManager.Wings.FindByAvatarID_Level(curAvatar.ID, 1).sName + "等级";
            result += "_" + SheetManager.WeaponConfig.FindByroleId_level_weaponType(curAvatar.ID, 1, 1).SpriteName + "等级";
            result += "_" + SheetManager.WeaponConfig.FindByroleId_level_weaponType(curAvatar.ID, 1, 2).SpriteName + "等级]";
        }
        return result;
    }

    public static void navigatePage(int start_or_end, string pageStart, string pageEnd, string source)
    {
        if (!DataPool.GetHaveApkPay())
        {
            return;
        }
        AndroidJavaClass jc = StatisticsManager.getJC();
        jc.CallStatic("quatanex_page", start_or_end, pageStart, pageEnd, source);
    }

    public static void pay(double cash, string source, int coin, double virtual_currency_amount)
    {
        if (!DataPool.GetHaveApkPay())
        {
            return;
        }
    }

    public static void buy(string item, int itemNumber, double priceInVirtualCurrency)
    {
        if (!DataPool.GetHaveApkPay())
        {
            return;
        }
    }

    public static void use(int goods_id, int goods_num, int reason,int played_level, int is_first_pay,int  in_page,string attribution)
    {
        if (!DataPool.GetHaveApkPay())
        {
            return;
        }
        //isFirst,0否，1是
        int guide_page = CommonFunc.ReturnPanelID();
        // pass_level is the m_id of the last entry in m_passedLevels, or 0 when the list is empty.
        int isPassed;
        if(DataPool.Player.m_passedLevels.Count>0)
        {
            isPassed = DataPool.Player.m_passedLevels[DataPool.Player.m_passedLevels.Count - 1].m_id;
        }
        else
        {
            isPassed = 0;
        }
        int pass_level = isPassed;

        // Keeps the raw attribution and appends its description in brackets, so "2_7" becomes
        // "2_7[" + description + "]".
        string explain = attribution+"["+GetUseAttributeDescription(attribution)+"]";
        AndroidJavaClass jc = StatisticsManager.getJC();
        jc.CallStatic("quatanex_consume", goods_id, goods_num, pass_level, played_level, is_first_pay ,guide_page ,explain);
    }

    public static string GetUseAttributeDescription(string attribution)
    {
        string result = string.Empty;
        // The attribution is expected as "category_id" with integer parts; "4_1003" gives data {4,
        // 1003}. With a single part, data[1] stays 0. More than two parts exceed the two-slot
        // array and throw, and a non-numeric part makes Convert.ToInt32 throw.
        string[] arr=attribution.Split('_');
        int[] data = new int[2];
        for (int i = 0; i < arr.Length; i++)
		{
            data[i] = System.Convert.ToInt32(arr[i]);
		}
        // Categories 1 and 4 branch on the id: below 1000 it is looked up in the wings table, from
        // 1000 up in the weapon table, so 1_1003 takes the weapon branch. Categories outside 1 to
        // 6 give an empty description.
        switch (data[0])
		{
            case 1:
                //英雄觉醒
                if (data[1] < 1000)
                {
                    result+="觉醒_";
                    result += SheetManager.Wings.FindByID(data[1])[0].sName;
                }
                else
                {
                    result+="一键进化（买武器）_";
                    result +=  SheetManager.WeaponConfig.FindByid(data[1])[0].SpriteName;
                }
                break;
            case 2:
                result+="购买人物_";
                result+= SheetManager.AvatarBasic.FindByID(data[1]).Name;
                //购买人物
                break;
            case 3:
                result += "解锁技能_";
                result+= SheetManager.SkillProp.FindByID(data[1]).SkillName;
                //技能解锁
                break;
            case 4:
                if (data[1] < 1000)
                {
                    result += "升级战翅_";
                    result += SheetManager.Wings.FindByID(data[1])[0].sName;
                }
                else
                {
                    result += "一键强化（升级武器）_";
                    result += SheetManager.WeaponConfig.FindByid(data[1])[0].SpriteName;
                }
                //升级战翅 
                break;
            case 5:
                result += "升级人物_";
                result += SheetManager.AvatarBasic.FindByID(data[1]).Name;
                //升级人物 
                break;
            case 6:
                result += "升级技能_";
                result+= SheetManager.SkillProp.FindByID(data[1]).SkillName;
                //升级技能
                break;
		}

        return result;

    }
    public static void charge(float virtual_currency_amount, int growth, int growth_modification, int played_level, int first_pay, NodeType currencyTypeFrom,NodeType currencyTypeTo)
    {
        if (!DataPool.GetHaveApkPay())
        {
            return;
        }
        // Uses the same pass_level rule as use: the m_id of the last passed level, or 0.
        int isPassed;
        if (DataPool.Player.m_passedLevels.Count > 0)
        {
            isPassed = DataPool.Player.m_passedLevels[DataPool.Player.m_passedLevels.Count - 1].m_id;
        }
        else
        {
            isPassed = 0;
        }
        int pass_level = isPassed;
        // The currency label is built from the Description attributes of the two NodeType values.
        string currencyType = GetChargeAttribute(currencyTypeFrom, currencyTypeTo);
        AndroidJavaClass jc = StatisticsManager.getJC();
        jc.CallStatic("quatanex_charge", virtual_currency_amount, growth, growth_modification, pass_level, first_pay, currencyType);
    }

    public static void charge(float virtual_currency_amount, int growth, int growth_modification, int played_level, int first_pay)
    {
        if (!DataPool.GetHaveApkPay())
        {
            return;
        }
        int isPassed;
        if (DataPool.Player.m_passedLevels.Count > 0)
        {
            isPassed = DataPool.Player.m_passedLevels[DataPool.Player.m_passedLevels.Count - 1].m_id;
        }
        else
        {
            isPassed = 0;
        }
        int pass_level = isPassed;
        AndroidJavaClass jc = StatisticsManager.getJC();
        // This overload has no currency types, so it sends an empty label in the last slot.
        jc.CallStatic("quatanex_charge", virtual_currency_amount, growth, growth_modification, pass_level, first_pay,string.Empty);
    }

    public static string GetChargeAttribute(NodeType currencyTypeFrom, NodeType currencyTypeTo)
    {
        string result = string.Empty;
        // NodeType.None as the target means a single currency, labelled by its own description.
        // Otherwise the label is the source description and then the target description, each with
        // its fixed prefix.
        if (currencyTypeTo == NodeType.None)
        {
            result += EnumUtility.GetDescription(currencyTypeFrom);
        }
        else
        {
            result += "从" + EnumUtility.GetDescription(currencyTypeFrom);
            result += "到" + EnumUtility.GetDescription(currencyTypeTo);
        }
        return result;
    }
    public static void bonus(string item, int itemNumber, double priceInVirtualCurrency, int reason)
    {
        if (!DataPool.GetHaveApkPay())
        {
            return;
        }
    }

    public static void onEvent(string eventID)
    {
        if (!DataPool.GetHaveApkPay())
        {
            return;
        }
    }

    public static void Logout()
    {
        if (!DataPool.GetHaveApkPay())
        {
            return;
        }
    }

    public static void exitApp()
    {
        if (!DataPool.GetHaveApkPay())
        {
            return;
        }
    }

    public static void Update()
    {
    }

    public static void SetUpdateOnlyWifi()
    {
    }

    public static void ForceUpdate()
    {
    }

    public static void SilentUpdate()
    {
    }

    public static void ShareToSession(string filePath)
    {
    }

    public static void ShareToZone(string filePath)
    {
    }

}
