/*
 * Static string helpers: filling placeholders, splitting on a chosen separator and parsing the
 * parts as ints, formatting second counts as durations, zero-padding, parsing comma-separated
 * vectors, pulling out the first run of digits and reading an enum member's Description attribute.
 * The duration formatters all split seconds the same way and rely on getNumStr for two-digit
 * fields, and splitStrToInt chains splitStr into stringArrToIntArr.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Reflection;
using System.ComponentModel;

public class TextUtil
{

    /// <summary>
    /// 格式化字符串【{number}为占位符，number从0开始】
    /// string str = 123 aaa aaa{0}, List<string> strParams = new List<string>();
    /// strParams.Add("AB456");
    /// 运行结果：123 aaa aaaAB456
    /// </summary>
    /// <param name="str">包含占位符的字符串</param>
    /// <param name="strParams">参数列表</param>
    public static string formatStr(string str, List<string> strParams = null)
    {
        string tempStr = str;
        if (strParams != null && strParams.Count > 0)
        {
            int i = 0;
            int count = strParams.Count;

            // If any "{@}" exists, only those are filled, in order, one per parameter, and
            // numbered placeholders are left alone, e.g. "a{@}b{@}" with 1 and 2 gives "a1b2".
            // Extra parameters are ignored and extra "{@}" stay.
            if (tempStr.IndexOf("{@}") != -1)
            {
                for (i = 0; i < count; i++)
                {
                    int index = tempStr.IndexOf("{@}");
                    if (index != -1)
                    {
                        tempStr = tempStr.Remove(index, 3).Insert(index, strParams[i]);
                    }
                }
            }
            else
            {
                for (i = 0; i < count; i++)
                {
                    // Otherwise every occurrence of "{i}" takes parameter i.
                    tempStr = tempStr.Replace("{" + i.ToString() + "}", strParams[i]);
                }
            }
        }
        return tempStr;
    }

    public static int[] splitStrToInt(string str, int type = 1)
    {
        return stringArrToIntArr(splitStr(str, type));
    }

    public static string[] splitStr(string str, int type = 1)
    {
        // Empty input gives an empty array rather than one empty element.
        if (str == string.Empty)
        {
            return new string[] { };
        }
        string tempStr = str;
        if (type == 1)
        {
            // Types 1, 2 and 4 first turn the full-width separator into its ASCII form, so "1；2;3"
            // gives "1", "2", "3".
            while (tempStr.IndexOf("；") != -1)
            {
                tempStr = tempStr.Replace("；", ";");
            }
            return tempStr.Split(';');
        }
        else if (type == 2)
        {
            while (tempStr.IndexOf("，") != -1)
            {
                tempStr = tempStr.Replace("，", ",");
            }
            return tempStr.Split(',');
        }
        else if (type == 3)
        {
            return tempStr.Split('%');
        }
        else if (type == 4)
        {
            while (tempStr.IndexOf("：") != -1)
            {
                tempStr = tempStr.Replace("：", ":");
            }
            return tempStr.Split(':');
        }
        else if (type == 5)
        {
            return tempStr.Split(' ');
        }
        else if (type == 6)
        {
            return tempStr.Split('_');
        }
        else if (type == 7)
        {
            return tempStr.Split('[');
        }
        else if (type == 8)
        {
            return tempStr.Split(']');
        }
        else if (type == 9)
        {
            return tempStr.Split('|');
        }
        // Any type other than 1 to 9 gives an empty array.
        return new string[] { };
    }

    public static int[] stringArrToIntArr(string[] strArr)
    {
        if (strArr.Length == 0)
        {
            return new int[] { };
        }
        // int.Parse throws on any part that is not a number, including the empty last part that a
        // trailing separator leaves.
        return Array.ConvertAll<string, int>(strArr, (s) => { return int.Parse(s); });
    }

    /// <summary>
    /// 秒数转化为00:00:00格式
    /// </summary>
    /// <param name="ignoreZero">是否不显示为0的时分秒</param>
    public static string secondToHMS(int s, bool ignoreZero = false)
    {
        // E.g. 3725 gives 1, 2 and 5, printed "1时2分5秒". With ignoreZero only leading zero units
        // are dropped: 3605 gives "1时0分5秒", and 0 gives "0秒" through the empty-string fallback.
        int hours = s / 3600;
        int remainder = s % 3600;
        int minutes = remainder / 60;
        int seconds = remainder % 60;
        string str = string.Empty;
        if (!(hours == 0 && ignoreZero))
        {
            str += hours.ToString() + "时";
        }
        if (!(minutes == 0 && ignoreZero && hours == 0))
        {
            str += minutes.ToString() + "分";
        }
        if (!(seconds == 0 && ignoreZero && hours == 0 && minutes == 0))
        {
            str += seconds.ToString() + "秒";
        }
        if (str == string.Empty)
        {
            str = "0秒";
        }
        return str;
    }

    public static string secondToHMS2(int s, bool ignoreZero = false, bool noSeconds = false)
    {
        int hours = s / 3600;
        int remainder = s % 3600;
        int minutes = remainder / 60;
        int seconds = remainder % 60;
        string str = string.Empty;
        if (!(hours == 0 && ignoreZero))
        {
            str += getNumStr(hours, 2) + ":";
        }
        if (!(minutes == 0 && ignoreZero && hours == 0))
        {
            str += getNumStr(minutes, 2);
        }
        if (!noSeconds)
        {
            if (!(s == 0 && ignoreZero))
            {
                if (!(minutes == 0 && hours == 0 && ignoreZero))
                {
                    str += ":" + getNumStr(seconds, 2);
                }
                else
                {
                    str += (getNumStr(seconds, 2) + "s");
                }
            }
            else
            {
                str += "00:00";
            }
        }
        return str;
    }
    public static string secondToHMS3(int s)
    {
        int hours = s / 3600;
        int remainder = s % 3600;
        int minutes = remainder / 60;
        int seconds = remainder % 60;
        string str = string.Empty;
        // Hours appear only when non-zero: 125 gives "02:05" and 3725 gives "01:02:05".
        if (hours != 0)
        {
            str += getNumStr(hours, 2) + ":";
        }
        str += getNumStr(minutes, 2);
        str += ":" + getNumStr(seconds, 2);

        return str;
    }



    /// <summary>
    /// 数字转化为：0012格式
    /// 传入int数值32，输出为0032，这通常用在时分秒的格式化输出里
    /// </summary>
    public static string getNumStr(int v, int len)
    {
        // Pads with four zeros and keeps the last len characters, so 32 with 4 gives "0032". A
        // number longer than len loses leading digits, e.g. 123 with 2 gives "23".
        string s = ("0000" + v.ToString());
        return (s.Substring(s.Length - len, len));
    }

    /// <summary>
    /// 转化”20.2,20.2“为Vector2
    /// </summary>
    public static Vector2 StringToVector2(string s)
    {
        string[] temp = s.Split(',');
        float x = 0;
        float y = 0;
        // Needs at least two comma parts and ignores any extras. Fewer give Vector2.zero after an
        // error log that only prints in debug mode.
        if (temp.Length > 1)
        {
            x = float.Parse(temp[0]);
            y = float.Parse(temp[1]);
        }
        else
        {
            GlobalUtil.LogError(s + " : Can not be converted to Vector2");
            return Vector2.zero;
        }

        return new Vector2(x, y);
    }

    /// <summary>
    /// 转化”20.2,20.2,20.2“为Vector3
    /// </summary>
    public static Vector3 StringToVector3(string s)
    {
        string[] temp = s.Split(',');
        float x = 0;
        float y = 0;
        float z = 0;
        // Needs at least three parts; fewer return Vector3.zero without any log.
        if (temp.Length > 2)
        {
            x = float.Parse(temp[0]);
            y = float.Parse(temp[1]);
            z = float.Parse(temp[2]);
        }
        else
        {
            return Vector3.zero;
        }

        return new Vector3(x, y, z);
    }

    /// <summary>
    /// 截取字符串中的数字
    /// </summary>
    public static int GetNumberInt(string str)
    {
        string result = string.Empty;
        char char0;
        foreach (char ch in str)
        {
            char0 = '0';
            // Keeps only the first run of ASCII digits, so "ab12c34" gives 12 and no digits give
            // 0.
            if (ch >= char0 && ch < (char0 + 10))
            {
                result = result + ch;
            }
            else if (result != string.Empty)
            {
                break;
            }
        }
        return result == string.Empty ? 0 : int.Parse(result);
    }
    /// <summary>
    /// 通过Content获取枚举描述
    /// </summary>
    public static string GetDescription(Enum obj)
    {
        string objName = obj.ToString();
        Type t = obj.GetType();
        // The value must be a single named member that carries a DescriptionAttribute; otherwise
        // the field lookup or arrDesc[0] fails.
        FieldInfo fi = t.GetField(objName);
        DescriptionAttribute[] arrDesc = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
        return arrDesc[0].Description;
    }
}
