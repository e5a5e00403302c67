/*
 * Serializes a tree of layout nodes to XML. Each serializable type overrides WriteXml to open its
 * own element on a shared XmlTextWriter, write its fields, then call WriteXml on its nested
 * objects, so one call on the root walks the whole tree. Element and attribute names come from
 * StringTable.GetString by numeric key. Most optional values are left out when they hold their
 * default. Attributes such as the Id are written right after the start element, because an
 * XmlWriter cannot add attributes once element content has begun.
 */
namespace App.Layout
{
	public sealed class PageGroup : GeoElement
	{
		public ListItemType Level;

		public System.Collections.Generic.List<PageGroup.PageItem> Items = new System.Collections.Generic.List<PageGroup.PageItem>();

		/// <summary>
		/// The constructor sets this to white, and WriteXml leaves out the colour when it equals
		/// white, so the constructor and that check must agree on the default.
		/// </summary>
		public HexColor Style = default(HexColor);

		public PageGroup()
		{
			this.Style.Color = System.Drawing.Color.White;
		}

		public override void WriteXml(System.Xml.XmlTextWriter a)
		{
			a.WriteStartElement(StringTable.GetString(1292));
			a.WriteAttributeString(StringTable.GetString(274), this.Id);
			// System.Drawing.Color equality also compares the known-colour state. A colour built
			// with FromArgb(255, 255, 255, 255) is therefore not equal to Color.White and is still
			// written.
			if (this.Style.Color != System.Drawing.Color.White)
			{
				a.WriteElementString(StringTable.GetString(279), this.Style.ToHexString());
			}
			// Comparing the enum to 0 leaves out the member whose value is zero.
			if (this.Level != 0)
			{
				a.WriteElementString(StringTable.GetString(1311), this.Level.ToString());
			}
			// Items are written in list order, after the scalar child elements.
			foreach (PageGroup.PageItem current in this.Items)
			{
				current.WriteXml(a);
			}
			a.WriteEndElement();
		}

		// Nested Types
		public sealed class PageItem : GeoElement
		{
			/// <summary>
			/// State is serialized with ToString, so these member names are the XML text, and
			/// renaming one changes the output.
			/// </summary>
			public enum ItemState
			{
				open,
				closed,
				error,
				fetching0,
				fetching1,
				fetching2
			}

			public PageGroup.PageItem.ItemState State;

			public string Label = "";

			public PageItem()
			{
			}

			public override void WriteXml(System.Xml.XmlTextWriter a)
			{
				a.WriteStartElement(StringTable.GetString(1336));
				// State is always written, even when it holds the first member.
				a.WriteElementString(StringTable.GetString(1353), this.State.ToString());
				a.WriteElementString(StringTable.GetString(821), this.Label);
				a.WriteEndElement();
			}
		}
	}
	public sealed class Measurement : GeoElement
	{
		public Latitude Key;

		public Longitude Index;

		public double Weight;

		/// <summary>
		/// The parameter order is latitude then longitude, but WriteXml writes Index (longitude)
		/// before Key (latitude).
		/// </summary>
		public Measurement(Latitude a, Longitude b, double c)
		{
			this.Key = a;
			this.Index = b;
			this.Weight = c;
		}

		public override void WriteXml(System.Xml.XmlTextWriter a)
		{
			a.WriteStartElement(StringTable.GetString(1364));
			a.WriteElementString(StringTable.GetString(1381), this.Index.ToString());
			a.WriteElementString(StringTable.GetString(1400), this.Key.ToString());
			// InvariantCulture keeps the decimal point stable, so 1.5 is written as "1.5" even
			// under a culture that uses a comma.
			a.WriteElementString(StringTable.GetString(694), this.Weight.ToString(System.Globalization.CultureInfo.InvariantCulture));
			a.WriteEndElement();
		}
	}
	public sealed class Geometry : GeoElement
	{
		public Longitude Index;

		public Latitude Key;

		public double Weight;

		public double Offset;

		public float Tolerance;

		public AltitudeMode Alignment;

		public Tilt Spacing = new Tilt(0.0);

		/// <summary>
		/// Only Offset is set from c. Weight stays 0.0 and is left out of the XML until it is
		/// assigned.
		/// </summary>
		public Geometry(Latitude a, Longitude b, double c)
		{
			this.Key = a;
			this.Index = b;
			this.Offset = c;
		}

		public override void WriteXml(System.Xml.XmlTextWriter a)
		{
			a.WriteStartElement(StringTable.GetString(1417));
			// The Id attribute is written only when the Id is non-null and non-empty.
			if (this.Id != null && this.Id.Length > 0)
			{
				a.WriteAttributeString(StringTable.GetString(274), this.Id);
			}
			a.WriteElementString(StringTable.GetString(1400), this.Key.ToString());
			a.WriteElementString(StringTable.GetString(1381), this.Index.ToString());
			// Offset is always written. Weight, Tolerance, Spacing and Alignment are written only
			// when they are non-zero.
			a.WriteElementString(StringTable.GetString(1430), this.Offset.ToString(System.Globalization.CultureInfo.InvariantCulture));
			if (this.Weight != 0.0)
			{
				a.WriteElementString(StringTable.GetString(694), this.Weight.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			if (this.Tolerance != 0f)
			{
				a.WriteElementString(StringTable.GetString(1441), this.Tolerance.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			// The test reads Spacing.Value, but the element text comes from Spacing.ToString().
			if (this.Spacing.Value != 0.0)
			{
				a.WriteElementString(StringTable.GetString(1456), this.Spacing.ToString());
			}
			if (this.Alignment != 0)
			{
				a.WriteElementString(StringTable.GetString(711), this.Alignment.ToString());
			}
			a.WriteEndElement();
		}
	}
	public sealed class Frame : XmlNodeBase
	{
		public AltitudeMode Alignment;

		public Measurement Measurement;

		public Margins Margins;

		public Vector3 Border;

		public LabelItem Content;

		/// <summary>
		/// Each nested object is optional and is written only when non-null, in the fixed order
		/// Measurement, Margins, Border, Content.
		/// </summary>
		public override void WriteXml(System.Xml.XmlTextWriter a)
		{
			a.WriteStartElement(StringTable.GetString(1465));
			if (this.Id != null && this.Id.Length > 0)
			{
				a.WriteAttributeString(StringTable.GetString(274), this.Id);
			}
			if (this.Alignment != 0)
			{
				a.WriteElementString(StringTable.GetString(711), this.Alignment.ToString());
			}
			if (this.Measurement != null)
			{
				this.Measurement.WriteXml(a);
			}
			if (this.Margins != null)
			{
				this.Margins.WriteXml(a);
			}
			if (this.Border != null)
			{
				this.Border.WriteXml(a);
			}
			if (this.Content != null)
			{
				this.Content.WriteXml(a);
			}
			a.WriteEndElement();
		}
	}
	public sealed class Group : XmlNodeBase
	{
		/// <summary>
		/// Children can be any XmlNodeBase subtype; each child writes its own element, in list
		/// order.
		/// </summary>
		public System.Collections.Generic.List<XmlNodeBase> Children = new System.Collections.Generic.List<XmlNodeBase>();

		public override void WriteXml(System.Xml.XmlTextWriter a)
		{
			a.WriteStartElement(StringTable.GetString(1476));
			if (this.Id != null && this.Id.Length > 0)
			{
				a.WriteAttributeString(StringTable.GetString(274), this.Id);
			}
			foreach (XmlNodeBase current in this.Children)
			{
				current.WriteXml(a);
			}
			a.WriteEndElement();
		}
	}
	public sealed class FlaggedContent : FeatureNode
	{
		public LabelItem Content;

		public bool Locked;

		public bool Collapsed;

		/// <summary>
		/// WriteXml uses Content without a null check, so a null passed here throws when the object
		/// is serialized.
		/// </summary>
		public FlaggedContent(LabelItem a)
		{
			this.Content = a;
		}

		public override void WriteXml(System.Xml.XmlTextWriter a)
		{
			a.WriteStartElement(StringTable.GetString(1503));
			if (this.Id != null && this.Id.Length > 0)
			{
				a.WriteAttributeString(StringTable.GetString(274), this.Id);
			}
			// The base class output is written inside this element, after the Id attribute and
			// before Content.
			base.WriteXml(a);
			this.Content.WriteXml(a);
			if (this.Locked)
			{
				// Convert.ToInt16(true) gives 1, so these flags appear only as "1", and a false
				// flag writes nothing.
				a.WriteElementString(StringTable.GetString(1526), System.Convert.ToInt16(this.Locked).ToString());
			}
			if (this.Collapsed)
			{
				a.WriteElementString(StringTable.GetString(1561), System.Convert.ToInt16(this.Collapsed).ToString());
			}
			a.WriteEndElement();
		}
	}
	/// <summary>
	/// Holds settings only and has no XML output. Rows is null until it is assigned, the strings
	/// start empty, and Columns starts at 2.
	/// </summary>
	public sealed class Configuration
	{
		public float Zoom;

		public Timestamp Layout;

		public System.Collections.Generic.List<NonInstantiable> Rows;

		public Geometry Header;

		public string Title = "";

		public string Description = "";

		public string Footer = "";

		public string Caption = "";

		public string Notes = "";

		public int Columns = 2;
	}
	public abstract class ValueBinding : GeoElement
	{
		/// <summary>
		/// StringBinding and TypedBinding write the member name of this enum as an attribute, so
		/// the names themselves are serialized.
		/// </summary>
		public enum ValueKind
		{
			geString,
			IntKind,
			geUint,
			geShort,
			geUshort,
			geFloat,
			geDouble,
			geBool
		}

		public string Name;

		public ValueBinding.ValueKind ValueType;

		public abstract override void WriteXml(System.Xml.XmlTextWriter a);
	}
	public sealed class StringBinding : ValueBinding
	{
		public override void WriteXml(System.Xml.XmlTextWriter a)
		{
			a.WriteStartElement(StringTable.GetString(1580));
			// The element gets two attributes and no content. The two subclasses differ only in
			// the element key.
			a.WriteAttributeString(StringTable.GetString(357), this.Name);
			a.WriteAttributeString(StringTable.GetString(1607), this.ValueType.ToString());
			a.WriteEndElement();
		}
	}
	public sealed class TypedBinding : ValueBinding
	{
		public override void WriteXml(System.Xml.XmlTextWriter a)
		{
			a.WriteStartElement(StringTable.GetString(1616));
			a.WriteAttributeString(StringTable.GetString(357), this.Name);
			a.WriteAttributeString(StringTable.GetString(1607), this.ValueType.ToString());
			a.WriteEndElement();
		}
	}
	public sealed class Margins : GeoElement
	{
		/// <summary>
		/// Each margin starts at 0 and is written only when non-zero, so all-zero margins produce
		/// an empty element. Top and Left use the same name keys as Geometry's Tolerance and
		/// Spacing.
		/// </summary>
		public Longitude Top = new Longitude(0.0);

		public Longitude Left = new Longitude(0.0);

		public Longitude Bottom = new Longitude(0.0);

		public override void WriteXml(System.Xml.XmlTextWriter a)
		{
			a.WriteStartElement(StringTable.GetString(1633));
			if (this.Top.Value != 0.0)
			{
				a.WriteElementString(StringTable.GetString(1441), this.Top.ToString());
			}
			if (this.Left.Value != 0.0)
			{
				a.WriteElementString(StringTable.GetString(1456), this.Left.ToString());
			}
			if (this.Bottom.Value != 0.0)
			{
				a.WriteElementString(StringTable.GetString(1656), this.Bottom.ToString());
			}
			a.WriteEndElement();
		}
	}
	public sealed class ContentWrapper : GeometryFeature
	{
		public ContentWrapper(BulletListBlock a) : base(a)
		{
		}

		/// <summary>
		/// Shape comes from the base class. The wrapper element is written even when Shape is null,
		/// and is then empty.
		/// </summary>
		public override void WriteXml(System.Xml.XmlTextWriter a)
		{
			a.WriteStartElement(StringTable.GetString(1665));
			if (this.Shape != null)
			{
				this.Shape.WriteXml(a);
			}
			a.WriteEndElement();
		}
	}
	public sealed class ChildWrapper : FeatureNode
	{
		public XmlNodeBase Inner;

		public override void WriteXml(System.Xml.XmlTextWriter a)
		{
			a.WriteStartElement(StringTable.GetString(1696));
			if (this.Id != null && this.Id.Length > 0)
			{
				a.WriteAttributeString(StringTable.GetString(274), this.Id);
			}
			base.WriteXml(a);
			// Inner is used without a null check, so it must be set before serializing.
			this.Inner.WriteXml(a);
			a.WriteEndElement();
		}
	}
	public sealed class ConditionalItem : XmlNodeBase
	{
		public bool Enabled;

		public bool Selected;

		public AltitudeMode Kind;

		public Coordinate Condition;

		public ConditionalItem(Coordinate a)
		{
			this.Condition = a;
		}

		public override void WriteXml(System.Xml.XmlTextWriter a)
		{
			a.WriteStartElement(StringTable.GetString(1715));
			if (this.Id != null && this.Id.Length > 0)
			{
				a.WriteAttributeString(StringTable.GetString(274), this.Id);
			}
			if (this.Enabled)
			{
				a.WriteElementString(StringTable.GetString(1193), System.Convert.ToInt16(this.Enabled).ToString());
			}
			if (this.Selected)
			{
				a.WriteElementString(StringTable.GetString(1208), System.Convert.ToInt16(this.Selected).ToString());
			}
			if (this.Kind != 0)
			{
				a.WriteElementString(StringTable.GetString(711), this.Kind.ToString());
			}
			// The Condition is written after the optional flag and Kind elements. It comes from
			// the constructor and is not null-checked.
			this.Condition.WriteXml(a);
			a.WriteEndElement();
		}
	}
	public sealed class CompositeItem : XmlNodeBase
	{
		public bool Enabled;

		public bool Selected;

		public AltitudeMode Kind;

		public ContentWrapper Wrapper;

		public System.Collections.Generic.List<WrappedSection> Items = new System.Collections.Generic.List<WrappedSection>();

		public CompositeItem(ContentWrapper a)
		{
			this.Wrapper = a;
		}

		public override void WriteXml(System.Xml.XmlTextWriter a)
		{
			a.WriteStartElement(StringTable.GetString(1726));
			if (this.Id != null && this.Id.Length > 0)
			{
				a.WriteAttributeString(StringTable.GetString(274), this.Id);
			}
			if (this.Enabled)
			{
				a.WriteElementString(StringTable.GetString(1193), System.Convert.ToInt16(this.Enabled).ToString());
			}
			if (this.Selected)
			{
				a.WriteElementString(StringTable.GetString(1208), System.Convert.ToInt16(this.Selected).ToString());
			}
			if (this.Kind != 0)
			{
				a.WriteElementString(StringTable.GetString(711), this.Kind.ToString());
			}
			// The Wrapper is written first and then each WrappedSection in list order. The Wrapper
			// is not null-checked.
			this.Wrapper.WriteXml(a);
			foreach (WrappedSection current in this.Items)
			{
				current.WriteXml(a);
			}
			a.WriteEndElement();
		}
	}
	public sealed class ToggleItem : ColoredStyle
	{
		/// <summary>
		/// These flags default to true and are written only when false, so the element text is
		/// always "0" from Convert.ToInt16(false).
		/// </summary>
		public bool Visible = true;

		public bool Enabled = true;

		public override void WriteXml(System.Xml.XmlTextWriter a)
		{
			a.WriteStartElement(StringTable.GetString(1741));
			if (this.Id != null && this.Id.Length > 0)
			{
				a.WriteAttributeString(StringTable.GetString(274), this.Id);
			}
			// Base style output goes inside this element, after the Id and before the two flags.
			base.WriteXml(a);
			if (!this.Visible)
			{
				a.WriteElementString(StringTable.GetString(1760), System.Convert.ToInt16(this.Visible).ToString());
			}
			if (!this.Enabled)
			{
				a.WriteElementString(StringTable.GetString(1769), System.Convert.ToInt16(this.Enabled).ToString());
			}
			a.WriteEndElement();
		}
	}
}
