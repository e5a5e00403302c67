/*
 * A feature node that first writes its own feature elements and then each child, in list order,
 * into the same writer, without wrapping them in an element of its own.
 */
using System.Collections.Generic;
using System.Xml;

namespace App.Layout
{
    public abstract class FeatureContainer : FeatureNode
    {
        public List<FeatureNode> Children = new List<FeatureNode>();
        public override void WriteXml(XmlTextWriter writer)
        {
            base.WriteXml(writer);

            foreach (FeatureNode child in Children)
            {
                child.WriteXml(writer);
            }
        }
    }
}
