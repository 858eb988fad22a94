/// <summary>
/// The level's result: 0 in play, 1 no enemy left alive (a win), 2 the player is dead (a loss).
/// </summary>
public class GameDataControl
{
    private static GameDataControl _instance = null;

    public int m_gameType = 0;

    public static GameDataControl getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameDataControl();
            }
            return _instance;
        }
    }
}
