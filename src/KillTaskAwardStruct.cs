using System.Xml;

/// <summary>
/// 猎杀奖励: 猎杀总数达到 getLimitNum 后可领取 m_award 中的物品 (PlayerData.getGoods 的编号).
/// </summary>
public class KillTaskAwardStruct : GameDataRow
{
    public KeyValueStruct[] m_award;

    public KillTaskAwardStruct(XmlElement row) : base(row)
    {
        m_award = KeyValueStruct.parse(getString("goods"));
    }

    public int getLimitNum()
    {
        return getInt("limit");
    }

    public int getGoodsNum()
    {
        return m_award.Length;
    }
}
