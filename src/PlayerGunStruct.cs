/// <summary>
/// 玩家拥有的一把枪: 当前属性, 每个升级属性的等级和冷却开始时间 (0 为没有冷却).
/// </summary>
public class PlayerGunStruct
{
    public int GunType { get; set; }
    public int GunId { get; set; }
    public float Damage { get; set; }
    public float Accuracy { get; set; }
    public float Zoom { get; set; }
    public float Clip { get; set; }
    public float Thermal { get; set; }

    /// <summary>
    /// Level per attribute, indexed by the enum value, and level n reads upgrade row n - 1 in
    /// getAttribute.
    /// </summary>
    private int[] m_attrLevel = new int[(int)EnumUpdateAttribute.EnumUpdateAttribute_Count];
    /// <summary>
    /// Cooldown start times in the same millisecond clock as Tools.currentTimeMillis, which
    /// shouldInUpdate compares against.
    /// </summary>
    private long[] m_attrTime = new long[(int)EnumUpdateAttribute.EnumUpdateAttribute_Count];

    public int getAttrButeLevel(EnumUpdateAttribute attr)
    {
        return m_attrLevel[(int)attr];
    }

    public void setAttrButeLevel(EnumUpdateAttribute attr, int level)
    {
        m_attrLevel[(int)attr] = level;
    }

    public long getAttrButeTime(EnumUpdateAttribute attr)
    {
        return m_attrTime[(int)attr];
    }

    public void setAttrButeTime(EnumUpdateAttribute attr, long time)
    {
        m_attrTime[(int)attr] = time;
    }

    //当前等级的升级表行
    private GunAttributeManage getAttribute(EnumUpdateAttribute attr)
    {
        // Finds the gun by its 1-based type and ID in the shared table, then takes the row for
        // attr's current level.
        return TSingleton<GunDataManage>.Instance.m_guns[GunType - 1][GunId - 1]
            .m_gunAttribute[(int)attr, m_attrLevel[(int)attr] - 1];
    }

    //完成升级: 结束冷却, 加上这一级的加成
    public void UpdateGun(EnumUpdateAttribute attr)
    {
        // Clearing the start time first stops shouldInUpdate from applying the same level twice.
        // The bonus comes from the row of the level stored now, so the new level must be set
        // before this call.
        m_attrTime[(int)attr] = 0;
        GunAttributeManage gunAttribute = getAttribute(attr);
        Damage += gunAttribute.getDamage();
        Accuracy += gunAttribute.getAccuracy();
        Zoom += gunAttribute.getZoom();
        Clip += gunAttribute.getClip();
        Thermal += gunAttribute.getThermal();
    }

    //冷却时间已到的属性完成升级
    public void shouldInUpdate()
    {
        for (int i = 0; i < m_attrTime.Length; i++)
        {
            // For example, with a cdTime of 60 an upgrade started at t ms completes once the clock
            // reaches t + 60000.
            if (m_attrTime[i] > 0 && Tools.currentTimeMillis() - m_attrTime[i]
                >= getAttribute((EnumUpdateAttribute)i).getCdTime() * 1000L)
            {
                UpdateGun((EnumUpdateAttribute)i);
            }
        }
    }
}
