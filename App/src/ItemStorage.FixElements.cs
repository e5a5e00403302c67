/*
 * Turns in-memory records into XML elements, one new element per call, with every field stored as
 * an attribute. Each of the four writers works the same way: it creates the element from the
 * supplied XmlDocument, creates and appends its attributes one by one, and then attaches the
 * finished element to the given parent node. Boolean fields are encoded as one of two shared
 * strings and enum fields as their short-cast integer value. Several numeric fields are formatted
 * through format strings taken from the Strings table. The methods share no state; they read their
 * arguments and change only the document tree.
 */
using System;

namespace App
{
	internal sealed partial class ItemStorage
	{
		/// <summary>
		/// Builds one element for a GPS fix record and appends it as the last child of parent. The
		/// parent must belong to document: the element is created by document, and
		/// XmlNode.AppendChild rejects a node from another document. When includePosition is false,
		/// the latitude and longitude attributes are left out entirely rather than written empty,
		/// so the element then carries no position at all.
		/// </summary>
		private void WriteEntryElement(System.Xml.XmlDocument document, System.Xml.XmlNode parent, GpsFixRecord record, bool includePosition)
		{
			// Element and attribute names all come from the Strings table. Key 81156 is the name
			// of the attribute holding Id in both this element and the detail element.
			System.Xml.XmlElement element = document.CreateElement(Strings.Get(29466));
			System.Xml.XmlAttribute attribute = document.CreateAttribute(Strings.Get(81156));
			attribute.Value = record.Id.ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81177));
			attribute.Value = record.ParentId.ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81200));
			attribute.Value = record.Number.ToString();
			element.Attributes.Append(attribute);
			// Each boolean flag is written as Strings.Get(81244) when set and Strings.Get(82057)
			// when clear. Every flag in these writers reuses this same pair, so changing either
			// entry changes how all flags are stored.
			attribute = document.CreateAttribute(Strings.Get(81223));
			if (record.IsValid)
			{
				attribute.Value = Strings.Get(81244);
			}
			else
			{
				attribute.Value = Strings.Get(82057);
			}
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81253));
			if (record.IsActive)
			{
				attribute.Value = Strings.Get(81244);
			}
			else
			{
				attribute.Value = Strings.Get(82057);
			}
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81272));
			attribute.Value = record.Sequence.ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81295));
			if (record.IsFixed)
			{
				attribute.Value = Strings.Get(81244);
			}
			else
			{
				attribute.Value = Strings.Get(82057);
			}
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81314));
			if (record.IsVisible)
			{
				attribute.Value = Strings.Get(81244);
			}
			else
			{
				attribute.Value = Strings.Get(82057);
			}
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81335));
			if (record.IsSelected)
			{
				attribute.Value = Strings.Get(81244);
			}
			else
			{
				attribute.Value = Strings.Get(82057);
			}
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81350));
			// Enum values are cast through int to short and written as decimal digits, not names;
			// for example, a FixType whose underlying value is 3 is written as "3".
			attribute.Value = ((short)(int)record.FixType).ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81407));
			attribute.Value = ((short)(int)record.Quality).ToString();
			element.Attributes.Append(attribute);
			if (includePosition)
			{
				attribute = document.CreateAttribute(Strings.Get(81371));
				// Latitude and Longitude are cast to double before ToString, so the text is the
				// double's default rendering whatever their declared type is.
				attribute.Value = ((double)record.Latitude).ToString();
				element.Attributes.Append(attribute);
				attribute = document.CreateAttribute(Strings.Get(81388));
				attribute.Value = ((double)record.Longitude).ToString();
				element.Attributes.Append(attribute);
			}
			parent.AppendChild(element);
		}

		/// <summary>
		/// Builds the detail element from display flags, style enums, measurement switches, bounds
		/// and text settings, with one attribute per field, and appends it to parent once complete.
		/// XmlAttributeCollection.Append adds each attribute at the end, so the serialized
		/// attribute order follows the statement order here.
		/// </summary>
		private void WriteDetailElement(System.Xml.XmlDocument document, System.Xml.XmlNode parent, DetailData detail)
		{
			System.Xml.XmlElement element = document.CreateElement(Strings.Get(80886));
			System.Xml.XmlAttribute attribute = document.CreateAttribute(Strings.Get(81156));
			attribute.Value = detail.Id.ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81432));
			attribute.Value = ((short)(int)detail.Kind).ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81447));
			if (detail.ShowLabel)
			{
				attribute.Value = Strings.Get(81244);
			}
			else
			{
				attribute.Value = Strings.Get(82057);
			}
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81709));
			if (detail.ShowSymbol)
			{
				attribute.Value = Strings.Get(81244);
			}
			else
			{
				attribute.Value = Strings.Get(82057);
			}
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(50056));
			if (detail.Locked)
			{
				attribute.Value = Strings.Get(81244);
			}
			else
			{
				attribute.Value = Strings.Get(82057);
			}
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(29386));
			attribute.Value = ((short)(int)detail.Style).ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(29405));
			attribute.Value = ((short)(int)detail.Symbol).ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81468));
			if (detail.Filled)
			{
				attribute.Value = Strings.Get(81244);
			}
			else
			{
				attribute.Value = Strings.Get(82057);
			}
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(27568));
			// Scale has its own format string. Size, the offset value, Rotation and the header
			// distance all share the format from Strings.Get(5506), so editing that entry changes
			// all four outputs.
			attribute.Value = detail.Scale.ToString(Strings.Get(5432));
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81485));
			attribute.Value = detail.Size.ToString(Strings.Get(5506));
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81502));
			// The offset is stored as two separate attributes, its Enabled flag and its Value. The
			// value is written even when Enabled is false, so a disabled offset keeps its number.
			if (detail.Offset.Enabled)
			{
				attribute.Value = Strings.Get(81244);
			}
			else
			{
				attribute.Value = Strings.Get(82057);
			}
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81527));
			attribute.Value = detail.Offset.Value.ToString(Strings.Get(5506));
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81548));
			if (detail.ShowDistance)
			{
				attribute.Value = Strings.Get(81244);
			}
			else
			{
				attribute.Value = Strings.Get(82057);
			}
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81571));
			if (detail.ShowArea)
			{
				attribute.Value = Strings.Get(81244);
			}
			else
			{
				attribute.Value = Strings.Get(82057);
			}
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81724));
			if (detail.ShowAngle)
			{
				attribute.Value = Strings.Get(81244);
			}
			else
			{
				attribute.Value = Strings.Get(82057);
			}
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81741));
			if (detail.ShowHeight)
			{
				attribute.Value = Strings.Get(81244);
			}
			else
			{
				attribute.Value = Strings.Get(82057);
			}
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81762));
			// MinX, MinY, MaxX, MaxY, Tolerance and Spacing are all formatted with the
			// Strings.Get(5511) format, so they share one textual form.
			attribute.Value = detail.MinX.ToString(Strings.Get(5511));
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81791));
			attribute.Value = detail.MinY.ToString(Strings.Get(5511));
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81820));
			attribute.Value = detail.MaxX.ToString(Strings.Get(5511));
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81849));
			attribute.Value = detail.MaxY.ToString(Strings.Get(5511));
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81878));
			// As with the offset, UseTolerance and Tolerance are independent attributes: the
			// tolerance value is written whatever the flag says.
			if (detail.UseTolerance)
			{
				attribute.Value = Strings.Get(81244);
			}
			else
			{
				attribute.Value = Strings.Get(82057);
			}
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81917));
			attribute.Value = detail.Tolerance.ToString(Strings.Get(5511));
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81952));
			attribute.Value = detail.Spacing.ToString(Strings.Get(5511));
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81987));
			attribute.Value = ((short)(int)detail.LineType).ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(82068));
			attribute.Value = ((short)(int)detail.LineWidth).ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(82012));
			attribute.Value = ((short)(int)detail.FillType).ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81598));
			attribute.Value = ((short)(int)detail.Font).ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81617));
			// FontSize, TextColor, Precision and Layer use plain ToString with no format string,
			// unlike the neighbouring numeric fields.
			attribute.Value = detail.FontSize.ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81640));
			attribute.Value = detail.TextColor.ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81661));
			attribute.Value = ((short)(int)detail.HorizontalAlignment).ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(81688));
			attribute.Value = ((short)(int)detail.VerticalAlignment).ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(82095));
			attribute.Value = detail.Precision.ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(82134));
			attribute.Value = detail.Rotation.ToString(Strings.Get(5506));
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(82193));
			attribute.Value = detail.Layer.ToString();
			element.Attributes.Append(attribute);
			parent.AppendChild(element);
		}

		/// <summary>
		/// Writes an element that holds only the distance value, formatted the same way as Size and
		/// Rotation; its content depends solely on the Distance passed in.
		/// </summary>
		private void WriteHeaderElement(System.Xml.XmlDocument document, System.Xml.XmlNode parent, Distance distance)
		{
			System.Xml.XmlElement element = document.CreateElement(Strings.Get(81104));
			System.Xml.XmlAttribute attribute = document.CreateAttribute(Strings.Get(15865));
			attribute.Value = distance.Value.ToString(Strings.Get(5506));
			element.Attributes.Append(attribute);
			parent.AppendChild(element);
		}

		/// <summary>
		/// Writes the item's name, description, type, dimensions, interval and timestamps as
		/// attributes. Name and Description are assigned as raw strings; XML serialization escapes
		/// characters such as &lt; and &amp; inside attribute values, so the text needs no escaping
		/// beforehand.
		/// </summary>
		private void WriteItemElement(System.Xml.XmlDocument document, System.Xml.XmlNode parent, ItemData item)
		{
			System.Xml.XmlElement element = document.CreateElement(Strings.Get(80794));
			System.Xml.XmlAttribute attribute = document.CreateAttribute(Strings.Get(82230));
			attribute.Value = item.Name;
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(82239));
			attribute.Value = item.Description;
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(82256));
			// Type is written with ToString directly rather than through the short cast used for
			// enums in the other writers, so its text is whatever its own ToString returns.
			attribute.Value = item.Type.ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(82265));
			attribute.Value = item.Width.ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(2847));
			attribute.Value = item.Height.ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(30739));
			attribute.Value = item.Interval.ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(82278));
			// Created and Modified are the path and format texts that ReadSettings reads back.
			attribute.Value = item.Created.ToString();
			element.Attributes.Append(attribute);
			attribute = document.CreateAttribute(Strings.Get(82297));
			attribute.Value = item.Modified.ToString();
			element.Attributes.Append(attribute);
			// As in the other writers, the element is attached only after every attribute is set,
			// so parent never holds a partly filled element.
			parent.AppendChild(element);
		}
	}
}
