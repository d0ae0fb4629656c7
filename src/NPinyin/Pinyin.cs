/*
 * Converts between Chinese characters and pinyin using the lookup tables in PyCode and PyHash. A
 * character is hashed to a bucket of PyHash.hashes, and the PyCode.codes entries listed in that
 * bucket are scanned for one that contains the character; that entry's leading pinyin field is the
 * result. Each overload that takes an Encoding converts its input to UTF-8, runs the plain
 * overload and converts the result back.
 */
using System;
using System.Text;

namespace NPinyin
{
    public static class Pinyin
    {
        public static string GetInitials(string text)
        {
            // Each character yields the first letter of its pinyin, and the result is uppercased.
            // Characters not in the table come back as themselves, so their own first character is
            // kept.
            text = text.Trim();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                string pinyin = GetPinyin(text[i]);
                if (pinyin != string.Empty)
                {
                    sb.Append(pinyin[0]);
                }
            }
            return sb.ToString().ToUpper();
        }

        public static string GetInitials(string text, Encoding encoding)
        {
            string handleText = ConvertEncoding(text,encoding,Encoding.UTF8);
            return ConvertEncoding(GetInitials(handleText), Encoding.UTF8, encoding);
        }

        public static string GetPinyin(string text)
        {
            StringBuilder sb = new StringBuilder();
            // A space is appended after each character's result and the trailing space is trimmed,
            // so each character becomes one space-separated token.
            for (int i = 0; i < text.Length; i++)
            {
                string pinyin = GetPinyin(text[i]);
                if (pinyin != string.Empty)
                {
                    sb.Append(pinyin);
                }
                sb.Append(" ");
            }
            return sb.ToString().Trim();
        }

        public static string GetPinyin(string text, Encoding encoding)
        {
            string handleText = ConvertEncoding(text.Trim(), encoding, Encoding.UTF8);
            return ConvertEncoding(GetPinyin(handleText), Encoding.UTF8, encoding);
        }

        public static string GetChineseText(string pinyin)
        {
            // Matches the first entry in table order whose pinyin field starts with the lowercased
            // input followed by a space or a colon, and returns that entry from index 7 on. An
            // unknown pinyin gives an empty string.
            string handlePinyin = pinyin.Trim().ToLower();
            foreach (string item in PyCode.codes)
            {
                //<拼音> + <空格>
                if (item.StartsWith(handlePinyin + " "))
                {
                    return item.Substring(7);
                }
                //<拼音> + <冒号>
                if (item.StartsWith(handlePinyin + ":"))
                {
                    return item.Substring(7);
                }
            }
            return string.Empty;
        }

        public static string GetChineseText(string pinyin, Encoding encoding)
        {
            string handlePinyin = ConvertEncoding(pinyin, encoding, Encoding.UTF8);
            return ConvertEncoding(GetChineseText((handlePinyin)), Encoding.UTF8, encoding);
        }

        public static string GetPinyin(char ch)
        {
            short hashIndex = GetHashIndex(ch);
            for (int i = 0; i < PyHash.hashes[hashIndex].Length; i++)
            {
                short codeIndex = PyHash.hashes[hashIndex][i];
                // The search starts at index 7 to skip the pinyin field, so only the character
                // part of the entry is matched.
                int pos = PyCode.codes[codeIndex].IndexOf(ch, 7);
                if (pos != -1)
                {
                    //<6位,拼音> + <空格> + <1位,声调> + <空格> + <1位,多音字> + <冒号> + <5位 * N,汉字> + <空格>
                    return PyCode.codes[codeIndex].Substring(0, 6).Trim();
                }
            }
            // No entry in the bucket holds ch, so it is returned unchanged.
            return ch.ToString();
        }

        public static string GetPinyin(char ch,Encoding encoding)
        {
            // Only the first character of the converted text is kept.
            ch = ConvertEncoding(ch.ToString(), encoding, Encoding.UTF8)[0];
            return ConvertEncoding(GetPinyin(ch), Encoding.UTF8, encoding);
        }

        public static string ConvertEncoding(string text,Encoding srcEncoding,Encoding dstEncoding)
        {
            byte[] srcBytes = srcEncoding.GetBytes(text);
            byte[] dstBytes = Encoding.Convert(srcEncoding, dstEncoding, srcBytes);
            return dstEncoding.GetString(dstBytes);
        }

        private static short GetHashIndex(char ch)
        {
            // The character code modulo PyCode.codes.Length selects the bucket.
            return (short)((uint)ch % PyCode.codes.Length);
        }
    }
}
