using System.Xml;

namespace App
{
    /// <summary>A chapter kept in a drawing: the record holds the chapter's element as text,
    /// in the form the settings file holds it.</summary>
    public abstract partial class SettingsChapter
    {
        /// <summary>Writes the chapter as a record of the type: a new one while position is 0,
        /// else the one at position again; gives the record's position.</summary>
        protected long WriteChapter(IPathStream stream, short type, long position)
        {
            XmlDocument document = new XmlDocument();
            XmlElement element = document.CreateElement(this.GetType().Name);
            WriteValues(element, this, new System.Collections.ArrayList());
            lock (stream.SyncRoot)
            {
                if (stream.CreateOrOpenRecord(ref position, type, 1, 0u))
                {
                    stream.WriteString(element.OuterXml);
                    stream.CommitRecord();
                }
            }
            return position;
        }

        /// <summary>Reads the chapter from the record the stream stands on; a value the record
        /// does not hold keeps its value.</summary>
        protected void ReadChapter(IPathStream stream)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(stream.ReadString());
            ReadValues(document.DocumentElement, this);
        }
    }
}
