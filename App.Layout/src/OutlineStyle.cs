/*
 * Writes a BalloonStyle element with an id attribute. The bgColor and textColor elements appear
 * only when they differ from their defaults, and a text element is always written.
 */
using System.Drawing;
using System.Xml;

namespace App.Layout
{
    public sealed class OutlineStyle : GeoElement
    {
        public HexColor Fill;
        public HexColor Line;
        public string Label;
        public OutlineStyle()
        {
            // These defaults match the comparisons in WriteXml, so a style left untouched writes
            // neither color element.
            Line.Color = Color.Black;
            Fill.Color = Color.White;
        }

        public override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("BalloonStyle");
            writer.WriteAttributeString("id", Id);
            if (Fill.Color != Color.White)
            {
                writer.WriteElementString("bgColor", Fill.ToHexString());
            }
            if (Line.Color != Color.Black)
            {
                writer.WriteElementString("textColor", Line.ToHexString());
            }
            // Written even when Label is null or empty, which produces an empty text element.
            writer.WriteElementString("text", Label);
            writer.WriteEndElement();
        }
    }
}
