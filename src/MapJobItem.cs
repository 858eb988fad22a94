using System.Xml;

/// <summary>
/// 一个关卡 (首要, 赏金, 狙击, 每日): 敌人血量, 奖励, 目标数, 时间类型, 提示类型, 描述.
/// </summary>
public class MapJobItem : GameDataRow
{
    public MapJobItem(XmlElement row) : base(row)
    {
    }

    public float getEnemyBlood()
    {
        return getInt("blood");
    }

    public int getBaseMoney()
    {
        return getInt("money");
    }

    public int getFailMoney()
    {
        return getInt("failMoney");
    }

    public int getExperces()
    {
        return getInt("exp");
    }

    public int getFailExperces()
    {
        return getInt("failExp");
    }

    public int getProtectNum()
    {
        return getInt("protect");
    }

    //0 不限时, 1/2 限时
    public int getTimeType()
    {
        return getInt("time");
    }

    //1 文字提示, 2 图片提示
    public int getAlertType()
    {
        return getInt("alert");
    }

    public string getInfo()
    {
        return getString("info");
    }
}
