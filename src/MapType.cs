/// <summary>
/// 关卡类型: 0 首要任务, 1 每日试枪, 2 赏金任务, 3 猎杀目标, 4 狙击任务.
/// </summary>
public enum MapType
{
    MainMap = 0,
    DailyMap,
    MoneyMap,
    KillMap,
    SnipMap
}
