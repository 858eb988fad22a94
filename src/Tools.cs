/*
 * Gives UTC milliseconds since 1970 and turns encrypted strings into integers. The two public
 * parsers differ only in the fallback they hand to getDecryptNumInt.
 */
using System;

/// <summary>
/// 时间与加密数值的小工具.
/// </summary>
public class Tools
{
    private static readonly DateTime m_epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    //1970年起的毫秒数 (UTC)
    public static long currentTimeMillis()
    {
        return (long)(DateTime.UtcNow - m_epoch).TotalMilliseconds;
    }

    //解密为整数, 无值或非数字时为 0
    public static int getDecryptNumIntDefaultMin(string encrypted)
    {
        return getDecryptNumInt(encrypted, 0);
    }

    //解密为整数, 无值或非数字时为 int.MaxValue
    public static int getDecryptNumIntDefaultMax(string encrypted)
    {
        return getDecryptNumInt(encrypted, int.MaxValue);
    }

    private static int getDecryptNumInt(string encrypted, int defaultNum)
    {
        int num;
        // The fallback also covers decrypted text that TryParse rejects because it is out of int
        // range, such as 3000000000.
        if (int.TryParse(DESC_.DecryptStaticData(encrypted), out num))
        {
            return num;
        }
        return defaultNum;
    }
}
