/*
 * Keeps one lazily created GameDataManage whose Load coroutine touches each table singleton in
 * turn and yields after each, so the nine tables are built across nine frames. Table constructors
 * call getRows, which reads GameData.xml from Resources once through getData and reuses the cached
 * root for every later table. saveInfo starts PlayerData's save and waits one frame.
 */
using System.Collections;
using System.Xml;
using UnityEngine;

/// <summary>
/// 游戏数据: Load 在加载画面中逐个创建数据表 (每帧一个), saveInfo 保存玩家数据.
/// 各数据表第一次创建时用 getRows/getData 从 Resources/GameData.xml 读自己的行.
/// </summary>
public class GameDataManage
{
    private static GameDataManage mInstance = null;

    public static GameDataManage Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GameDataManage();
            }
            return mInstance;
        }
    }

    public IEnumerator Load()
    {
        // Reading Instance is what builds the table; the local exists only because a bare property
        // read is not a valid C# statement.
        object table = TSingleton<MapManage>.Instance;
        yield return null;
        table = TSingleton<GunDataManage>.Instance;
        yield return null;
        table = TSingleton<GoodsManage>.Instance;
        yield return null;
        table = TSingleton<LiBaoDataManage>.Instance;
        yield return null;
        table = TSingleton<IapManage>.Instance;
        yield return null;
        table = TSingleton<BuyCodeManage>.Instance;
        yield return null;
        table = TSingleton<AchievementManage>.Instance;
        yield return null;
        table = TSingleton<KillTaskAwardManage>.Instance;
        yield return null;
        table = TSingleton<SevenDayManage>.Instance;
        yield return null;
    }

    public static IEnumerator saveInfo()
    {
        PlayerData.Instance.SaveDataThread();
        yield return null;
    }

    private static XmlElement m_data = null;

    //GameData.xml 的根元素, 只读一次
    public static XmlElement getData()
    {
        if (m_data == null)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(((TextAsset)Resources.Load("GameData")).text);
            m_data = xml.DocumentElement;
        }
        return m_data;
    }

    //GameData.xml 中名为 name 的所有行, 每行由 newRow 生成
    public static T[] getRows<T>(string name, System.Func<XmlElement, T> newRow)
    {
        // GetElementsByTagName searches every depth in document order, so matching elements under
        // any parent count; for example, three goods elements give an array of three.
        XmlNodeList rows = getData().GetElementsByTagName(name);
        T[] result = new T[rows.Count];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = newRow((XmlElement)rows[i]);
        }
        return result;
    }
}
