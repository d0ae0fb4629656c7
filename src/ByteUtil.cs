/*
 * Writes primitive values into a byte array the caller owns, and reads them back, at a cursor
 * passed by ref. Each call moves index past the bytes it used, so successive calls lay fields out
 * back to back. Reads must use the same order and types as the writes. Multi-byte numbers go
 * through BitConverter, so their byte order is the machine's. No method grows buf, so the caller
 * must size it first.
 */
using System;
using System.Text;

/// <summary>
/// 字节读写工具, 数字按 BitConverter 的小端格式, 字符串为 int32 字节数 + UTF-8
/// </summary>
public static class ByteUtil
{
    public static void Push(int value, byte[] buf, ref int index)
    {
        // An int takes 4 bytes, so index 10 becomes 14.
        PushBytes(BitConverter.GetBytes(value), buf, ref index);
    }

    public static void Push(uint value, byte[] buf, ref int index)
    {
        PushBytes(BitConverter.GetBytes(value), buf, ref index);
    }

    public static void Push(long value, byte[] buf, ref int index)
    {
        PushBytes(BitConverter.GetBytes(value), buf, ref index);
    }

    public static void Push(ulong value, byte[] buf, ref int index)
    {
        PushBytes(BitConverter.GetBytes(value), buf, ref index);
    }

    public static void Push(float value, byte[] buf, ref int index)
    {
        PushBytes(BitConverter.GetBytes(value), buf, ref index);
    }

    public static void Push(byte value, byte[] buf, ref int index)
    {
        buf[index++] = value;
    }

    public static void Push(bool value, byte[] buf, ref int index)
    {
        buf[index++] = (byte)(value ? 1 : 0);
    }

    public static void Push(string value, byte[] buf, ref int index)
    {
        // A null string is written as an empty one, which is just a 4-byte zero length.
        byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
        // The prefix counts UTF-8 bytes, not characters: "中" is 3 bytes, so the prefix is 3.
        Push(bytes.Length, buf, ref index);
        PushBytes(bytes, buf, ref index);
    }

    /// <summary>
    /// 固定长度的字符串, 不足补0, 超出截断
    /// </summary>
    public static void Push(string value, byte[] buf, ref int index, int len)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
        // Clearing first zero-fills the unused tail, so 3 bytes of text in a len of 8 leave 5 zero
        // bytes.
        Array.Clear(buf, index, len);
        // The cut is made by byte, so a multi-byte UTF-8 character can be split at the boundary.
        Array.Copy(bytes, 0, buf, index, Math.Min(bytes.Length, len));
        // Index always moves by len, whatever the text length, so later fields keep fixed offsets.
        index += len;
    }

    private static void PushBytes(byte[] bytes, byte[] buf, ref int index)
    {
        // CopyTo throws when buf has too little room after index for bytes.
        bytes.CopyTo(buf, index);
        index += bytes.Length;
    }

    public static int GetInt32(byte[] buf, ref int index)
    {
        int value = BitConverter.ToInt32(buf, index);
        index += 4;
        return value;
    }

    public static long GetInt64(byte[] buf, ref int index)
    {
        long value = BitConverter.ToInt64(buf, index);
        index += 8;
        return value;
    }

    public static ulong GetUInt64(byte[] buf, ref int index)
    {
        ulong value = BitConverter.ToUInt64(buf, index);
        index += 8;
        return value;
    }

    public static float GetFloat(byte[] buf, ref int index)
    {
        float value = BitConverter.ToSingle(buf, index);
        index += 4;
        return value;
    }

    public static double GetDouble(byte[] buf, ref int index)
    {
        double value = BitConverter.ToDouble(buf, index);
        index += 8;
        return value;
    }

    public static byte GetByte(byte[] buf, ref int index)
    {
        return buf[index++];
    }

    public static bool GetBool(byte[] buf, ref int index)
    {
        // Any nonzero byte reads as true.
        return buf[index++] != 0;
    }

    public static string GetString(byte[] buf, ref int index)
    {
        // This length must match the bytes actually present; a negative or too-large value makes
        // the decode throw.
        int len = GetInt32(buf, ref index);
        string value = Encoding.UTF8.GetString(buf, index, len);
        index += len;
        return value;
    }

    public static string GetString(byte[] buf, ref int index, int len)
    {
        // Only trailing zeros are stripped, which removes the padding added by the fixed-length
        // Push; zeros inside the text stay.
        string value = Encoding.UTF8.GetString(buf, index, len).TrimEnd('\0');
        index += len;
        return value;
    }
}
