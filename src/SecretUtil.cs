/*
 * Reversibly scrambles int and long values with a key drawn once per process run, so a value
 * locked in one run unlocks reliably only within that same run.
 */
using UnityEngine;

/// <summary>
///  数据加密工具类
/// </summary>
public class SecretUtil
{

    //随机获取加解密随机数
    public static int Secret_Key = getLockKey();
    /// <summary>
    /// Gives 5 plus a remainder mod 11, so the key ranges from 5 to 15.
    /// </summary>
    private static int getLockKey()
    {
        var rnd = new System.Random();
        return 5 + rnd.Next(1000000) % 11;
    }

    public static int lockValue(int value)
    {
        value ^= (1 << (16 + (Secret_Key % 9)));
        value ^= 44461;
        value ^= (1 << Secret_Key);

        value += Secret_Key;
        return value;
    }

    public static long lockValue(long value)
    {
        value ^= (1 << (16 + (Secret_Key % 9)));
        value ^= 44461;
        value ^= (1 << Secret_Key);

        value += Secret_Key;
        return value;
    }

    public static int unLockValue(int value)
    {
        if (value == 0)
        {
            return 0;
        }
        // Undoes the addition first. Each XOR is its own inverse, so their order does not matter.
        // An input of 0 returns 0 without this step.
        value -= Secret_Key;
        value ^= (1 << (16 + (Secret_Key % 9)));
        value ^= 44461;
        value ^= (1 << Secret_Key);
        return value;
    }

    public static long unLockValue(long value)
    {
        if (value == 0)
        {
            return 0;
        }
        value -= Secret_Key;
        value ^= (1 << (16 + (Secret_Key % 9)));
        value ^= 44461;
        value ^= (1 << Secret_Key);
        return value;
    }
}
