/// <summary>
/// 物品和数量. 数据中写作 "物品:数量,物品:数量".
/// </summary>
public class KeyValueStruct
{
    private int m_key;
    private int m_value;

    public KeyValueStruct(int key, int value)
    {
        m_key = key;
        m_value = value;
    }

    public int getMapType()
    {
        return m_key;
    }

    public int getMapValue()
    {
        return m_value;
    }

    /// <summary>
    /// Splits "1:5,3:2" at commas and then colons into the pairs (1,5) and (3,2), and a malformed
    /// item makes int.Parse or the pair index throw.
    /// </summary>
    public static KeyValueStruct[] parse(string list)
    {
        // This is checked first because Split on an empty string yields one empty item that
        // int.Parse would reject.
        if (list.Length == 0)
        {
            return new KeyValueStruct[0];
        }
        string[] items = list.Split(',');
        KeyValueStruct[] result = new KeyValueStruct[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            string[] pair = items[i].Split(':');
            result[i] = new KeyValueStruct(int.Parse(pair[0]), int.Parse(pair[1]));
        }
        return result;
    }
}
