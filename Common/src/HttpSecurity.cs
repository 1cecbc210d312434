/*
 * Encrypts strings with DES into uppercase hex text and turns that text back into the string.
 * Decode expects exactly the hex form Encode produces, made with the same key. Both take the DES
 * key and IV from the first 8 ASCII characters of the key, so a key shorter than 8 characters
 * throws.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Security.Cryptography;
using System.IO;


namespace Common
{
    /// <summary>
    /// 加密类
    /// </summary>
    public class HttpSecurity
    {
        /// <summary>
        /// 加密字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string Encode(string str, string key)
        {
            var desProvider = new DESCryptoServiceProvider();
            var inputStr = Encoding.UTF8.GetBytes(str);
            var outputStream = new MemoryStream();
            // Only the first 8 characters count, so any two keys that share them encrypt
            // identically; the same bytes also serve as the IV.
            desProvider.Key = Encoding.ASCII.GetBytes(key.Substring(0, 8));
            desProvider.IV = Encoding.ASCII.GetBytes(key.Substring(0, 8));
            var cryptStream = new CryptoStream(outputStream, desProvider.CreateEncryptor(), CryptoStreamMode.Write);
            cryptStream.Write(inputStr, 0, inputStr.Length);
            cryptStream.FlushFinalBlock();
            var builder = new StringBuilder();
            foreach(var b in outputStream.ToArray())
            {
                // Writes two uppercase hex digits per byte; with the default PKCS7 padding, a
                // 5-byte UTF-8 input becomes 8 cipher bytes, so 16 hex characters.
                builder.AppendFormat("{0:X2}", b);
            }
            outputStream.Close();
            return builder.ToString();
        }


        /// <summary>
        /// 解密字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string Decode(string str, string key)
        {
            var desProvider = new DESCryptoServiceProvider();
            var inputByteArray = new byte[str.Length / 2];

            for (var i = 0; i < str.Length / 2; i++)
            {
                // Parses each two-character pair as base 16; the integer division drops an odd
                // trailing character, and non-hex text throws FormatException.
                inputByteArray[i] = (byte)Convert.ToInt32(str.Substring(i * 2, 2), 16);
            }
            var outputStream = new MemoryStream();

            desProvider.Key = Encoding.ASCII.GetBytes(key.Substring(0, 8));
            desProvider.IV = Encoding.ASCII.GetBytes(key.Substring(0, 8));
            var cryptStream = new
            CryptoStream(outputStream, desProvider.CreateDecryptor(),
                CryptoStreamMode.Write);

            cryptStream.Write(inputByteArray, 0, inputByteArray.Length);
            cryptStream.FlushFinalBlock();
            outputStream.Close();
            // MemoryStream.ToArray still works after Close, so the decrypted bytes are read here
            // and decoded as UTF-8.
            return Encoding.GetEncoding("UTF-8").GetString(outputStream.ToArray());
        }
    }
}
