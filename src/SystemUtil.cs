/*
 * Collects static helpers: time stamps from Unity's clock or from the system clock counted from
 * 1970, formatting of millisecond stamps, recursive size and deletion of a directory, and a letter
 * for Chinese characters looked up by GB2312 code ranges. It also gives an MD5 digest as lowercase
 * hex and the first non-empty network physical address. The letter helpers share one rule: a
 * two-byte GB2312 character becomes high byte times 256 plus low byte and is matched against
 * ascending code ranges, while one-byte characters are passed through or upper-cased.
 */
using UnityEngine;
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// 系统方法类
/// </summary>
public class SystemUtil
{

    /// <summary>
    /// 以毫秒为单位获取timer值
    /// unity没有提供相关提供相关API，通过unity帧更新时间计算
    /// </summary>
    public static int GetTimer()
    {
        // Time.time counts seconds since play started, e.g. 1.2345 s gives 1234.
        return Mathf.FloorToInt(Time.time * 1000);
    }

    /// <summary>
    /// 获取一个月中的天数
    /// </summary>
    public static int GetMonthDay(int year, int month)
    {
        return
        System.DateTime.DaysInMonth(year, month);
    }

    /// <summary>     
    /// 将UTC时间转换为DateTime时间
    /// </summary>    
    public static DateTime ConvertLongToDateTime(long ticks)
    {
        // The epoch is first passed through the current time zone. The argument is then added as
        // TimeSpan ticks of 100 ns, so 10,000,000 adds one second; it is not milliseconds.
        DateTime time = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        TimeSpan toNow = new System.TimeSpan(ticks);
        DateTime date = time.Add(toNow);
        return date;
    }


    /// <summary>
    /// 获取时间的"年月日"格式
    /// </summary>
    public static string GetYMD(long time)
    {
        // The base is fixed at 08:00 rather than taken from the machine's zone, so the output is
        // the epoch plus 8 hours wherever it runs. GetLocalYMD below uses midnight instead.
        DateTime dateMin = DateTime.Parse("1970-1-1 08:00:00");
        DateTime date = dateMin.AddMilliseconds(time);

        return date.ToString("yyyy-MM-dd HH:mm:ss");
    }

    public static string GetLocalYMD(long time)
    {
        DateTime dateMin = DateTime.Parse("1970-1-1 00:00:00");
        DateTime date = dateMin.AddMilliseconds(time);

        return date.ToString("yyyy-MM-dd HH:mm:ss");
    }


    /// <summary>
    /// 获取当前时间long类型值
    /// </summary>
    public static long GetDataTimeLong()
    {
        // DateTime.Now is local, while the parsed epoch has no zone, so the span counts local
        // wall-clock time since 1970. The same holds for the three methods below.
        TimeSpan ts = DateTime.Now - DateTime.Parse("1970-1-1");
        //总毫秒
        long totalMilliseconds = ts.Ticks;
        // Dropping the last four decimal digits of the tick count is integer division by 10,000,
        // which turns 100 ns ticks into whole milliseconds.
        totalMilliseconds = long.Parse(totalMilliseconds.ToString().Substring(0, totalMilliseconds.ToString().Length - 4));
        return totalMilliseconds;

    }

    public static string GetTotalMillisecondsStr()
    {
        // Format "0" rounds to a whole number of milliseconds.
        TimeSpan ts = DateTime.Now - DateTime.Parse("1970-1-1");
        //总毫秒
        return ts.TotalMilliseconds.ToString("0");
    }

    //返回此周期内经历的毫秒数
    public static double GetSystemMilliseconds()
    {
        TimeSpan ts = DateTime.Now - DateTime.Parse("1970-1-1");
        return ts.TotalMilliseconds;
    }

    //    返回此周期内经历的秒数
    public static double GetSystemSeconds()
    {
        TimeSpan ts = DateTime.Now - DateTime.Parse("1970-1-1");
        return ts.TotalSeconds;
    }

    public static void ClearMemory(string dirpath)
    {
        // A missing directory is a no-op. Otherwise the directory and everything under it are
        // deleted, the directory itself included.
        if (!Directory.Exists(dirpath))
        {
            return;
        }
        DirectoryInfo di = new DirectoryInfo(dirpath);
        di.Delete(true);
    }

    public static string GetDirectoryMemory(string dirpath)
    {
        long memory = GetDirectoryLength(dirpath);
        string memorystr = string.Empty;
        // The thresholds are strict: exactly 1024 bytes prints "1024B", while 1536 prints
        // "1.50KB".
        if (memory > 1024 * 1024)
        {
            memorystr = ((float)memory / (1024 * 1024)).ToString("0.00") + "MB";
        }
        else if (memory > 1024)
        {
            memorystr = ((float)memory / (1024)).ToString("0.00") + "KB";
        }
        else
        {
            memorystr = memory + "B";
        }
        return memorystr;
    }

    /// <summary>
    /// 获取缓存文件夹大小
    /// </summary>
    public static long GetDirectoryLength(string dirPath)
    {

        //判断给定的路径是否存在,如果不存在则退出
        if (!Directory.Exists(dirPath))
            return 0;
        // Sums the file lengths in this directory, then adds each subdirectory by recursion. A
        // missing path counts as 0.
        long len = 0;

        //定义一个DirectoryInfo对象
        DirectoryInfo di = new DirectoryInfo(dirPath);

        //通过GetFiles方法,获取di目录中的所有文件的大小
        foreach (FileInfo fi in di.GetFiles())

        {
            len += fi.Length;
        }
        //获取di中所有的文件夹,并存到一个新的对象数组中,以进行递归
        DirectoryInfo[] dis = di.GetDirectories();
        if (dis.Length > 0)
        {
            for (int i = 0; i < dis.Length; i++)

            {
                len += GetDirectoryLength(dis[i].FullName);
            }

        }
        return len;
    }

    /// <summary>
    /// 获取拼音首字母
    /// </summary>
    /// <param name="onechar">单个汉字</param>
    /// <returns>首字母:a-y，unicode:200-225，无对应的返回0</returns>
    public static int GetSpellByOneChar(char onechar)
    {
        string strChar = onechar.ToString();
        byte[] bArr = System.Text.Encoding.GetEncoding("GB2312").GetBytes(strChar);

        //汉字
        if (bArr.Length > 1)
        {
            int highByte = bArr[0];
            int lowByte = bArr[1];
            // Combines the two bytes into one number, e.g. bytes 0xB0 and 0xA1 give 45217, the
            // table's first entry.
            int code = (highByte << 8) + lowByte;

            /*
             * GBK编码表：a-45217,b-45253,c-45761,d-46318,e-46826,f-47010,g-47297
             *                  h-47614,j-48119,k-49062,l-49324,m-49896,n-50371
             *                  o-50614,p-50622,q-50906,r-51387,s-51446,t-52218
             *                  w-52698,x-52980,y-53689,z-54481
             */
            int[] areaCodes = new int[]{45217,45253,45761,46318,46826,47010,47297,47614,48119,48119,49062,49324,49896,
						50371,50614,50622,50906,51387,51446,52218,52698,52698,52698,52980,53689,54481};

            // Finds i with areaCodes[i] <= code < areaCodes[i+1], using 55290 as the bound after
            // the last entry, and returns i + 200, e.g. 45300 falls at i 1 and gives 201. Repeated
            // entries leave empty ranges, so their indices are never returned, and codes outside
            // every range give 0.
            for (int i = 0; i < 26; i++)
            {
                int max = 55290;//last-'8'-unicode
                if (i != 25)
                {
                    max = areaCodes[i + 1];
                }
                if (areaCodes[i] <= code && code < max)
                {
                    return i + 200;
                }
            }
            return 0;
        }
        else
        {
            // Bytes 97 to 122 are lowercase ASCII letters and are shifted down by 32 to uppercase
            // codes. Other single bytes are returned as they are.
            if (bArr[0] > 96 && bArr[0] < 'z' + 1)
            {
                return bArr[0] - 32;
            }
            else
            {
                return bArr[0];
            }
        }
    }


    /// <summary>
    /// 获得汉字符串拼音字母组合
    /// </summary>
    /// <param name="strText">需要转化的汉字</param>
    /// <returns>拼音字母</returns>
    public static string GetChineseSpell(string strText)
    {
        int len = strText.Length;
        string myStr = string.Empty;
        // Each UTF-16 unit is mapped through GetCharSpellCode and the letters are joined in order,
        // so an empty string gives an empty result.
        for (int i = 0; i < len; i++)
        {
            myStr += GetCharSpellCode(strText.Substring(i, 1));
        }
        return myStr;
    }

    /// <summary>
    /// 取单个字符的拼音声母
    /// </summary>
    /// <param name="CnChar">单个汉字</param>
    /// <returns>声母</returns>
    public static string GetCharSpellCode(string CnChar)
    {
        long iCnChar;
        byte[] ZW = System.Text.Encoding.GetEncoding("GB2312").GetBytes(CnChar);
        if (ZW.Length == 1)
        {
            return CnChar.ToUpper();
        }
        else
        {
            // Two bytes use both, three bytes use the second and third, and longer results use the
            // first two.
            int b1 = ZW[0];
            int b2 = ZW[1];
            if (ZW.Length == 2)
            {
                b1 = ZW[0];
                b2 = ZW[1];
            }
            if (ZW.Length == 3)
            {
                b1 = ZW[1];
                b2 = ZW[2];
            }
            iCnChar = b1 * 256 + b2;
        }
        // Prints only when GlobalUtil's debug switch is on.
        GlobalUtil.Log("首字母:" + iCnChar + "长度:" + ZW.Length + "内容:" + CnChar);
        // Inclusive ranges are checked in ascending order. No branch returns I, U or V, and codes
        // outside all ranges give "?".
        if ((iCnChar >= 45217) && (iCnChar <= 45252))
        {
            return "A";
        }
        else if ((iCnChar >= 45253) && (iCnChar <= 45760))
        {
            return "B";
        }
        else if ((iCnChar >= 45761) && (iCnChar <= 46317))
        {
            return "C";
        }
        else if ((iCnChar >= 46318) && (iCnChar <= 46825))
        {
            return "D";
        }
        else if ((iCnChar >= 46826) && (iCnChar <= 47009))
        {
            return "E";
        }
        else if ((iCnChar >= 47010) && (iCnChar <= 47296))
        {
            return "F";
        }
        else if ((iCnChar >= 47297) && (iCnChar <= 47613))
        {
            return "G";
        }
        else if ((iCnChar >= 47614) && (iCnChar <= 48118))
        {
            return "H";
        }
        else if ((iCnChar >= 48119) && (iCnChar <= 49061))
        {
            return "J";
        }
        else if ((iCnChar >= 49062) && (iCnChar <= 49323))
        {
            return "K";
        }
        else if ((iCnChar >= 49324) && (iCnChar <= 49895))
        {
            return "L";
        }
        else if ((iCnChar >= 49896) && (iCnChar <= 50370))
        {
            return "M";
        }
        else if ((iCnChar >= 50371) && (iCnChar <= 50613))
        {
            return "N";
        }
        else if ((iCnChar >= 50614) && (iCnChar <= 50621))
        {
            return "O";
        }
        else if ((iCnChar >= 50622) && (iCnChar <= 50905))
        {
            return "P";
        }
        else if ((iCnChar >= 50906) && (iCnChar <= 51386))
        {
            return "Q";
        }
        else if ((iCnChar >= 51387) && (iCnChar <= 51445))
        {
            return "R";
        }
        else if ((iCnChar >= 51446) && (iCnChar <= 52217))
        {
            return "S";
        }
        else if ((iCnChar >= 52218) && (iCnChar <= 52697))
        {
            return "T";
        }
        else if ((iCnChar >= 52698) && (iCnChar <= 52979))
        {
            return "W";
        }
        else if ((iCnChar >= 52980) && (iCnChar <= 53688))
        {
            return "X";
        }
        else if ((iCnChar >= 53689) && (iCnChar <= 54480))
        {
            return "Y";
        }
        else if ((iCnChar >= 54481) && (iCnChar <= 55289))
        {
            return "Z";
        }
        else return ("?");
    }

    /// <summary>
    /// 取单个字符的拼音首字母
    /// </summary>
    /// <param name="cnChar">【汉字或者英文】长度【必须为1】</param>
    /// <returns>字母</returns>
    public static string GetSpell(string cnChar)
    {
        string spell;

        byte[] arrCN = System.Text.Encoding.GetEncoding("GB2312").GetBytes(cnChar);

        // 中文 
        if (arrCN.Length > 1)
        {
            int area = arrCN[0];
            int pos = arrCN[1];
            int code = (area << 8) + pos;

            int[] areacode = {45217,45253,45761,46318,46826,47010,47297,47614,48119,48119,49062,49324,49896,
                50371,50614,50622,50906,51387,51446,52218,52698,52698,52698,52980,53689,54481};

            // Same range lookup as GetSpellByOneChar, but the index becomes a lowercase letter,
            // byte 97 + i, e.g. i 2 gives "c". No match gives "*", and single-byte input comes
            // back unchanged.
            for (int i = 0; i < 26; i++)
            {
                int max = 55290;//last-'8'-unicode
                if (i != 25)
                {
                    max = areacode[i + 1];
                }
                if (areacode[i] <= code && code < max)
                {
                    spell = System.Text.Encoding.Default.GetString(new byte[] { (byte)(97 + i) });
                    return spell;
                }
            }
            spell = "*";
            return spell;
        }
        return cnChar;
    }

    public static string GetMD5Secret(string str)
    {
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] buffer = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(str));
        md5.Dispose();
        // The 16-byte digest becomes 32 lowercase hex characters, high nibble first, e.g. byte
        // 0xAB gives "ab".
        char[] hexChars = new char[buffer.Length * 2];
        int byteIndex = 0;
        int charIndex = 0;
        while (byteIndex < buffer.Length)
        {
            byte oct = buffer[byteIndex];
            hexChars[charIndex++] = DIGITS_LOWER[UnsignedShiftRight(240 & oct, 4)];
            hexChars[charIndex++] = DIGITS_LOWER[0xf & oct];
            byteIndex++;
        }
        return new string(hexChars);
    }

    private static char[] DIGITS_LOWER = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };


    /// <summary>
    /// Logical right shift: after each single-bit arithmetic shift the sign bit is cleared, so
    /// negative inputs shift in zeros, e.g. -1 shifted by 1 gives int.MaxValue.
    /// </summary>
    public static int UnsignedShiftRight(int x, int y)
    {
        for (int i = 0; i < y; i++)
        {
            x = x >> 1;
            x &= int.MaxValue;
        }
        return x;
    }

    /// <summary>
    /// 获取mac地址
    /// </summary>
    public static string GetMacStr()
    {
        string mac = string.Empty;
        NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();
        // Takes the first interface, in the order returned, whose physical address is non-empty.
        // PhysicalAddress.ToString gives hex digits without separators, lower-cased here. If no
        // such interface exists, the result is an empty string.
        foreach (NetworkInterface ni in nis)
        {

            PhysicalAddress pa = ni.GetPhysicalAddress();

            // has mac

            if (pa.ToString() != string.Empty)

            {
                mac = pa.ToString().ToLower();
                return mac;
            }

        }
        return mac;

    }

    /// <summary>
    /// 获取mac地址
    /// </summary>
    public static ulong GetMac64()
    {
        string mac = string.Empty;
        NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();
        foreach (NetworkInterface ni in nis)
        {

            PhysicalAddress pa = ni.GetPhysicalAddress();

            // has mac

            if (pa.ToString() != string.Empty)

            {
                mac = pa.ToString();
                // Parses that hex string as one number, so a 6-byte address fits. If no such
                // interface exists, the result is 0.
                return UInt64.Parse(mac, System.Globalization.NumberStyles.HexNumber);
            }

        }
        return 0;
    }
}
