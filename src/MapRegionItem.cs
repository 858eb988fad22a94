/*
 * Region row whose constructor turns its nested main, money, snip and daily elements into
 * MapJobItem arrays, while the energy cost of each mode is read from the row's attributes on
 * demand.
 */
using System.Xml;

/// <summary>
/// 一个区域: 各模式的体力消耗和首要, 赏金, 狙击, 每日关卡.
/// </summary>
public class MapRegionItem : GameDataRow
{
    public MapJobItem[] m_mainJob;
    public MapJobItem[] m_moneyJob;
    public MapJobItem[] m_snipJob;
    public MapJobItem[] m_dailyJob;

    public MapRegionItem(XmlElement row) : base(row)
    {
        m_mainJob = getJobs("main");
        m_moneyJob = getJobs("money");
        m_snipJob = getJobs("snip");
        m_dailyJob = getJobs("daily");
    }

    private MapJobItem[] getJobs(string name)
    {
        // GetElementsByTagName searches all descendants in document order, and with no match the
        // returned array is empty.
        XmlNodeList rows = m_row.GetElementsByTagName(name);
        MapJobItem[] jobs = new MapJobItem[rows.Count];
        for (int i = 0; i < jobs.Length; i++)
        {
            jobs[i] = new MapJobItem((XmlElement)rows[i]);
        }
        return jobs;
    }

    public int getMainCast()
    {
        return getInt("mainCast");
    }

    public int getMoneyCast()
    {
        return getInt("moneyCast");
    }

    public int getSnipCast()
    {
        return getInt("snipCast");
    }

    public int getDailyCast()
    {
        return getInt("dailyCast");
    }
}
