using System.Xml;

/// <summary>
/// 商店的一种道具 (ID 1 炸弹, 2 穿甲弹, 3 时间凝聚, 4 目标指引): 单买的数量和价格 (元), 组合包的内容和价格.
/// </summary>
public class GoodsItem : GameDataRow
{
    public KeyValueStruct[] m_goodsList;

    public GoodsItem(XmlElement row) : base(row)
    {
        m_goodsList = KeyValueStruct.parse(getString("list"));
    }

    public int getItem1Num()
    {
        return getInt("num");
    }

    public int getItem1Money()
    {
        return getInt("rmb");
    }

    public int getItem2Money()
    {
        return getInt("listRmb");
    }
}
