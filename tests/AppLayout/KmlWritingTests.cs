using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using App.Layout;
using Xunit;

namespace Tests.AppLayout
{
    public class KmlWritingTests
    {
        static XElement Write(GeoElement element)
        {
            var text = new StringWriter();
            var writer = new XmlTextWriter(text);
            element.WriteXml(writer);
            writer.Flush();
            return XElement.Parse(text.ToString());
        }

        [Fact]
        public void FolderWritesItsFieldsAndLeavesDefaultsOut()
        {
            var folder = new Folder { Id = "f1", Name = "Survey", Comment = "points", Visible = false };
            var xml = Write(folder);
            Assert.Equal("Folder", xml.Name.LocalName);
            Assert.Equal("f1", (string)xml.Attribute("id"));
            Assert.Equal("Survey", (string)xml.Element("name"));
            Assert.Equal("points", (string)xml.Element("description"));
            Assert.Equal("0", (string)xml.Element("visibility"));
            Assert.Null(xml.Element("open"));
        }

        [Fact]
        public void NotesAndUrlGoUnderElementsOfTheirOwn()
        {
            var xml = Write(new Folder { Id = "f2", Url = "short text", Notes = "#points" });
            Assert.Equal("short text", (string)Assert.Single(xml.Elements("Snippet")));
            Assert.Equal("#points", (string)xml.Element("styleUrl"));
        }

        [Fact]
        public void BalloonStyleWritesOnlyChangedColours()
        {
            var style = new OutlineStyle { Id = "b", Label = "x" };
            style.Fill.Color = System.Drawing.Color.FromArgb(255, 0x10, 0x20, 0x30);
            var xml = Write(style);
            Assert.Equal("BalloonStyle", xml.Name.LocalName);
            Assert.Equal("ff302010", ((string)xml.Element("bgColor")).ToLowerInvariant());
            Assert.Null(xml.Element("textColor"));
            Assert.Equal("x", (string)xml.Element("text"));
        }
    }
}
