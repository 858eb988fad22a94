/// <summary>
/// 玩家在关卡中所处的画面: 瞄准, 射击, 展示人物.
/// </summary>
public class GameScene
{
    public static readonly GameScene GameAimScene = new GameScene();
    public static readonly GameScene GameShootScene = new GameScene();
    public static readonly GameScene GameShowPersonScene = new GameScene();
}
