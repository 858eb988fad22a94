/// <summary>
/// 礼包表: m_liBaoData[ID - 1].
/// </summary>
public class LiBaoDataManage
{
    public LiBaoData[] m_liBaoData = GameDataManage.getRows("libao", row => new LiBaoData(row));
}
