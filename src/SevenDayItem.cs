/*
 * Parses one day's goods list into item and count pairs, and sets m_count to their number, so an
 * empty goods attribute gives a day with no items.
 */
using System.Xml;

/// <summary>
/// 七日奖励中的一天: m_count 种物品.
/// </summary>
public class SevenDayItem
{
    public int m_count;
    public SevenDayGoodsItem[] m_goods;

    public SevenDayItem(XmlElement row)
    {
        KeyValueStruct[] goods = KeyValueStruct.parse(row.GetAttribute("goods"));
        m_count = goods.Length;
        m_goods = new SevenDayGoodsItem[m_count];
        for (int i = 0; i < m_count; i++)
        {
            m_goods[i] = new SevenDayGoodsItem(goods[i].getMapType(), goods[i].getMapValue());
        }
    }
}
