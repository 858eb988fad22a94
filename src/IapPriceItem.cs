using System.Xml;

/// <summary>
/// 充值档位: 价格 (元) 和得到的钻石或银元.
/// </summary>
public class IapPriceItem : GameDataRow
{
    public IapPriceItem(XmlElement row) : base(row)
    {
    }

    public int getRMB()
    {
        return getInt("rmb");
    }

    public int getNum()
    {
        return getInt("num");
    }
}
