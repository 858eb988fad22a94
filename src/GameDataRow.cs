/*
 * Reads one XML element's attributes by name.
 */
using System.Xml;

/// <summary>
/// GameData.xml 中的一行: 按属性名取值, 没有的属性为 0 或空串.
/// </summary>
public class GameDataRow
{
    protected XmlElement m_row;

    public GameDataRow(XmlElement row)
    {
        m_row = row;
    }

    protected int getInt(string name)
    {
        string value = m_row.GetAttribute(name);
        // A missing attribute yields an empty string and so 0; other non-numeric text makes
        // int.Parse throw.
        return value.Length > 0 ? int.Parse(value) : 0;
    }

    protected string getString(string name)
    {
        return m_row.GetAttribute(name);
    }
}
