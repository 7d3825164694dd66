/*
 * Small helpers: Base64 conversion of byte arrays, breaking a string into fixed-width lines, and
 * extension methods that copy an array slice and write a whole buffer to a stream.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace SolveTra.Common
{
    /// <summary>
    /// RSA工具类
    /// </summary>
    public class RSA_Unit
    {
        /**************************************
         *** Base64编码 / 解码  
         **************************************/

        /// <summary>  
        /// Base64编码  
        /// </summary>  
        /// <param name="byts">原字节数组</param>  
        public static String Base64EncodeBytes(byte[] byts)
        {
            return Convert.ToBase64String(byts);
        }


        /// <summary>  
        /// Base64解码字符串  
        /// </summary>  
        /// <param name="str">Base64编码字符串</param>  
        public static Byte[] Base64DecodeBytes(String str)
        {
            try
            {
                // Malformed Base64 or a null string is caught and turned into null instead of an
                // exception, so callers must check the result for null.
                return Convert.FromBase64String(str);
            }
            catch
            {
                return null;
            }

        }


        /// <summary>  
        /// 将字符串每隔N个字符换行  
        /// </summary>  
        /// <param name="text">字符串</param>  
        /// <param name="line">行字符数</param>  
        public static String TextBreak(String text, int line)
        {
            int i = 0, len = text.Length;
            StringBuilder builder = new StringBuilder();
            for (; i < len; i += line)
            {
                if (i > 0) builder.Append('\n');
                // When the remaining text is at most line characters, the rest is taken whole, so
                // the last chunk may be shorter.
                if (i + line >= len)
                {
                    builder.Append(text.Substring(i));
                }
                else
                {
                    builder.Append(text.Substring(i, line));
                }
            }

            return builder.ToString();
        }

    }

    /// <summary>
    /// 扩展方法
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// 数组切片
        /// </summary>
        public static T[] sub<T>(this T[] arr, int start, int count)
        {
            // Copies elements one by one. Running past the end of arr throws
            // IndexOutOfRangeException, a count of 0 returns an empty array, and a negative count
            // fails when the array is created.
            var ret = new T[count];
            for (var i = 0; i < count; i++)
            {
                ret[i] = arr[start + i];
            }

            return ret;

        }

        /// <summary>
        /// 写入全部
        /// </summary>
        public static void writeAll(this Stream stream, byte[] byts)
        {
            // Always writes the entire array, starting at offset 0.
            stream.Write(byts, 0, byts.Length);
        }

    }

}
