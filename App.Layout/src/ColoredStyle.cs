/*
 * Base for styles that write an optional color element and an optional colorMode element, leaving
 * each out while it still holds its default value.
 */
using System.Xml;

namespace App.Layout
{
    public abstract class ColoredStyle : GeoElement
    {
        public HexColor Color;
        public OrderMode Mode;

        public ColoredStyle()
        {
            // White is the default, so WriteXml omits the color element until a different color is
            // assigned.
            Color.Color = System.Drawing.Color.White;
        }

        public override void WriteXml(XmlTextWriter writer)
        {
            if (Color.Color != System.Drawing.Color.White)
            {
                writer.WriteElementString("color", Color.ToHexString());
            }
            // Mode is written by its enum name, and only when it differs from the enum's default
            // value.
            if (Mode != default(OrderMode))
            {
                writer.WriteElementString("colorMode", Mode.ToString());
            }
        }
    }
}
