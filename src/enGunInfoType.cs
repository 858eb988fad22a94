/// <summary>
/// 枪械类型: 1..3 对应 GunDataManage.m_guns 与玩家枪表的下标 + 1.
/// </summary>
public enum enGunInfoType
{
    Gun_Type_1 = 1,
    Gun_Type_2,
    Gun_Type_3,
    Gun_Type_Null
}
