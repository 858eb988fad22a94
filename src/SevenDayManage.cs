/// <summary>
/// 七日奖励表: m_sevenDay[天 - 1], 7 天.
/// </summary>
public class SevenDayManage
{
    public SevenDayItem[] m_sevenDay = GameDataManage.getRows("day", row => new SevenDayItem(row));
}
