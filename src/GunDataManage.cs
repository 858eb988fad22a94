/*
 * Builds the gun tables from the game data in two passes. First, each "up" row fills one
 * attribute's five levels in its type's [attribute, level] upgrade grid. Then each "gun" row
 * becomes a GunStruct that holds its type's grid and is stored under type - 1 and ID - 1. Types
 * must lie from 1 to 3.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 枪械表: m_guns[类型 - 1][ID - 1]. 同类型的枪共用一张升级表 (每个属性一行, 5 级用逗号分开).
/// </summary>
public class GunDataManage
{
    public const int GunMaxLevel = 5;

    public Dictionary<int, GunStruct>[] m_guns = new Dictionary<int, GunStruct>[3];

    public GunDataManage()
    {
        XmlElement data = GameDataManage.getData();
        GunAttributeManage[][,] upgrades = new GunAttributeManage[3][,];
        for (int i = 0; i < 3; i++)
        {
            m_guns[i] = new Dictionary<int, GunStruct>();
            upgrades[i] = new GunAttributeManage[(int)EnumUpdateAttribute.EnumUpdateAttribute_Count, GunMaxLevel];
        }
        foreach (XmlElement row in data.GetElementsByTagName("up"))
        {
            int type = int.Parse(row.GetAttribute("type"));
            int attr = int.Parse(row.GetAttribute("attr"));
            string[] money = row.GetAttribute("money").Split(',');
            string[] coin = row.GetAttribute("coin").Split(',');
            string[] cd = row.GetAttribute("cd").Split(',');
            string[] cdCoin = row.GetAttribute("cdCoin").Split(',');
            string[] add = row.GetAttribute("add").Split(',');
            // Each comma list must hold at least five values or indexing throws, and any extra
            // values are ignored.
            for (int level = 0; level < GunMaxLevel; level++)
            {
                upgrades[type - 1][attr, level] = new GunAttributeManage((EnumUpdateAttribute)attr,
                    int.Parse(money[level]), int.Parse(coin[level]), int.Parse(cd[level]),
                    int.Parse(cdCoin[level]), int.Parse(add[level]));
            }
        }
        foreach (XmlElement row in data.GetElementsByTagName("gun"))
        {
            GunStruct gun = new GunStruct(row, upgrades[int.Parse(row.GetAttribute("type")) - 1]);
            // Add throws on a repeated ID within one type, so IDs must be unique per type.
            m_guns[gun.m_gunType - 1].Add(gun.m_gunId - 1, gun);
        }
    }
}
