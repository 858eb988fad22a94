/// <summary>
/// One level's record: bomb kills and the result.
/// </summary>
public class CollectDataRecord
{
    public int m_bombNum = 0;
    // 最远的引爆距离
    public float m_bombDistance = 0;
    public bool m_isOver = false;
    public bool m_isWin = false;

    public void setBomb(float distance)
    {
        m_bombNum++;
        if (distance > m_bombDistance)
        {
            m_bombDistance = distance;
        }
    }

    /// <summary>
    /// Closes the record once; false when it was already closed.
    /// </summary>
    public bool close(bool win)
    {
        if (m_isOver)
        {
            return false;
        }
        m_isOver = true;
        m_isWin = win;
        return true;
    }
}
