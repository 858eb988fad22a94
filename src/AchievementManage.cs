/// <summary>
/// 成就表: m_achievement[ID], 50 个.
/// </summary>
public class AchievementManage
{
    public AchievementItem[] m_achievement = GameDataManage.getRows("achieve", row => new AchievementItem(row));
}
