/*
 * Opens a Folder element with an optional id attribute, writes the inherited feature elements and
 * Children, then writes each entry of Placemarks, and closes the element.
 */
using System.Collections.Generic;
using System.Xml;

namespace App.Layout
{
    /// <summary>
    /// Create a folder for Placemarks
    /// </summary>
    /// <remarks>inherits from FeatureContainer class</remarks>
    public sealed class Folder : FeatureContainer
    {
        /// <summary>
        /// Written after Children, each entry through its own WriteXml.
        /// </summary>
        public List<Link> Placemarks = new List<Link>();

        public override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("Folder");
            // The id attribute has to come before base.WriteXml adds any child element, because
            // attributes can only follow the start tag directly.
            if (Id != null) writer.WriteAttributeString("id", Id);
            base.WriteXml(writer);
            Link placemark;
            using (List<Link>.Enumerator enumerator = this.Placemarks.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    placemark = enumerator.Current;
                    placemark.WriteXml(writer);
                }
            }
            writer.WriteEndElement();
        }
    }
}
