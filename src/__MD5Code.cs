/*
 * Converts a string into a printable code and back. Encode takes the UTF-8 bytes, splits their
 * bits into 6-bit groups read most significant first and adds 60 to each, so every output byte
 * lies in 60..123. Decode subtracts 60 and packs each four values back into three bytes. Any one
 * or two trailing input bytes leave two or four bits, which go into the high part of one extra
 * value.
 */
using System;
using System.Text;
using System.Collections;

/// <summary>
/// 简单的可逆字符串编码
/// </summary>
internal class __MD5Code
{
    #region 方法
    /// <summary>
    /// 编码
    /// </summary>
    /// <param name="source">原字符串</param>
    /// <returns>编码后字符串</returns>
    public static string Encode(string source)
    {
        //获得原字符串字符编码数组
        byte[] code = Encoding.UTF8.GetBytes(source);
        byte[] data;
        // There are four output values per three input bytes, and a remainder adds one: 3 bytes
        // give 4, 4 bytes give 6, 5 bytes give 7.
        if (code.Length % 3 == 0) data = new byte[code.Length * 4 / 3];
        else data = new byte[code.Length * 4 / 3 + 1];
        byte[] codes = new byte[1];
        //将源码转成二进制引用
        BitArray ca = new BitArray(code);
        //声明二进制引用b，初始化6位长度
        BitArray cb = new BitArray(6);
        //声明二进制引用c，初始化ca位长度
        BitArray cc = new BitArray(ca.Length);
        // BitArray stores each byte lowest bit first; reversing within each byte makes cc read the
        // bits high to low.
        for (int i = 0; i < ca.Length / 8; i++)
        {
            for (int j = 7; j >= 0; j--)
            {
                cc[i * 8 + j] = ca[i * 8 + 7 - j];
            }
        }
        for (int i = 0; i < ca.Length / 6; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                // Filling cb from index 5 downward makes the first bit of the group the highest
                // bit of the byte copied out.
                cb[5 - j] = cc[i * 6 + j];
            }
            cb.CopyTo(codes, 0);
            data[i] = codes[0];
        }
        // Leftover bits land in bits 5 and 4, or bits 5 to 2, of the last value, where Decode's
        // right shift by 4 or 2 reads them back.
        if (code.Length % 3 == 1) data[data.Length - 1] = (byte)((byte)(code[code.Length - 1] << 6) >> 2);
        else if (code.Length % 3 == 2) data[data.Length - 1] = (byte)((byte)(code[code.Length - 1] << 4) >> 2);
        for (int i = 0; i < data.Length; i++)
        {
            // Adding 60 keeps every value within ASCII, so UTF8.GetString maps each value to one
            // character and GetBytes in Decode returns the same bytes.
            data[i] = (byte)(data[i] + 60);
        }
        return Encoding.UTF8.GetString(data);
    }



    public static string Decode(string source)
    {
        byte[] code = Encoding.UTF8.GetBytes(source);
        // Three bytes are produced per four values, rounded down: 4 values give 3, 6 give 4, 7
        // give 5.
        byte[] data = new byte[code.Length * 3 / 4];
        for (int i = 0; i < code.Length; i++)
        {
            code[i] = (byte)(code[i] - 60);
        }
        for (int i = 0; i < code.Length / 4; i++)
        {
            data[i * 3] = (byte)((byte)(code[i * 4] << 2) + (byte)(code[i * 4 + 1] >> 4));
            data[i * 3 + 1] = (byte)((byte)(code[i * 4 + 1] << 4) + (byte)(code[i * 4 + 2] >> 2));
            data[i * 3 + 2] = (byte)((byte)(code[i * 4 + 2] << 6) + (code[i * 4 + 3]));
        }
        // The tail is rebuilt from the last three or two values, filling exactly the positions the
        // loop of whole groups left unwritten.
        if (data.Length % 3 == 2)
        {
            data[data.Length - 2] = (byte)((byte)(code[code.Length - 3] << 2) + (byte)(code[code.Length - 2] >> 4));
            data[data.Length - 1] = (byte)((byte)(code[code.Length - 2] << 4) + (byte)(code[code.Length - 1] >> 2));
        }
        else if (data.Length % 3 == 1) data[data.Length - 1] = (byte)((byte)(code[code.Length - 2] << 2) + (byte)(code[code.Length - 1] >> 4));
        return Encoding.UTF8.GetString(data);
    }


    #endregion
}
