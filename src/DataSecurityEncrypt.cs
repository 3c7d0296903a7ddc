/*
 * Turns strings into uppercase hex DES ciphertext and back, using one key string as both the key
 * and the IV. DESDecrypt reverses DESEncrypt only when it is given the same key.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class DataSecurityEncrypt
{
    /// <summary>
    /// DES对称加密
    /// </summary>
    /// <param name="content">加密内容</param>
    /// <param name="key">加密密钥</param>
    /// <returns>加密后字符串</returns>
    public static string DESEncrypt(string content, string key)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        // Both methods use Encoding.Default, so text round-trips when encrypt and decrypt run with
        // the same default encoding.
        byte[] inputData = Encoding.Default.GetBytes(content);
        des.Key = Encoding.ASCII.GetBytes(key);
        des.IV = Encoding.ASCII.GetBytes(key);
        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
        cs.Write(inputData, 0, inputData.Length);
        // FlushFinalBlock pads the data to the 8-byte DES block, so the hex output is always a
        // multiple of 16 characters. For example, a 6-byte plaintext gives 16 characters.
        cs.FlushFinalBlock();

        StringBuilder stringBuilder = new StringBuilder();
        foreach (byte b in ms.ToArray())
        {
            stringBuilder.AppendFormat("{0:X2}", b);
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// DES对称解密
    /// </summary>
    /// <param name="crypto">解密内容</param>
    /// <param name="key">解密密钥</param>
    /// <returns>解密后字符串</returns>    
    public static string DESDecrypt(string crypto, string key)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        // Two hex digits are read per byte. A trailing odd character is ignored, and a pair that
        // is not hex throws FormatException.
        var len = crypto.Length / 2;
        byte[] inputData = new byte[len];
        for (int i = 0; i < len; i++)
        {
            inputData[i] = Convert.ToByte(crypto.Substring(i * 2, 2), 16);
        }
        des.Key = Encoding.ASCII.GetBytes(key);
        des.IV = Encoding.ASCII.GetBytes(key);
        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
        cs.Write(inputData, 0, inputData.Length);
        // A wrong key or damaged input usually fails the padding check here and throws.
        cs.FlushFinalBlock();

        return Encoding.Default.GetString(ms.ToArray());
    }
}
