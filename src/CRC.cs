/*
 * Provides a table-driven 32-bit checksum (CRC) and a small byte-scrambling scheme (MyDES) for
 * wrapping outgoing data. EncryptDES puts an 8-byte header in front of the data and pads the body
 * to a multiple of 4. It derives a key from the static chain m_dwKey, which is stepped by
 * CRC.Get_dval, and stores the body checksum XORed with that key, plus the key itself, in the
 * header. It then XORs each 4-byte body word with an increasing key and runs the header through
 * mydes. SecondEncryptDES runs mydes over the whole array in 8-byte blocks, and DecryptDES applies
 * mydes with decryptKey to one block.
 */
using System;
using System.Text;

/// <summary>
/// CRC 校相关的算法类
/// </summary>
public class CRC
{
    /// <summary>
    /// Entry n of this table occupies bytes 4n to 4n+3, and GetCrc32 assembles those bytes into one
    /// uint with BitConverter. Because GetCrc32 masks its index to 0..255, it reads bytes 0 to 1023
    /// at most.
    /// </summary>
    private static readonly byte[] CRC32Table = {
            206, 250, 222, 186, 88, 202, 217, 205, 226, 155, 208, 84, 116, 171, 215, 35, 
            215, 62, 179, 189, 65, 14, 180, 202, 251, 95, 189, 83, 109, 111, 186, 36, 
            252, 114, 5, 180, 106, 66, 2, 195, 208, 19, 11, 90, 70, 35, 12, 45, 
            229, 182, 104, 179, 115, 134, 111, 196, 201, 215, 102, 93, 95, 231, 97, 42, 
            170, 234, 105, 167, 60, 218, 110, 208, 134, 139, 103, 73, 16, 187, 96, 62, 
            179, 46, 4, 160, 37, 30, 3, 215, 159, 79, 10, 78, 9, 127, 13, 57, 
            152, 98, 178, 169, 14, 82, 181, 222, 180, 3, 188, 71, 34, 51, 187, 48, 
            129, 166, 223, 174, 23, 150, 216, 217, 173, 199, 209, 64, 59, 247, 214, 55, 
            6, 218, 176, 129, 144, 234, 183, 246, 42, 187, 190, 111, 188, 139, 185, 24, 
            31, 30, 221, 134, 137, 46, 218, 241, 51, 127, 211, 104, 165, 79, 212, 31, 
            52, 82, 107, 143, 162, 98, 108, 248, 24, 51, 101, 97, 142, 3, 98, 22, 
            45, 150, 6, 136, 187, 166, 1, 255, 1, 247, 8, 102, 151, 199, 15, 17, 
            98, 202, 7, 156, 244, 250, 0, 235, 78, 171, 9, 114, 216, 155, 14, 5, 
            123, 14, 106, 155, 237, 62, 109, 236, 87, 111, 100, 117, 193, 95, 99, 2, 
            80, 66, 220, 146, 198, 114, 219, 229, 124, 35, 210, 124, 234, 19, 213, 11, 
            73, 134, 177, 149, 223, 182, 182, 226, 101, 231, 191, 123, 243, 215, 184, 12, 
            94, 187, 2, 204, 200, 139, 5, 187, 114, 218, 12, 34, 228, 234, 11, 85, 
            71, 127, 111, 203, 209, 79, 104, 188, 107, 30, 97, 37, 253, 46, 102, 82, 
            108, 51, 217, 194, 250, 3, 222, 181, 64, 82, 215, 44, 214, 98, 208, 91, 
            117, 247, 180, 197, 227, 199, 179, 178, 89, 150, 186, 43, 207, 166, 189, 92, 
            58, 171, 181, 209, 172, 155, 178, 166, 22, 202, 187, 63, 128, 250, 188, 72, 
            35, 111, 216, 214, 181, 95, 223, 161, 15, 14, 214, 56, 153, 62, 209, 79, 
            8, 35, 110, 223, 158, 19, 105, 168, 36, 66, 96, 49, 178, 114, 103, 70, 
            17, 231, 3, 216, 135, 215, 4, 175, 61, 134, 13, 54, 171, 182, 10, 65, 
            150, 155, 108, 247, 0, 171, 107, 128, 186, 250, 98, 25, 44, 202, 101, 110, 
            143, 95, 1, 240, 25, 111, 6, 135, 163, 62, 15, 30, 53, 14, 8, 105, 
            164, 19, 183, 249, 50, 35, 176, 142, 136, 114, 185, 23, 30, 66, 190, 96, 
            189, 215, 218, 254, 43, 231, 221, 137, 145, 182, 212, 16, 7, 134, 211, 103, 
            242, 139, 219, 234, 100, 187, 220, 157, 222, 234, 213, 4, 72, 218, 210, 115, 
            235, 79, 182, 237, 125, 127, 177, 154, 199, 46, 184, 3, 81, 30, 191, 116, 
            192, 3, 0, 228, 86, 51, 7, 147, 236, 98, 14, 10, 122, 82, 9, 125, 
            217, 199, 109, 227, 79, 247, 106, 148, 245, 166, 99, 13, 99, 150, 100, 122, 
            238, 121, 102, 87, 120, 73, 97, 32, 194, 24, 104, 185, 84, 40, 111, 206, 
            247, 189, 11, 80, 97, 141, 12, 39, 219, 220, 5, 190, 77, 236, 2, 201, 
            220, 241, 189, 89, 74, 193, 186, 46, 240, 144, 179, 183, 102, 160, 180, 192, 
            197, 53, 208, 94, 83, 5, 215, 41, 233, 84, 222, 176, 127, 100, 217, 199, 
            138, 105, 209, 74, 28, 89, 214, 61, 166, 8, 223, 164, 48, 56, 216, 211, 
            147, 173, 188, 77, 5, 157, 187, 58, 191, 204, 178, 163, 41, 252, 181, 212, 
            184, 225, 10, 68, 46, 209, 13, 51, 148, 128, 4, 170, 2, 176, 3, 221, 
            161, 37, 103, 67, 55, 21, 96, 52, 141, 68, 105, 173, 27, 116, 110, 218, 
            38, 89, 8, 108, 176, 105, 15, 27, 10, 56, 6, 130, 156, 8, 1, 245, 
            63, 157, 101, 107, 169, 173, 98, 28, 19, 252, 107, 133, 133, 204, 108, 242, 
            20, 209, 211, 98, 130, 225, 212, 21, 56, 176, 221, 140, 174, 128, 218, 251, 
            13, 21, 190, 101, 155, 37, 185, 18, 33, 116, 176, 139, 183, 68, 183, 252, 
            66, 73, 191, 113, 212, 121, 184, 6, 110, 40, 177, 159, 248, 24, 182, 232, 
            91, 141, 210, 118, 205, 189, 213, 1, 119, 236, 220, 152, 225, 220, 219, 239, 
            112, 193, 100, 127, 230, 241, 99, 8, 92, 160, 106, 145, 202, 144, 109, 230, 
            105, 5, 9, 120, 255, 53, 14, 15, 69, 100, 7, 150, 211, 84, 0, 225, 
            126, 56, 186, 33, 232, 8, 189, 86, 82, 89, 180, 207, 196, 105, 179, 184, 
            103, 252, 215, 38, 241, 204, 208, 81, 75, 157, 217, 200, 221, 173, 222, 191, 
            76, 176, 97, 47, 218, 128, 102, 88, 96, 209, 111, 193, 246, 225, 104, 182, 
            85, 116, 12, 40, 195, 68, 11, 95, 121, 21, 2, 198, 239, 37, 5, 177, 
            26, 40, 13, 60, 140, 24, 10, 75, 54, 73, 3, 210, 160, 121, 4, 165, 
            3, 236, 96, 59, 149, 220, 103, 76, 47, 141, 110, 213, 185, 189, 105, 162, 
            40, 160, 214, 50, 190, 144, 209, 69, 4, 193, 216, 220, 146, 241, 223, 171, 
            49, 100, 187, 53, 167, 84, 188, 66, 29, 5, 181, 219, 139, 53, 178, 172, 
            182, 24, 212, 26, 32, 40, 211, 109, 154, 121, 218, 244, 12, 73, 221, 131, 
            175, 220, 185, 29, 57, 236, 190, 106, 131, 189, 183, 243, 21, 141, 176, 132, 
            132, 144, 15, 20, 18, 160, 8, 99, 168, 241, 1, 250, 62, 193, 6, 141, 
            157, 84, 98, 19, 11, 100, 101, 100, 177, 53, 108, 253, 39, 5, 107, 138, 
            210, 8, 99, 7, 68, 56, 100, 112, 254, 105, 109, 233, 104, 89, 106, 158, 
            203, 204, 14, 0, 93, 252, 9, 119, 231, 173, 0, 238, 113, 157, 7, 153, 
            224, 128, 184, 9, 118, 176, 191, 126, 204, 225, 182, 231, 90, 209, 177, 144, 
            249, 68, 213, 14, 111, 116, 210, 121, 213, 37, 219, 224, 67, 21, 220, 151
        };

    /// <summary>
    /// 划整法 
    /// 和CPP版是一致的 原型 为(DWORD)(DWORD*214013.0+2531011.0)
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    public static uint Get_dval(uint v)
    {
        // The arithmetic wraps modulo 2^32 instead of throwing, so the result is v*214013+2531011
        // mod 2^32. For example, v = 0 gives 2531011 and v = 1 gives 2745024.
        unchecked
        {
            return v * 214013u + 2531011u;
        }
    }

    /// <summary>
    /// 取得字符串的CRC32校验码 
    /// 
    /// 以0xEDB88320作为除数的CRC的计算方法 
    /// 求出8位数据的余数 
    /// b7*X^7 + b6*X^6 + b5*X^5 + b4*X^4 + b3*X^3 + b2*X^2 + b1*X + 1 
    /// //除以 
    /// X^32 + X^26 + X^23 + X^22 + X^16 + X^12+X^11 + X^10 + X^8+ X^7+ X^5+ X^4 + X^2+ X + 1 
    /// </summary>
    /// <param name="ptr"></param>
    /// <param name="size"></param>
    /// <returns></returns>
    public static uint GetCrc32(byte[] ptr, uint size)
    {
        // dst starts as all ones and index starts equal to it, so the first table index is 0xFF
        // XOR the first byte.
        uint dst = 0xFFFFFFFF;
        int idx = 0;
        byte tmp = 0;
        uint index = dst;

        unchecked
        {
            // The loop runs exactly size times, counting size down to zero. With size 0 the loop
            // is skipped and the result is 0xFFFFFFFF ^ 0xDEADBABE.
            for (; 0 < size; size--)
            {
                // Positions past the end of ptr count as zero bytes, so size may be larger than
                // ptr.Length without throwing.
                if (idx < ptr.Length)
                {
                    tmp = ptr[idx];
                }
                else
                {
                    tmp = 0x00;
                }
                // & binds tighter than ^, so this is (index & 0xFF) ^ tmp: the low byte of the
                // previous step's value mixed with the current byte, giving an index from 0 to
                // 255. For example, a first byte of 0x41 gives 0xFF ^ 0x41 = 0xBE.
                index = (uint)(index & 0xFF ^ (uint)tmp);
                byte[] temp = new byte[4];
                // Gathers the four bytes of entry index. Any byte that would lie past the end of
                // CRC32Table reads as zero.
                for (int i = 0; i < 4; i++)
                {
                    if (index * 4 + i < CRC32Table.Length)
                    {
                        temp[i] = CRC32Table[i + index * 4];
                    }
                    else
                    {
                        temp[i] = 0x00;
                    }
                }

                // BitConverter uses the platform's byte order, so the entry's bytes are combined
                // in that order.
                uint result = BitConverter.ToUInt32(temp, 0);

                // The masked entry serves two purposes: it updates dst, and its low byte picks the
                // next table index.
                index = result ^ 0xBADEFACE;
                // >> binds tighter than ^, so dst is shifted right by one byte first and then
                // XORed with the masked entry.
                dst = dst >> 8 ^ index;

                idx++;
            }

            // The final XOR with a fixed constant is applied once, after all bytes have been
            // processed.
            return dst ^ 0xDEADBABE;
        }
    }

}

/// <summary>
/// des
/// </summary>
public class MyDES
{
    /// <summary>
    /// This key chain is shared by every EncryptDES call in the process. While it is 0 a fresh key
    /// is built from time and random bits; after that, each call replaces it with Get_dval of the
    /// previous value.
    /// </summary>
    private static uint m_dwKey = 0;//由于这个项目版本是都是同一个服务器 全部采用统一的key静态索引

    // 数据加解密用的密钥表（17 项）
    private static readonly uint[] encryptKey = new uint[17];
    /// <summary>
    /// mydes reads two key words in each of its 8 rounds and one more at the end, which is why
    /// encryptKey and decryptKey each hold 17 words.
    /// </summary>
    private static readonly uint[] decryptKey = new uint[17];

    // 置换表（256 字节）
    private static readonly byte[] Keys = new byte[256];

    /// <summary>
    /// Rotates left by n bits; for example, ROL(0x11223344, 8) gives 0x22334411.
    /// </summary>
    private static uint ROL(uint opr,int n) 
    {
       return (opr << n) | (opr >> (32 - n));
    } 
    
    /// <summary>
    /// Passes each of the four bytes of p through the 256-entry Keys table on its own and puts the
    /// results back in the same byte positions. For example, byte 0 of the result is Keys[p &amp;
    /// 0xFF].
    /// </summary>
    private static uint lookup(uint p) 
    {
        return Keys[(byte)p] | (uint)Keys[(byte)(p >> 8)] << 8 | (uint)Keys[(byte)(p >> 16)] << 16 | (uint)Keys[(byte)(p >> 24)] << 24;
    }
    
    //8字节数据加密解密相同方法
    private static void mydes(byte[] buffer, uint[] key) 
    {
        // Splits the first 8 bytes of buffer into two 32-bit halves, read in platform byte order.
        byte[] temp = new byte[4];
        Array.Copy(buffer, 0, temp, 0, 4);
        byte[] temp1 = new byte[4];
        Array.Copy(buffer, 4, temp1, 0, 4);

        uint left = BitConverter.ToUInt32(temp, 0);
        uint right = BitConverter.ToUInt32(temp1, 0);
        int kIdx = 0;

        // Runs eight rounds of two key words each. The first word, XORed with left, is substituted
        // into right; the second word, with right's low byte shifted into bits 8 to 15, is XORed
        // with right, substituted, rotated by 8 bits and mixed into left.
        for (int c = 0; c < 8; c++)
        {
            uint k=key[kIdx++] ^ left;
            right ^= lookup(k);

            k = key[kIdx++] | ((right & 0xFF) << 8);
            k = lookup(k ^ right);
            left ^= ROL(k, 8);
        }

        // A final half-round with key[16] updates right only, so exactly 17 key words are read.
        uint k1 = key[kIdx] ^ left;
        right ^= lookup(k1);

        // Both halves are written back into the caller's buffer in place, so buffer must hold at
        // least 8 bytes.
        temp = BitConverter.GetBytes(left);
        temp1 = BitConverter.GetBytes(right);
        Array.Copy(temp, 0, buffer, 0, 4);
        for (int n = 0; n < 4; n++)
        {
            buffer[n + 4] = temp1[n];
        }

    }

    /// <summary>
    /// 对长度为size的byte数组加密
    /// </summary>
    /// <param name="encryptByte"></param>
    public static void EncryptDES(ref byte[] encryptByte)
    {
        // A size of 0 makes the overload use the array's whole length.
        EncryptDES(ref encryptByte, 0);
    }

    /// <summary>
    /// 对长度为size的byte数组加密
    /// </summary>
    /// <param name="encryptByte"></param>
    public static void EncryptDES(ref byte[] encryptByte, ushort size)
    {
        ushort getsize = 0;
        if (0 == size)
        {
            getsize = (ushort)encryptByte.Length;
        }
        else
        {
            getsize = size;
        }
        // Rounds getsize up to a multiple of 4 by clearing the low two bits and adding 4. For
        // example, 10 becomes 8 + 4 = 12, while 12 skips this branch and stays 12.
        if ((getsize & 3) != 0)
        {//不为4的倍数 那么得出 *&参考CPP版的写法
            getsize = (ushort)((getsize & 0xFFFC) + 4);//重新调整下 size的大小 否则会造成获取时的截取小于实际长度
        }

        // encryptByte is replaced by a new array with 8 bytes of 0xCD in front of the original
        // data, which is why the parameter is passed by ref.
        Addbyte(ref encryptByte, 8); //前预留8个字节

        // Appends 0xCD bytes until the array is exactly getsize + 8 long. For example, 10 data
        // bytes with getsize 12 become 18 bytes after the header is added, and 2 more bytes bring
        // the total to 20.
        Addbyte(ref encryptByte, (getsize + 8) - encryptByte.Length, false);//后补数据不够的字节 保证4的倍数 加密dword安全

        uint checkword = BitConverter.ToUInt32(encryptByte, 0);
        uint word = BitConverter.ToUInt32(encryptByte, 4);

        // TickCount is an int of milliseconds. The cast keeps its bit pattern as a uint.
        uint sys_count = (uint)Environment.TickCount;//多平台兼容写法替代GetTickCount

        Random ran = new Random();
        // Picks a number from 1 to 100, applies one LCG step in 64 bits, and keeps bits 16 to 30,
        // giving 0 to 0x7FFF. For example, a pick of 1 gives (2745024 >> 16) & 0x7FFF = 41.
        uint randomBits = (uint)(((ran.Next(100) + 1) * 214013L + 2531011L) >> 16) & 0x7FFF;
        // Precedence groups the first branch as (sys_count ^ (randomBits << 20)) | (randomBits <<
        // 10) | randomBits. This branch runs only while m_dwKey is 0; every later call just steps
        // the stored key with Get_dval, so all keys after the first are fixed by the first.
        uint key = m_dwKey == 0 ? sys_count ^ (randomBits << 20) | randomBits << 10 | randomBits : CRC.Get_dval(m_dwKey);
        m_dwKey = key;
        word = key;

        byte[] body = new byte[encryptByte.Length - 8];
        //把得到新size的数据字节 直接拷贝到去返回新byte 去掉预留的前8位 
        Array.Copy(encryptByte, 8, body, 0, encryptByte.Length - 8);
        //计算Crc校验码
        checkword = CRC.GetCrc32(body, getsize) ^ m_dwKey;

        // After this loop the header holds CRC32(body) ^ key in bytes 0 to 3 and the key in bytes
        // 4 to 7, each in platform byte order.
        byte[] tempCheck = BitConverter.GetBytes(checkword);
        byte[] tempWord = BitConverter.GetBytes(word);
        for (int i = 0; i < 4; i++)
        {
            encryptByte[i] = tempCheck[i];
            encryptByte[i + 4] = tempWord[i];
        }

        //进行DES加密(每隔4字节与char(key 168次）)
        ushort length = (ushort)(getsize >> 2);
        // The XOR loop works on this copy of the body. Since body.Length equals getsize here, the
        // copy fills it completely.
        byte[] encryptDesTemp = new byte[getsize];
        Array.Copy(body, 0, encryptDesTemp, 0, body.Length);

        int index = 0;


        uint tempkey = m_dwKey;
        // Processes getsize / 4 words in order. The XOR key grows by 52685 for each word and wraps
        // around, so with key K the words are XORed with K, K+52685, K+105370 and so on.
        while (length > 0)
        {
            byte[] tempByte = new byte[4];
            // Stops early if fewer than four bytes remain, which cannot happen while getsize is a
            // multiple of 4.
            if (index + 4 <= encryptDesTemp.Length)
            {
                Array.Copy(encryptDesTemp, index, tempByte, 0, 4);
            }
            else
            {

                break;
            }

            uint word2 = BitConverter.ToUInt32(tempByte, 0);
            word2 ^= tempkey;
            length--;
            tempkey += 52685;       //常量tempkey可更改　加密解密一致
            tempByte = BitConverter.GetBytes(word2);
            for (int i = 0; i < 4; i++)
            {
                encryptDesTemp[i + index] = tempByte[i];
            }

            index += 4;
        }

        // Writes the scrambled body back after the header. The mydes call that follows changes
        // only bytes 0 to 7, which is the header.
        for (int i = 0; i < encryptDesTemp.Length; i++)
        {
            encryptByte[8 + i] = encryptDesTemp[i];
        }

        //对开头8字节数据进行8到128  DES加密
        mydes(encryptByte, encryptKey);
    }

    /// <summary>
    /// 对长度为size的byte数组加密
    /// </summary>
    /// <param name="encryptByte"></param>
    public static void SecondEncryptDES(ref byte[] encryptByte)
    {
        // A size of 0 makes the overload use the array's whole length.
        SecondEncryptDES(ref encryptByte, 0);
    }

    /// <summary>
    /// 对长度为size的byte数组加密
    /// </summary>
    /// <param name="encryptByte"></param>
    public static void SecondEncryptDES(ref byte[] encryptByte, ushort size)
    {
        int packNumer = 0;

        // The output is rounded up to whole 8-byte blocks; for example, 20 bytes give a 24-byte
        // buffer.
        byte[] buffer = new byte[8 * (int)Math.Ceiling((decimal)encryptByte.Length / 8)];

        // The block count is (size + 7) >> 3, that is, size divided by 8 and rounded up. When size
        // is 0 the array length is used instead, so 20 bytes give 3 blocks.
        for (int i = 0, j = ((size == 0 ? encryptByte.Length : size) + 7) >> 3; i < j; i++)
        {
            int temp = encryptByte.Length - packNumer * 8;
            byte[] encryptTemp;
            // A trailing partial block is copied into an 8-byte array prefilled with 0xCD, so its
            // tail is padded with that filler. For a full block the remaining array is copied, but
            // mydes and the copy below use only its first 8 bytes.
            if (temp < 8)
            {
                encryptTemp = new byte[8];
                for (int n = 0; n < 8; n++)
                {
                    encryptTemp[n] = 0xCD;
                }
            }
            else
            {
                encryptTemp = new byte[temp];
            }

            Array.Copy(encryptByte, packNumer * 8, encryptTemp, 0, temp);

            mydes(encryptTemp, encryptKey);
            Array.Copy(encryptTemp, 0, buffer, packNumer * 8, 8);

            packNumer++;
        }

        // The caller's array is replaced by the padded, block-scrambled buffer.
        encryptByte = buffer;

    }

    /// <summary>
    /// 对长度8的byte数组解密
    /// </summary>
    /// <param name="decryptbyte"></param>
    public static void DecryptDES(byte[] decryptbyte)
    {
        // Scrambles only the first 8 bytes of decryptbyte, in place, using decryptKey.
        mydes(decryptbyte, decryptKey);
    }

    //添加字节 头 或 尾部
    private static void Addbyte(ref byte[] addbyte, int addLength)
    {
        // With no side given, the bytes are added at the front.
        Addbyte(ref addbyte, addLength, true);
    }

    //添加字节
    private static void Addbyte(ref byte[] addbyte, int addLength, bool bHead)
    {
        // Builds a new array of addbyte.Length + addLength bytes, placing addLength bytes of 0xCD
        // before the data when bHead is true and after it otherwise, then swaps it into the ref
        // parameter. An addLength of 0 just copies the array.
        byte[] buffer = new byte[addLength];
        for (int i = 0; i < addLength; i++)
        {//预留长度内都初始 为 0xCD
            buffer[i] = 0xCD;
        }

        byte[] newbyte = new byte[addbyte.Length + addLength];
        if (bHead)
        {
            Array.Copy(buffer, 0, newbyte, 0, buffer.Length);
            Array.Copy(addbyte, 0, newbyte, buffer.Length, addbyte.Length);
        }
        else
        {
            Array.Copy(addbyte, 0, newbyte, 0, addbyte.Length);
            Array.Copy(buffer, 0, newbyte, addbyte.Length, buffer.Length);
        }

        addbyte = newbyte;
    }

}
