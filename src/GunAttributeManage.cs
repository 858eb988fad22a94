/// <summary>
/// 一个属性某一级的升级: 所需银元或钻石, 冷却秒数, 立即完成冷却的钻石, 和它给的加成.
/// Ammo 加伤害, Barrel/Muzzle/Stock 加精准, Sights 加倍镜, Clip 加弹夹, Thermal 加热成像.
/// </summary>
public class GunAttributeManage
{
    /// <summary>
    /// The attribute decides which one of the getters below reports m_add, and the other four
    /// return 0, so a caller can add up all five getters without checking the attribute.
    /// </summary>
    private EnumUpdateAttribute m_attribute;
    private int m_needMoney;
    private int m_needCoin;
    private int m_cdTime;
    private int m_cdCoin;
    /// <summary>
    /// This is the single bonus of this level, for example Barrel with add 3 gives getAccuracy 3
    /// and getDamage 0.
    /// </summary>
    private float m_add;

    /// <summary>
    /// Values are stored as given, with no range checks, so a negative cost or bonus in the data
    /// passes through unchanged.
    /// </summary>
    public GunAttributeManage(EnumUpdateAttribute attribute, int needMoney, int needCoin, int cdTime, int cdCoin, float add)
    {
        m_attribute = attribute;
        m_needMoney = needMoney;
        m_needCoin = needCoin;
        m_cdTime = cdTime;
        m_cdCoin = cdCoin;
        m_add = add;
    }

    public int getNeedMoney()
    {
        return m_needMoney;
    }

    public int getNeedCoin()
    {
        return m_needCoin;
    }

    public int getCdTime()
    {
        return m_cdTime;
    }

    public int getCdCoin()
    {
        return m_cdCoin;
    }

    public float getDamage()
    {
        return m_attribute == EnumUpdateAttribute.Ammo ? m_add : 0;
    }

    public float getAccuracy()
    {
        return m_attribute == EnumUpdateAttribute.Barrel || m_attribute == EnumUpdateAttribute.Muzzle
            || m_attribute == EnumUpdateAttribute.Stock ? m_add : 0;
    }

    public float getZoom()
    {
        return m_attribute == EnumUpdateAttribute.Sights ? m_add : 0;
    }

    public float getClip()
    {
        return m_attribute == EnumUpdateAttribute.Clip ? m_add : 0;
    }

    public float getThermal()
    {
        return m_attribute == EnumUpdateAttribute.Thermal ? m_add : 0;
    }
}
