/// <summary>
/// 计费代码表: m_IapName[商品 ID], 商品 0..22 (见 PlayerData.buySuccess).
/// </summary>
public class BuyCodeManage
{
    public IapCodeItem[] m_IapName = GameDataManage.getRows("code", row => new IapCodeItem(row));
}
