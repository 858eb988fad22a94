/// <summary>
/// 存档文件名和界面文字.
/// </summary>
public class StringManage
{
    public static string str_file_userInfo = "userInfo";

    /// <summary>
    /// Alert text for when no daily trials remain.
    /// </summary>
    public static string str_alert_lowDailyEnter = "今日试枪次数已用完";
    public static string str_show_bulletMax = "弹药无限";

    /// <summary>
    /// One label per MapType, in enum order from main (0) to snip (4).
    /// </summary>
    public static string str_show_taskNum_main = "首要任务";
    public static string str_show_taskNum_daily = "每日试枪";
    public static string str_show_taskNum_money = "赏金任务";
    public static string str_show_taskNum_kill = "猎杀目标";
    public static string str_show_taskNum_snip = "狙击任务";
}
