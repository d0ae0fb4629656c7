/*
 * Builds a table once, on first use of the class, that maps a character to the indexes of the
 * PyCode.codes entries containing it, so a lookup scans a few entries rather than all. Every
 * character after an entry's first ':' goes into bucket charCode % codes.Length, so there is one
 * bucket per entry.
 */
using System.Collections.Generic;

// 汉字哈希表: hashes[汉字 % codes.Length] = 含有该汉字的 PyCode.codes 下标, 由 PyCode.codes 生成
namespace NPinyin
{
    internal static class PyHash
    {
        internal static short[][] hashes = Build();

        private static short[][] Build()
        {
            List<short>[] buckets = new List<short>[PyCode.codes.Length];
            for (int i = 0; i < buckets.Length; i++)
            {
                buckets[i] = new List<short>();
            }
            for (short i = 0; i < PyCode.codes.Length; i++)
            {
                string code = PyCode.codes[i];
                // With no ':' IndexOf gives -1, so j starts at 0 and the whole string is bucketed;
                // with 400 entries a character whose code is 20013 lands in bucket 20013 % 400 =
                // 13.
                for (int j = code.IndexOf(':') + 1; j < code.Length; j++)
                {
                    List<short> bucket = buckets[code[j] % PyCode.codes.Length];
                    // Each index is kept once per bucket even when several of its characters share
                    // that bucket, and since i only grows, every bucket ends up sorted ascending.
                    if (!bucket.Contains(i))
                    {
                        bucket.Add(i);
                    }
                }
            }

            short[][] result = new short[buckets.Length][];
            for (int i = 0; i < buckets.Length; i++)
            {
                result[i] = buckets[i].ToArray();
            }
            return result;
        }
    }
}
