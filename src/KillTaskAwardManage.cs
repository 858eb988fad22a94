/// <summary>
/// 猎杀奖励表: m_killAward[i] 对应存档 awardGet 的第 i 位.
/// </summary>
public class KillTaskAwardManage
{
    public KillTaskAwardStruct[] m_killAward = GameDataManage.getRows("killAward", row => new KillTaskAwardStruct(row));
}
