/*
 * Models map-layout elements (regions and their bounds, level-of-detail settings, links, list
 * styles, placemarks, folders, time spans and stamps) and writes each one as XML through an
 * XmlTextWriter. Each WriteXml opens one element named from StringTable, writes that element's
 * attributes before any child content, then closes it, so calls nest cleanly. Container types call
 * WriteXml on their children in a fixed order. Most optional values are skipped when they equal a
 * sentinel, such as 0, -1, DateTime.MinValue or clampToGround. Floating-point values use the
 * invariant culture, so 1.5 is written as "1.5" whatever the thread culture is.
 */
using System;
using System.Globalization;
namespace App.Layout
{
    /// <summary>
    /// The numeric values are set explicitly, so casting to or from int gives the same result even
    /// if the members are reordered.
    /// </summary>
    public enum RefreshMode
    {
        onChange = 0,
        onInterval = 1,
        onExpire = 2
    }
    /// <summary>
    /// A value type, so an unset HotSpot field holds zero coordinates and the zero value of
    /// InsetUnit instead of null.
    /// </summary>
    public struct HotSpot
    {
        public double X;
        public double Y;
        public InsetUnit XUnits;
        public InsetUnit YUnits;
    }
    public enum ListItemType
    {
        check = 0,
        radioFolder = 1,
        checkOffOnly = 2,
        checkHideChildren = 3
    }
    public enum ViewRefreshMode
    {
        never = 0,
        onStop = 1,
        onRequest = 2,
        onRegion = 3
    }
    /// <summary>
    /// clampToGround is 0, the default of an unset field, which is why LatLonAltBox treats it as
    /// "not set" and leaves it out.
    /// </summary>
    public enum AltitudeMode
    {
        clampToGround = 0,
        relativeToGround = 1,
        absolute = 2
    }
}
namespace App.Layout
{
    /// <summary>
    /// Writes its own element, then the Extent bounds, then the optional level-of-detail block
    /// inside it.
    /// </summary>
    public sealed class Region : GeoElement
    {
        public LatLonAltBox Extent;
        public LodSettings LevelOfDetail;
        public Region(LatLonAltBox extent)
        {
            Extent = extent;
        }
        public override void WriteXml(System.Xml.XmlTextWriter writer)
        {
            writer.WriteStartElement(StringTable.GetString(1784));
            // The id attribute is left out both when Id is null and when it is an empty string.
            if (Id != null)
            {
                if (Id.Length > 0)
                {
                    writer.WriteAttributeString(StringTable.GetString(274), Id);
                }
            }
            // Extent is required: it is dereferenced without a check, so a null Extent throws
            // NullReferenceException here.
            Extent.WriteXml(writer);
            if (LevelOfDetail != null)
            {
                LevelOfDetail.WriteXml(writer);
            }
            writer.WriteEndElement();
        }
        public sealed class LatLonAltBox : GeoElement
        {
            public Latitude North;
            public Latitude South;
            public Longitude East;
            public Longitude West;
            public float MinAltitude;
            public float MaxAltitude;
            public AltitudeMode AltitudeClamp;
            public LatLonAltBox(Latitude north, Latitude south, Longitude east, Longitude west)
            {
                North = north;
                South = south;
                East = east;
                West = west;
            }
            public override void WriteXml(System.Xml.XmlTextWriter writer)
            {
                writer.WriteStartElement(StringTable.GetString(1797));
                // The four bounds are always written, in the order north, south, east, west.
                writer.WriteElementString(StringTable.GetString(755), North.ToString());
                writer.WriteElementString(StringTable.GetString(766), South.ToString());
                writer.WriteElementString(StringTable.GetString(777), East.ToString());
                writer.WriteElementString(StringTable.GetString(786), West.ToString());
                // A zero altitude counts as unset. For example, MinAltitude 0 with MaxAltitude
                // 500.5 writes only the maximum element, with the text "500.5".
                if (MinAltitude != 0.0f)
                {
                    writer.WriteElementString(StringTable.GetString(1822), MinAltitude.ToString(CultureInfo.InvariantCulture));
                }
                if (MaxAltitude != 0.0f)
                {
                    writer.WriteElementString(StringTable.GetString(1845), MaxAltitude.ToString(CultureInfo.InvariantCulture));
                }
                // Enum ToString writes the member name, for example "relativeToGround" or
                // "absolute".
                if (AltitudeClamp != AltitudeMode.clampToGround)
                {
                    writer.WriteElementString(StringTable.GetString(711), AltitudeClamp.ToString());
                }
                writer.WriteEndElement();
            }
        }
        /// <summary>
        /// MaxLodPixels uses -1 as its "unset" sentinel, while the other three fields use 0.
        /// </summary>
        public sealed class LodSettings : GeoElement
        {
            public int MinLodPixels;
            public int MinFadeExtent;
            public int MaxFadeExtent;
            public int MaxLodPixels = -1;
            public override void WriteXml(System.Xml.XmlTextWriter writer)
            {
                writer.WriteStartElement(StringTable.GetString(1868));
                if (MinLodPixels != 0)
                {
                    writer.WriteElementString(StringTable.GetString(1875), MinLodPixels.ToString());
                }
                // A freshly created LodSettings has 0 in three fields and -1 in MaxLodPixels, so
                // it writes an element with no children.
                if (MaxLodPixels != -1)
                {
                    writer.WriteElementString(StringTable.GetString(1900), MaxLodPixels.ToString());
                }
                // The fade extents are each left out when they are zero.
                if (MinFadeExtent != 0)
                {
                    writer.WriteElementString(StringTable.GetString(1925), MinFadeExtent.ToString());
                }
                if (MaxFadeExtent != 0)
                {
                    writer.WriteElementString(StringTable.GetString(1925), MaxFadeExtent.ToString());
                }
                writer.WriteEndElement();
            }
        }
    }
    public sealed class Vector3 : GeoElement
    {
        public double X;
        public double Y;
        public double Z;
        /// <summary>
        /// The invariant culture keeps the decimal separator a dot in every locale.
        /// </summary>
        public override void WriteXml(System.Xml.XmlTextWriter writer)
        {
            writer.WriteStartElement(StringTable.GetString(1952));
            // All three components are always written, including zeros.
            writer.WriteElementString(StringTable.GetString(1060), X.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString(StringTable.GetString(1063), Y.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString(StringTable.GetString(1963), Z.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }
    }
    public sealed class Link : GeoElement
    {
        public string Href;
        /// <summary>
        /// This field holds a string, not the ViewRefreshMode enum, and it starts from a
        /// StringTable default.
        /// </summary>
        public string ViewRefreshMode = StringTable.GetString(1696);
        public Link(string href)
        {
            Href = href;
        }
        /// <summary>
        /// Both attributes are written on every call, with no null or empty check on either value.
        /// </summary>
        public override void WriteXml(System.Xml.XmlTextWriter writer)
        {
            writer.WriteStartElement(StringTable.GetString(1966));
            writer.WriteAttributeString(StringTable.GetString(357), Href);
            writer.WriteAttributeString(StringTable.GetString(1979), ViewRefreshMode);
            writer.WriteEndElement();
        }
    }
    public sealed class ListStyle : StyledItem
    {
        /// <summary>
        /// Nothing shown here assigns this field, and it is always written, so an instance that
        /// keeps the default emits 0.
        /// </summary>
        private float scale;
        public HotSpot FirstHotSpot;
        public HotSpot SecondHotSpot;
        public HotSpot ThirdHotSpot;
        public HotSpot FourthHotSpot;
        public ListStyle()
        {
            // Caption is inherited from StyledItem, and every new ListStyle sets its colour to
            // white.
            Caption.Color = System.Drawing.Color.White;
        }
        public override void WriteXml(System.Xml.XmlTextWriter writer)
        {
            writer.WriteStartElement(StringTable.GetString(1992));
            // Only null is checked here, so an empty Id still writes an empty id attribute, unlike
            // Region and the time types.
            if (Id != null)
            {
                writer.WriteAttributeString(StringTable.GetString(274), Id);
            }
            // The id attribute has to be written before the base class adds any child content,
            // because XmlTextWriter rejects attributes once content has started.
            base.WriteXml(writer);
            // The four hot spot elements are always written with x, y and both unit values, even
            // when a hot spot was never set and all its values are zero.
            writer.WriteStartElement(StringTable.GetString(2019));
            writer.WriteAttributeString(StringTable.GetString(1060), FirstHotSpot.X.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(StringTable.GetString(1063), FirstHotSpot.Y.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(StringTable.GetString(1066), FirstHotSpot.XUnits.ToString());
            writer.WriteAttributeString(StringTable.GetString(1079), FirstHotSpot.YUnits.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement(StringTable.GetString(2038));
            writer.WriteAttributeString(StringTable.GetString(1060), SecondHotSpot.X.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(StringTable.GetString(1063), SecondHotSpot.Y.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(StringTable.GetString(1066), SecondHotSpot.XUnits.ToString());
            writer.WriteAttributeString(StringTable.GetString(1079), SecondHotSpot.YUnits.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement(StringTable.GetString(2055));
            writer.WriteAttributeString(StringTable.GetString(1060), ThirdHotSpot.X.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(StringTable.GetString(1063), ThirdHotSpot.Y.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(StringTable.GetString(1066), ThirdHotSpot.XUnits.ToString());
            writer.WriteAttributeString(StringTable.GetString(1079), ThirdHotSpot.YUnits.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement(StringTable.GetString(2076));
            writer.WriteAttributeString(StringTable.GetString(1060), FourthHotSpot.X.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(StringTable.GetString(1063), FourthHotSpot.Y.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(StringTable.GetString(1066), FourthHotSpot.XUnits.ToString());
            writer.WriteAttributeString(StringTable.GetString(1079), FourthHotSpot.YUnits.ToString());
            writer.WriteEndElement();
            writer.WriteElementString(StringTable.GetString(795), scale.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }
    }
    /// <summary>
    /// Writes Name and ValueType, both inherited from ValueBinding, as attributes of an empty
    /// element.
    /// </summary>
    public sealed class IconReference : ValueBinding
    {
        public override void WriteXml(System.Xml.XmlTextWriter writer)
        {
            writer.WriteStartElement(StringTable.GetString(2085));
            writer.WriteAttributeString(StringTable.GetString(357), Name);
            writer.WriteAttributeString(StringTable.GetString(1607), ValueType.ToString());
            writer.WriteEndElement();
        }
    }
    /// <summary>
    /// Written in exactly the same way as IconReference, except for the element name.
    /// </summary>
    public sealed class ImageReference : ValueBinding
    {
        public override void WriteXml(System.Xml.XmlTextWriter writer)
        {
            writer.WriteStartElement(StringTable.GetString(2118));
            writer.WriteAttributeString(StringTable.GetString(357), Name);
            writer.WriteAttributeString(StringTable.GetString(1607), ValueType.ToString());
            writer.WriteEndElement();
        }
    }
    /// <summary>
    /// A common base type with no members of its own, shared by Placemark and Folder2.
    /// </summary>
    public abstract class Feature : GeoElement
    {
    }
    public sealed class Placemark : Feature
    {
        public ImageItem PointGeometry;
        public ZoomItem LineGeometry;
        public ScaleItem PolygonGeometry;
        public ToggleItem ModelGeometry;
        public OutlineStyle TrackGeometry;
        public PageGroup ExtendedDataBlock;
        public Placemark(string id)
        {
            Id = id;
        }
        public override void WriteXml(System.Xml.XmlTextWriter writer)
        {
            writer.WriteStartElement(StringTable.GetString(2141));
            // Id is written with no null or empty check, unlike the optional id handling
            // elsewhere.
            writer.WriteAttributeString(StringTable.GetString(274), Id);
            // Each geometry or data block is optional and is written only when it is non-null. The
            // order is point, line, polygon, model, track, then extended data.
            if (PointGeometry != null)
            {
                PointGeometry.WriteXml(writer);
            }
            if (LineGeometry != null)
            {
                LineGeometry.WriteXml(writer);
            }
            if (PolygonGeometry != null)
            {
                PolygonGeometry.WriteXml(writer);
            }
            if (ModelGeometry != null)
            {
                ModelGeometry.WriteXml(writer);
            }
            if (TrackGeometry != null)
            {
                TrackGeometry.WriteXml(writer);
            }
            if (ExtendedDataBlock != null)
            {
                ExtendedDataBlock.WriteXml(writer);
            }
            writer.WriteEndElement();
        }
    }
}
namespace App.Layout
{
    public sealed class Folder2 : Feature
    {
        /// <summary>
        /// The constructor adds the first entry. Callers can add more to Items, and they are
        /// written in list order.
        /// </summary>
        public System.Collections.Generic.List<Folder2.DataEntry> Items = new System.Collections.Generic.List<Folder2.DataEntry>();
        public Folder2(DataEntry entry, string id)
        {
            // The entry is not null-checked, so a null entry throws only later, when WriteXml
            // calls it in the loop.
            Items.Add(entry);
            Id = id;
        }
        public override void WriteXml(System.Xml.XmlTextWriter writer)
        {
            writer.WriteStartElement(StringTable.GetString(2152));
            writer.WriteAttributeString(StringTable.GetString(274), Id);
            foreach (DataEntry entry in Items)
            {
                entry.WriteXml(writer);
            }
            writer.WriteEndElement();
        }
        public sealed class DataEntry : GeoElement
        {
            public HighlightMode Value;
            /// <summary>
            /// The only constructor always overwrites Name, so this initial value is replaced
            /// before any caller can see it.
            /// </summary>
            public string Name = StringTable.GetString(2185);
            public DataEntry(HighlightMode value, string name)
            {
                Value = value;
                Name = name;
            }
            public override void WriteXml(System.Xml.XmlTextWriter writer)
            {
                writer.WriteStartElement(StringTable.GetString(2169));
                // The id attribute is written only when Id is non-null and non-empty.
                if (Id != null)
                {
                    if (Id.Length > 0)
                    {
                        writer.WriteAttributeString(StringTable.GetString(274), Id);
                    }
                }
                writer.WriteElementString(StringTable.GetString(2178), Value.ToString());
                writer.WriteElementString(StringTable.GetString(501), Name);
                writer.WriteEndElement();
            }
        }
    }
}
namespace App.Layout
{
    public abstract class TimePrimitive : GeoElement
    {
    }
    public sealed class TimeSpan2 : TimePrimitive
    {
        /// <summary>
        /// Timestamp, the field type, is a different type from the TimeStamp class below; the two
        /// names differ only in letter case.
        /// </summary>
        public Timestamp Begin;
        public Timestamp End;
        public override void WriteXml(System.Xml.XmlTextWriter writer)
        {
            writer.WriteStartElement(StringTable.GetString(2188));
            if (Id != null)
            {
                if (Id.Length > 0)
                {
                    writer.WriteAttributeString(StringTable.GetString(274), Id);
                }
            }
            // A Moment equal to DateTime.MinValue means unset. If both Begin and End are unset,
            // the element holds at most its id attribute.
            if (Begin.Moment != DateTime.MinValue)
            {
                writer.WriteElementString(StringTable.GetString(2205), Begin.ToXmlString());
            }
            if (End.Moment != DateTime.MinValue)
            {
                writer.WriteElementString(StringTable.GetString(2216), End.ToXmlString());
            }
            writer.WriteEndElement();
        }
    }
    public sealed class TimeStamp : TimePrimitive
    {
        public Timestamp When;
        public TimeStamp(Timestamp when)
        {
            When = when;
        }
        public override void WriteXml(System.Xml.XmlTextWriter writer)
        {
            writer.WriteStartElement(StringTable.GetString(2223));
            if (Id != null)
            {
                if (Id.Length > 0)
                {
                    writer.WriteAttributeString(StringTable.GetString(274), Id);
                }
            }
            // When When.Moment is DateTime.MinValue, the element is written without its time
            // child.
            if (When.Moment != DateTime.MinValue)
            {
                writer.WriteElementString(StringTable.GetString(2242), When.ToXmlString());
            }
            writer.WriteEndElement();
        }
    }
}
