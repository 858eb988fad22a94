/// <summary>
/// Play statistics: the record of the level being played and the number of levels won and lost.
/// </summary>
public class CollectData
{
    public CollectDataRecord m_collect = new CollectDataRecord();
    public int m_sucNum = 0;
    public int m_failNum = 0;

    public void playGame()
    {
        m_collect = new CollectDataRecord();
    }

    public void sucGame()
    {
        if (m_collect.close(true))
        {
            m_sucNum++;
        }
    }

    public void faildGame()
    {
        if (m_collect.close(false))
        {
            m_failNum++;
        }
    }
}
