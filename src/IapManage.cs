/// <summary>
/// 充值表: 钻石档位 m_iapCoin 和银元档位 m_iapMoney (各 6 档); 支付成功后发放.
/// </summary>
public class IapManage
{
    public IapPriceItem[] m_iapCoin = GameDataManage.getRows("iapCoin", row => new IapPriceItem(row));
    public IapPriceItem[] m_iapMoney = GameDataManage.getRows("iapMoney", row => new IapPriceItem(row));

    /// <summary>
    /// Grants the tier's coin amount and records the rmb that the caller passes rather than the
    /// tier's getRMB, and index must lie within m_iapCoin.
    /// </summary>
    public void buyCoin(string code, int index, int rmb)
    {
        PlayerData.Instance.addCoin(m_iapCoin[index].getNum());
        PlayerData.Instance.addRMB(rmb);
    }

    /// <summary>
    /// Works like buyCoin, but uses the money tiers and adds silver instead of coins.
    /// </summary>
    public void buyMoney(string code, int index, int rmb)
    {
        PlayerData.Instance.addMoney(m_iapMoney[index].getNum());
        PlayerData.Instance.addRMB(rmb);
    }
}
