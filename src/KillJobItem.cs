/*
 * Extends the level row with three extra attributes, and getSnipDes reads the same info attribute
 * as the inherited getInfo.
 */
using System.Xml;

/// <summary>
/// 猎杀目标关卡: 关卡的数据加上首次通关的钻石, 开放所需的猎杀总数和描述.
/// </summary>
public class KillJobItem : MapJobItem
{
    public KillJobItem(XmlElement row) : base(row)
    {
    }

    public int getCoin()
    {
        return getInt("coin");
    }

    public int getKillTaskShowNum()
    {
        return getInt("show");
    }

    public string getSnipDes()
    {
        return getString("info");
    }
}
