/*
 * Loads a user's XML save from persistentDataPath, or else the Resources asset named fileName, and
 * writes saves back to the same per-user path.
 */
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// 玩家存档: persistentDataPath 下每个账户每个文件一份 (userMac_fileName.xml);
/// 没有存档时读 Resources 中的默认档案. 存档在 PlayerData 的存档线程上写, 只用 persistentDataPath.
/// </summary>
public class FileManage
{
    public static XmlDocument GetUserFile(string fileName, string userMac)
    {
        XmlDocument xml = new XmlDocument();
        string path = getUserFilePath(fileName, userMac);
        if (File.Exists(path))
        {
            xml.Load(path);
        }
        else
        {
            // The Resources default is only read here; the user's file stays absent until
            // SaveUserFile writes it.
            xml.LoadXml(((TextAsset)Resources.Load(fileName)).text);
        }
        return xml;
    }

    public static void SaveUserFile(string fileName, string content, string userMac)
    {
        File.WriteAllText(getUserFilePath(fileName, userMac), content);
    }

    private static string getUserFilePath(string fileName, string userMac)
    {
        return Path.Combine(Application.persistentDataPath, userMac + "_" + fileName + ".xml");
    }
}
