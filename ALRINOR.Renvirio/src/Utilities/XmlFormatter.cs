using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace ALRINOR.Renvirio.Utilities
{
	/// <summary>
	/// Writes objects to XML and reads them back by their fields, private ones included, so that
	/// classes keep their state in private fields and dictionaries such as SortedList can be stored
	/// (XmlSerializer handles neither). A field marked [XmlIgnore] or [NonSerialized] is skipped, and
	/// [XmlElement(ElementName)] names its element. Each element that holds an object carries the
	/// object's type name in a "type" attribute; a null value writes no element.
	/// </summary>
	internal class XmlFormatter : IDisposable
	{
		private const string c_strTypeAttribute = "type";
		private const string c_strItem = "Item";

		private XmlWriter m_writer;
		private XmlReader m_reader;
		private Type[] m_arrKnownTypes = new Type[0];

		public XmlFormatter(XmlWriter writer)
		{
			m_writer = writer;
		}

		public XmlFormatter(XmlReader reader)
		{
			m_reader = reader;
		}

		/// <summary>
		/// Creates a reader over the stream that leaves the stream open.
		/// </summary>
		public static XmlReader CreateReader(Stream stream)
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreWhitespace = true;
			settings.IgnoreComments = true;
			settings.CloseInput = false;
			return XmlReader.Create(stream, settings);
		}

		/// <summary>
		/// Creates an indented UTF-8 writer over the stream that leaves the stream open.
		/// </summary>
		public static XmlWriter CreateWriter(Stream stream)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.CloseOutput = false;
			return XmlWriter.Create(stream, settings);
		}

		public XmlWriter Writer
		{ get { return m_writer; } }

		/// <summary>
		/// Writes the object as an element of the given name.
		/// </summary>
		public void Serialize(string strName, object obj)
		{
			WriteValue(strName, obj);
		}

		/// <summary>
		/// Reads the next element of the given name, wherever it stands below the current position,
		/// and returns the object it holds, or null when there is none. The types name the classes
		/// the element may hold.
		/// </summary>
		public object Deserialize(string strName, Type[] arrTypes)
		{
			if (arrTypes != null)
				m_arrKnownTypes = arrTypes;
			if (!m_reader.ReadToFollowing(strName))
				return null;
			return ReadValue(null);
		}

		public void Dispose()
		{
			if (m_writer != null)
				m_writer.Close();
			if (m_reader != null)
				m_reader.Close();
			m_writer = null;
			m_reader = null;
		}

		#region Writing

		private void WriteValue(string strName, object value)
		{
			if (value == null)
				return;
			Type type = value.GetType();
			m_writer.WriteStartElement(strName);
			m_writer.WriteAttributeString(c_strTypeAttribute, TypeName(type));
			string strText = ToText(value);
			if (strText != null)
				m_writer.WriteString(strText);
			else if (value is IDictionary)
			{
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					m_writer.WriteStartElement(c_strItem);
					WriteValue("Key", entry.Key);
					WriteValue("Value", entry.Value);
					m_writer.WriteEndElement();
				}
			}
			else if (value is IList)
			{
				foreach (object item in (IList)value)
				{
					m_writer.WriteStartElement(c_strItem);
					WriteValue("Value", item);
					m_writer.WriteEndElement();
				}
			}
			else
			{
				foreach (FieldInfo field in Fields(type))
					WriteValue(ElementName(field), field.GetValue(value));
			}
			m_writer.WriteEndElement();
		}

		private static string ToText(object value)
		{
			if (value is string) return (string)value;
			if (value is Enum) return value.ToString();
			if (value is Guid) return value.ToString();
			if (value is DateTime) return XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind);
			if (value is TimeSpan) return XmlConvert.ToString((TimeSpan)value);
			if (value is byte[]) return Convert.ToBase64String((byte[])value);
			if (value.GetType().IsPrimitive || value is decimal) return Convert.ToString(value, CultureInfo.InvariantCulture);
			return null;
		}

		#endregion

		#region Reading

		/// <summary>
		/// Reads the element the reader stands on, leaving the reader after it.
		/// </summary>
		private object ReadValue(Type declaredType)
		{
			string strTypeName = m_reader.GetAttribute(c_strTypeAttribute);
			Type type = strTypeName != null ? ResolveType(strTypeName) : declaredType;
			if (type == null)
				throw new SerializationException("Unknown type " + strTypeName);

			if (IsText(type))
				return FromText(type, m_reader.ReadElementContentAsString());

			object value;
			if (type.IsArray)
				value = new ArrayList();
			else
				value = Create(type);

			if (m_reader.IsEmptyElement)
			{
				m_reader.Read();
				return type.IsArray ? ((ArrayList)value).ToArray(type.GetElementType()) : value;
			}

			Dictionary<string, FieldInfo> fields = null;
			if (!(value is IList) && !(value is IDictionary))
			{
				fields = new Dictionary<string, FieldInfo>();
				foreach (FieldInfo field in Fields(type))
					fields[ElementName(field)] = field;
			}

			int nDepth = m_reader.Depth;
			m_reader.Read();
			while (m_reader.Depth > nDepth)
			{
				if (m_reader.NodeType != XmlNodeType.Element)
				{
					m_reader.Read();
					continue;
				}
				if (fields == null)
				{
					object key = null, item = null;
					int nItemDepth = m_reader.Depth;
					m_reader.Read();
					while (m_reader.Depth > nItemDepth)
					{
						if (m_reader.NodeType != XmlNodeType.Element)
							m_reader.Read();
						else if (m_reader.LocalName == "Key")
							key = ReadValue(null);
						else
							item = ReadValue(null);
					}
					m_reader.Read();
					if (value is IDictionary)
						((IDictionary)value).Add(key, item);
					else
						((IList)value).Add(item);
				}
				else
				{
					FieldInfo field;
					if (fields.TryGetValue(m_reader.LocalName, out field))
						field.SetValue(value, ReadValue(field.FieldType));
					else
						m_reader.Skip();
				}
			}
			m_reader.Read();
			return type.IsArray ? ((ArrayList)value).ToArray(type.GetElementType()) : value;
		}

		private static bool IsText(Type type)
		{
			return type == typeof(string) || type.IsEnum || type == typeof(Guid) || type == typeof(DateTime)
				|| type == typeof(TimeSpan) || type == typeof(byte[]) || type.IsPrimitive || type == typeof(decimal);
		}

		private static object FromText(Type type, string strText)
		{
			if (type == typeof(string)) return strText;
			if (type.IsEnum) return Enum.Parse(type, strText);
			if (type == typeof(Guid)) return new Guid(strText);
			if (type == typeof(DateTime)) return XmlConvert.ToDateTime(strText, XmlDateTimeSerializationMode.RoundtripKind);
			if (type == typeof(TimeSpan)) return XmlConvert.ToTimeSpan(strText);
			if (type == typeof(byte[])) return Convert.FromBase64String(strText);
			return Convert.ChangeType(strText, type, CultureInfo.InvariantCulture);
		}

		private static object Create(Type type)
		{
			if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(type, true);
			return FormatterServices.GetUninitializedObject(type);
		}

		private Type ResolveType(string strName)
		{
			foreach (Type known in m_arrKnownTypes)
				if (TypeName(known) == strName)
					return known;
			return Type.GetType(strName, false) ?? typeof(XmlFormatter).Assembly.GetType(strName, false);
		}

		#endregion

		private static string TypeName(Type type)
		{
			// Own types are named without their assembly, framework types by their full name.
			return type.Assembly == typeof(XmlFormatter).Assembly || type.Assembly == typeof(object).Assembly ? type.FullName : type.AssemblyQualifiedName;
		}

		private static string ElementName(FieldInfo field)
		{
			XmlElementAttribute element = (XmlElementAttribute)Attribute.GetCustomAttribute(field, typeof(XmlElementAttribute));
			return element != null && !string.IsNullOrEmpty(element.ElementName) ? element.ElementName : field.Name;
		}

		/// <summary>
		/// The stored fields of a type and its base types: instance fields that are not delegates and
		/// are not marked [XmlIgnore] or [NonSerialized].
		/// </summary>
		private static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsNotSerialized || typeof(Delegate).IsAssignableFrom(field.FieldType)
						|| Attribute.IsDefined(field, typeof(XmlIgnoreAttribute)))
						continue;
					yield return field;
				}
			}
		}
	}
}
