/*
 * Wraps one achievement row from XML. The constructor reads type once through GameDataRow.getInt.
 * Every other getter reads its named field again on each call, giving the target value and the
 * reward amounts.
 */
using System.Xml;

/// <summary>
/// 成就: type 为玩家统计的编号 (1..38), 统计达到 getValue 即完成; 领取的奖励.
/// </summary>
public class AchievementItem : GameDataRow
{
    public int type;

    public AchievementItem(XmlElement row) : base(row)
    {
        type = getInt("type");
    }

    public int getValue()
    {
        return getInt("value");
    }

    public int getBombNum()
    {
        return getInt("bomb");
    }

    public int getCoin()
    {
        return getInt("coin");
    }

    public int getTimeNum()
    {
        return getInt("time");
    }

    public int getSpecialNum()
    {
        return getInt("special");
    }

    public int getTargetFind()
    {
        return getInt("target");
    }

    public int getEnergy()
    {
        return getInt("energy");
    }

    public int getMoneyNum()
    {
        return getInt("money");
    }
}
