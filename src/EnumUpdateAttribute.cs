/// <summary>
/// 枪械的七个升级属性, 顺序即 GunStruct.m_gunAttribute 的第一维和存档的 attr1..attr7.
/// </summary>
public enum EnumUpdateAttribute
{
    Ammo = 0,
    Barrel,
    Muzzle,
    Stock,
    Sights,
    Clip,
    Thermal,
    EnumUpdateAttribute_Count
}
