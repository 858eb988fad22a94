/// <summary>
/// Per-level flags; GameControl resets them when a level opens.
/// </summary>
public class GameTime
{
    // 本关玩家是否已开枪
    public static bool playerShoot = false;
}
