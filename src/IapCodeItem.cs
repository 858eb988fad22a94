/*
 * Data row that gives one product's billing code strings, one getter per carrier attribute.
 */
using System.Xml;

/// <summary>
/// 一个商品的计费代码: 移动 MM, 联通, 电信.
/// </summary>
public class IapCodeItem : GameDataRow
{
    public IapCodeItem(XmlElement row) : base(row)
    {
    }

    public string getYDMM()
    {
        return getString("yd");
    }

    public string getLT()
    {
        return getString("lt");
    }

    public string getDX()
    {
        return getString("dx");
    }
}
