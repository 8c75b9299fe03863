using UnityEngine;
using System.Text;
using System.Collections.Generic;

using System.Text.RegularExpressions;

/// <summary>
/// 基于WriteToString生成Json数据格式
/// </summary>
public class PropertiesBase
{


    /// <summary>
    /// AppendListObj inserts whatever this returns verbatim, so subclasses that appear in such
    /// lists need to override it.
    /// </summary>
    public virtual string WriteToString()
    {
        return string.Empty;
    }

    public static void AppendCommon(System.Text.StringBuilder builder,string name ,int obj)
    {
        // Ints are written unquoted, e.g. name lv and value 3 give "lv":3, with the trailing
        // comma.
        builder.AppendFormat("\"{0}\":{1},", name, obj.ToString());
    }

    public static void AppendCommon(System.Text.StringBuilder builder, string name, bool obj)
    {

        // Written as the JSON literals true or false, never quoted.
        builder.AppendFormat("\"{0}\":{1},", name, obj ? "true" : "false");
    }

    public static void AppendCommon(System.Text.StringBuilder builder, string name, string obj)
    {
        AppendCommon(builder, name, obj, true);
    }


    /// <summary>
    /// append decides quoting: true gives "n":"v", while false writes v raw, which is how the list
    /// helpers emit null and bracketed arrays.
    /// </summary>
    public static void AppendCommon(System.Text.StringBuilder builder, string name, string obj, bool append)
    {
        string beginEndSign = string.Empty;

        if (append)
        {
            beginEndSign = "\"";
        }

        
        builder.AppendFormat("\"{0}\":{2}{1}{2},", name, obj, beginEndSign);
    }

    /// <summary>
    /// Ints are turned into text and emitted unquoted: [1,2] gives "ids":[1,2], a null list gives
    /// "ids":null, and an empty one "ids":[],.
    /// </summary>
    public static void AppendList(System.Text.StringBuilder builder, string name, List<int> objArray)
    {

        if (objArray != null)
        {
            List<string> result = new List<string>();
            for (int i = 0; i < objArray.Count; i++)
            {
                result.Add(objArray[i].ToString());
            }
            AppendList(builder, name, result, false);
        }
        else
        {
            AppendCommon(builder, name, "null", false);
        }
    }

    public static void AppendList(System.Text.StringBuilder builder, string name, List<bool> objArray)
    {

        if (objArray != null)
        {
            List<string> result = new List<string>();
            for (int i = 0; i < objArray.Count; i++)
            {
                result.Add(objArray[i] ? "true" : "false");
            }
            AppendList(builder, name, result, false);
        }
        else
        {
            AppendCommon(builder, name, "null", false);
        }
    }

    /// <summary>
    /// Each item's WriteToString text goes between the brackets unquoted, so it must already be a
    /// complete value.
    /// </summary>
    public static void AppendListObj(System.Text.StringBuilder builder, string name, List<PropertiesBase> obj)
    {
        if (obj != null)
        {
            List<string> temp = new List<string>();
            for (int i = 0; i < obj.Count; i++)
            {
                temp.Add(obj[i].WriteToString());
            }

            AppendList(builder, name, temp, false);
        }
        else
        {
            AppendCommon(builder, name, "null", false);
        }
    }

    public static void AppendList(System.Text.StringBuilder builder, string name, List<string> objArray)
    {
        AppendList(builder, name, objArray, true);
    }



    public static void AppendList(System.Text.StringBuilder builder, string name, List<string> objArray, bool append)
    {
        if (objArray != null)
        {
            string result = "[";
            for (int i = 0; i < objArray.Count; i++)
            {
                result += objArray[i] + ",";
            }
            // Drops the comma after the last item; skipped for an empty list, so the opening
            // bracket survives and the result is [].
            if (objArray.Count > 0)
            {
                result = result.Remove(result.Length - 1, 1);
            }
            result += "]";
            string beginEndSign = string.Empty;

            // With append true the whole bracketed text is quoted, so a string list a, b becomes
            // "n":"[a,b]", a string rather than an array; the two-argument overload uses this
            // mode.
            if (append)
            {
                beginEndSign = "\"";
            }

            builder.AppendFormat("\"{0}\":{2}{1}{2},", name, result, beginEndSign);
        }
        else
        {
            AppendCommon(builder, name, "null", false);
        }
    }


    #region  字符串编码
    /// <summary>
    /// 一般中文在IOS下会乱码
    /// </summary>
    /// <returns></returns>
    public static string unicode_js_0(string str)
    {
        string result = string.Empty;
        if (!string.IsNullOrEmpty(str))
        {
            for (int i = 0; i < str.Length; i++)
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(str[i].ToString(), "[\\u4e00-\\u9fa5]"))
                {
                    int c = (int)str[i];
                    string b = c.ToString("X");
                    result += "\\u" + b;
                }
                else
                    result += str[i];
            }
        }
        return result;

    }
    // 一般中文在IOS下会乱码
    public static string unicode_js_1(string str)
    {
        string result = string.Empty;
        Regex reg = new Regex(@"(?i)\\u([0-9a-f]{4})");
        result =reg.Replace(str, delegate(Match m1)
        {
            string s = m1.Groups[1].Value;
            int c = System.Convert.ToInt32(s, 16);
            s = ((char)c).ToString();
            return s;
        });

        return result;
    }
    //转换16进制字符串
    public static string tohexstring(string str)
    {
        string result = string.Empty;

        for (int i = 0; i < str.Length; i++)
        {
            // Each char code is written in lowercase hex with no padding or separator, e.g. A
            // (0x41) gives 41 and a newline (0xA) gives a.
            result += ((int)str[i]).ToString("x");

        }
        return result;
    }
    #endregion

}
