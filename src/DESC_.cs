/*
 * Encodes strings with DES using one fixed key and IV, then Base64; decoding reverses both steps,
 * so Decrypt(Encrypt(s)) gives back s, and null or empty maps to empty either way.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 内存中数值的编码: DES (固定密钥和向量) 加 Base64. 空串或 null 为空串.
/// </summary>
public class DESC_
{
    private static readonly byte[] m_key = { 0x1A, 0x19, 0x5D, 0x4C, 0x52, 0x43, 0x72, 0x3F };
    private static readonly byte[] m_iv = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };

    public static string EncryptStaticData(string plain)
    {
        if (string.IsNullOrEmpty(plain))
        {
            return string.Empty;
        }
        using (DES des = DES.Create())
        {
            byte[] data = Encoding.UTF8.GetBytes(plain);
            // DES.Create defaults to CBC with PKCS7 padding, so the output is a multiple of 8
            // bytes; for example, five UTF-8 bytes become one 8-byte block.
            data = des.CreateEncryptor(m_key, m_iv).TransformFinalBlock(data, 0, data.Length);
            return Convert.ToBase64String(data);
        }
    }

    public static string DecryptStaticData(string encrypted)
    {
        if (string.IsNullOrEmpty(encrypted))
        {
            return string.Empty;
        }
        using (DES des = DES.Create())
        {
            byte[] data = Convert.FromBase64String(encrypted);
            data = des.CreateDecryptor(m_key, m_iv).TransformFinalBlock(data, 0, data.Length);
            return Encoding.UTF8.GetString(data);
        }
    }
}
