/// <summary>
/// 地图表: 区域 (m_map, 下标为区域 - 1) 和猎杀目标关卡 (m_killJob, 下标为关卡 - 1).
/// </summary>
public class MapManage
{
    public MapRegionItem[] m_map;
    public KillJobItem[] m_killJob;
    /// <summary>
    /// Energy cost of a kill-target level, taken from the first kills row only.
    /// </summary>
    private int m_killCast;

    public MapManage()
    {
        m_map = GameDataManage.getRows("region", row => new MapRegionItem(row));
        m_killJob = GameDataManage.getRows("kill", row => new KillJobItem(row));
        // This throws if the data has no kills row, since index 0 is read directly.
        m_killCast = GameDataManage.getRows("kills", row => int.Parse(row.GetAttribute("cast")))[0];
    }

    //猎杀目标的体力消耗
    public int getKillCast()
    {
        return m_killCast;
    }
}
