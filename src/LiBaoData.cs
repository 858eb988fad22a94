/*
 * Gift pack row whose getters each read one attribute, and getGiveGun is derived from gunType, so
 * when it is true, getGunType and getGunId name the gun given.
 */
using System.Xml;

/// <summary>
/// 礼包: 银元, 钻石, 各种道具, 和可能赠送的枪 (gunType 为 0 时不送枪).
/// </summary>
public class LiBaoData : GameDataRow
{
    public LiBaoData(XmlElement row) : base(row)
    {
    }

    public int getMoney()
    {
        return getInt("money");
    }

    public int getCoin()
    {
        return getInt("coin");
    }

    public int getBomb()
    {
        return getInt("bomb");
    }

    public int getBullt()
    {
        return getInt("bullet");
    }

    public int getTime()
    {
        return getInt("time");
    }

    public int getTarget()
    {
        return getInt("target");
    }

    /// <summary>
    /// A zero or negative gunType both count as no gun, since only values above 0 pass.
    /// </summary>
    public bool getGiveGun()
    {
        return getGunType() > 0;
    }

    public int getGunType()
    {
        return getInt("gunType");
    }

    public int getGunId()
    {
        return getInt("gunId");
    }
}
