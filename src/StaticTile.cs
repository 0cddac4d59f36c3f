/*
 * A background cell holding a sprite name and grid position, saved as X, Y and SpriteName
 * attributes and read back from the same ones.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

public class StaticTile : IXmlSerializable
{
    public string SpriteName;
    public int X;
    public int Y;

    public StaticTile(string spriteName, int x, int y)
    {
        this.SpriteName = spriteName;
        this.X = x;
        this.Y = y;
    }

    public XmlSchema GetSchema()
    {
        return null;
    }

    /// <summary>
    /// X and Y are required; a missing SpriteName attribute leaves the name null.
    /// </summary>
    public void ReadXml(XmlReader reader)
    {
        this.X = int.Parse(reader.GetAttribute("X"));
        this.Y = int.Parse(reader.GetAttribute("Y"));
        this.SpriteName = reader.GetAttribute("SpriteName");
    }

    public void WriteXml(XmlWriter writer)
    {
        writer.WriteAttributeString("X", this.X.ToString());
        writer.WriteAttributeString("Y", this.Y.ToString());
        writer.WriteAttributeString("SpriteName", this.SpriteName);
    }
}
