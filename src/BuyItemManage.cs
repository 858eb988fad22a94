/*
 * Shows the name, count and price of a prop and, on buy, asks PlayerData to buy the goods id
 * matched to that prop.
 */
using UnityEngine;

/// <summary>
/// 道具购买面板：道具用完时弹出，向商店下单购买该道具。
/// </summary>
public class BuyItemManage : MonoBehaviour
{
    public UILabel m_infoLabel;   // 道具名称与价格

    // 下标为道具 id 1..4：火力支援, 穿透弹, 减速, 观察员
    private static readonly string[] m_propNames = { "", "火力支援", "穿透弹", "减速", "观察员" };
    // buySuccess 把这些商品变成对应的道具
    private static readonly int[] m_goodsIds = { 0, 18, 16, 15, 17 };
    private int m_propId = 1;

    public void setInfo(int propId)
    {
        m_propId = propId;
        // propId must be 1..4, since it indexes m_propNames directly and m_goods at propId - 1;
        // for example, propId 2 reads m_goods[1].
        m_infoLabel.text = m_propNames[propId] + " x" + TSingleton<GoodsManage>.Instance.m_goods[propId - 1].getItem1Num()
            + "  " + TSingleton<GoodsManage>.Instance.m_goods[propId - 1].getItem1Money() + "元";
    }

    public void buy_Item()
    {
        PlayerData.Instance.RMBBuyGoods(m_goodsIds[m_propId]);
    }

    public void close_Item()
    {
        gameObject.SetActive(false);
    }
}
