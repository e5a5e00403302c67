/*
 * Common base holding an id and a description, with a WriteXml that each element type implements.
 */
using System.Xml;

namespace App.Layout
{
    public abstract class GeoElement
    {
        public string Id;
        public string Description;
        public abstract void WriteXml(XmlTextWriter writer);
    }
}
