/*
 * Inflates a zlib-wrapped deflate buffer by streaming it through ZLibStream into a growing
 * MemoryStream and returns a new array; malformed input throws.
 */
using System.IO;
using System.IO.Compression;

/// <summary>
/// 压缩工具
/// </summary>
public class CompressUtil
{
    /// <summary>
    /// zlib 解压
    /// </summary>
    public static byte[] unCompressBytesZlib(byte[] data)
    {
        using (MemoryStream output = new MemoryStream())
        {
            using (ZLibStream zlib = new ZLibStream(new MemoryStream(data), CompressionMode.Decompress))
            {
                zlib.CopyTo(output);
            }
            return output.ToArray();
        }
    }
}
