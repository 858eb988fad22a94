/*
 * Wraps one gun row of the data: type and ID are read once in the constructor, while the other
 * getters call getInt on every call. The upgrade grid is passed in and shared by every gun of the
 * same type, so changing one entry affects them all.
 */
using System.Xml;

/// <summary>
/// 一把枪的数据: 类型, ID, 基础属性, 价格, 试枪的区域上限 (mapUse), 和 [属性, 等级] 的升级表.
/// </summary>
public class GunStruct : GameDataRow
{
    public int m_gunType;
    public int m_gunId;
    public GunAttributeManage[,] m_gunAttribute;

    public GunStruct(XmlElement row, GunAttributeManage[,] gunAttribute) : base(row)
    {
        m_gunType = getInt("type");
        m_gunId = getInt("id");
        m_gunAttribute = gunAttribute;
    }

    public float getDamage()
    {
        return getInt("damage");
    }

    public float getAccuracy()
    {
        return getInt("accuracy");
    }

    public float getZoom()
    {
        return getInt("zoom");
    }

    public float getClip()
    {
        return getInt("clip");
    }

    public float getThermal()
    {
        return getInt("thermal");
    }

    public int getNeedMoney()
    {
        return getInt("money");
    }

    public int getNeedCoin()
    {
        return getInt("coin");
    }

    //玩家所在区域不超过该值时, 该枪可作为每日试枪
    public int getMapUse()
    {
        return getInt("mapUse");
    }
}
