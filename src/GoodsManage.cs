/// <summary>
/// 商店道具表: m_goods[ID - 1].
/// </summary>
public class GoodsManage
{
    public GoodsItem[] m_goods = GameDataManage.getRows("goods", row => new GoodsItem(row));
}
