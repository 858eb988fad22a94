/// <summary>
/// 七日奖励中的一种物品 (PlayerData.getGoods 的编号) 和数量.
/// </summary>
public class SevenDayGoodsItem
{
    /// <summary>
    /// Item number taken from the key side of a goods pair.
    /// </summary>
    private int m_goodsId;
    /// <summary>
    /// Quantity taken from the value side of the same pair.
    /// </summary>
    private int m_goodsNum;

    public SevenDayGoodsItem(int goodsId, int goodsNum)
    {
        m_goodsId = goodsId;
        m_goodsNum = goodsNum;
    }

    public int getGoodsId()
    {
        return m_goodsId;
    }

    public int getGoodsNum()
    {
        return m_goodsNum;
    }
}
