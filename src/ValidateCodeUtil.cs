/*
 * Builds random strings of a requested length: Number draws decimal digits, and Str draws from
 * digits and uppercase letters. Each public method calls its private overload with Sleep set to
 * false, so the 3 ms pause never runs through them. A Length of zero or less returns an empty
 * string.
 */
using System;
using System.Threading;

class ValidateCodeUtil
{
    public ValidateCodeUtil()
    {

    }

    public static string Number(int Length)
    {
        return Number(Length, false);
    }

    private static string Number(int Length, bool Sleep)
    {
        if (Sleep) System.Threading.Thread.Sleep(3);
        string result = string.Empty;
        System.Random random = new System.Random();
        for (int i = 0; i < Length; i++)
        {
            result += random.Next(10).ToString();
        }
        return result;
    }

    public static string Str(int Length)
    {
        return Str(Length, false);
    }
    
    private static string Str(int Length, bool Sleep)
    {
        if (Sleep) System.Threading.Thread.Sleep(3);
        char[] data = {
           '0','1','2','3','4','5','6','7','8','9',
           'A','B','C','D','E','F','G','H','I','J','K','L','M','N','O','P','Q','R','S','T','U','V','W','X','Y','Z'
        };
        string result = string.Empty;
        int dataLength = data.Length;
        // The seed is the bitwise complement of the tick count truncated to int; unchecked keeps
        // that cast from throwing in a checked context.
        System.Random random = new System.Random(~unchecked((int)DateTime.Now.Ticks));
        for (int i = 0; i < Length; i++)
        {
            // Next excludes its upper bound, so index runs 0 to 35 across the 36 characters.
            int index = random.Next(0, dataLength);
            result += data[index];
        }
        return result;
    }
}
