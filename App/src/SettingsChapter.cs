using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace App
{
    /// <summary>
    /// A chapter of the settings file in the data folder: one XML element named after the
    /// chapter's class (ChapterName), holding its public read-write fields and properties (text, numbers, flags,
    /// enums) as attributes and its option groups as child elements. Saving one chapter keeps the others in
    /// the file; loading leaves a value that the file does not hold at its default.
    /// </summary>
    public abstract partial class SettingsChapter
    {
        private const string RootName = "Settings";

        /// <summary>The chapter's element: the name of the class that derives from
        /// SettingsChapter, so a derived record (StateReader, ClampedSaveRecord) keeps the
        /// chapter of its base.</summary>
        private string ChapterName
        {
            get
            {
                Type type = this.GetType();
                while (type.BaseType != typeof(SettingsChapter))
                {
                    type = type.BaseType;
                }
                return type.Name;
            }
        }

        /// <summary>Writes this chapter into the settings file at path.</summary>
        public void Save(string path)
        {
            XmlDocument document = ReadDocument(path);
            XmlElement root = document.DocumentElement;
            if (root == null)
            {
                root = document.CreateElement(RootName);
                document.AppendChild(root);
            }
            XmlElement old = root[this.ChapterName];
            XmlElement element = document.CreateElement(this.ChapterName);
            WriteValues(element, this, new System.Collections.ArrayList());
            if (old != null)
            {
                root.ReplaceChild(element, old);
            }
            else
            {
                root.AppendChild(element);
            }
            document.Save(path);
        }

        /// <summary>Reads this chapter from the settings file at path; false when the file or
        /// the chapter is not there, which leaves every value as it was.</summary>
        public bool Load(string path)
        {
            XmlElement root = ReadDocument(path).DocumentElement;
            XmlElement element = root == null ? null : root[this.ChapterName];
            if (element == null)
            {
                return false;
            }
            ReadValues(element, this);
            return true;
        }

        /// <summary>A missing or unreadable file gives an empty document, so a damaged settings
        /// file starts the program with its defaults instead of stopping it.</summary>
        private static XmlDocument ReadDocument(string path)
        {
            XmlDocument document = new XmlDocument();
            if (File.Exists(path))
            {
                try
                {
                    document.Load(path);
                }
                catch (XmlException ex)
                {
                    Logger.Write(path + DisplayMetrics.ErrorSeparator + ex.Message);
                    document = new XmlDocument();
                }
            }
            return document;
        }

        private static bool IsValue(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
        }

        /// <summary>Option groups are the chapter's own classes (not controls or drawing
        /// objects), reached through read-only or read-write properties.</summary>
        private static bool IsGroup(Type type)
        {
            return type.IsClass && type.Namespace == typeof(SettingsChapter).Namespace && !typeof(System.ComponentModel.Component).IsAssignableFrom(type);
        }

        /// <summary>The public fields and readable, unindexed properties of owner, less those
        /// marked XmlIgnore (other names of a value, and state that is not a setting).</summary>
        private static System.Collections.Generic.List<MemberInfo> Members(object owner)
        {
            System.Collections.Generic.List<MemberInfo> members = new System.Collections.Generic.List<MemberInfo>();
            foreach (MemberInfo member in owner.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                PropertyInfo property = member as PropertyInfo;
                if (member.IsDefined(typeof(System.Xml.Serialization.XmlIgnoreAttribute), true))
                {
                    continue;
                }
                if (member is FieldInfo || (property != null && property.CanRead && property.GetIndexParameters().Length == 0))
                {
                    members.Add(member);
                }
            }
            return members;
        }

        private static Type TypeOf(MemberInfo member)
        {
            PropertyInfo property = member as PropertyInfo;
            return property != null ? property.PropertyType : ((FieldInfo)member).FieldType;
        }

        private static bool CanWrite(MemberInfo member)
        {
            PropertyInfo property = member as PropertyInfo;
            return property != null ? property.CanWrite : !((FieldInfo)member).IsInitOnly;
        }

        private static object GetValue(MemberInfo member, object owner)
        {
            PropertyInfo property = member as PropertyInfo;
            return property != null ? property.GetValue(owner, null) : ((FieldInfo)member).GetValue(owner);
        }

        private static void SetValue(MemberInfo member, object owner, object value)
        {
            PropertyInfo property = member as PropertyInfo;
            if (property != null)
            {
                property.SetValue(owner, value, null);
            }
            else
            {
                ((FieldInfo)member).SetValue(owner, value);
            }
        }

        private static void WriteValues(XmlElement element, object owner, System.Collections.ArrayList written)
        {
            foreach (MemberInfo member in Members(owner))
            {
                Type type = TypeOf(member);
                if (IsValue(type) && CanWrite(member))
                {
                    object value = GetValue(member, owner);
                    if (value != null)
                    {
                        element.SetAttribute(member.Name, Convert.ToString(value, CultureInfo.InvariantCulture));
                    }
                }
                else if (IsGroup(type))
                {
                    object group = GetValue(member, owner);
                    // A group reached under several names is written once, under the first.
                    if (group != null && group != owner && !written.Contains(group))
                    {
                        written.Add(group);
                        XmlElement child = element.OwnerDocument.CreateElement(member.Name);
                        WriteValues(child, group, written);
                        element.AppendChild(child);
                    }
                }
            }
        }

        private static void ReadValues(XmlElement element, object owner)
        {
            foreach (MemberInfo member in Members(owner))
            {
                Type type = TypeOf(member);
                if (IsValue(type) && CanWrite(member))
                {
                    XmlAttribute attribute = element.Attributes[member.Name];
                    if (attribute != null)
                    {
                        try
                        {
                            SetValue(member, owner, ParseValue(type, attribute.Value));
                        }
                        catch (FormatException)
                        {
                            // A value edited into something unreadable keeps its default.
                        }
                        catch (ArgumentException)
                        {
                        }
                        catch (OverflowException)
                        {
                        }
                    }
                }
                else if (IsGroup(type))
                {
                    XmlElement child = element[member.Name];
                    object group = GetValue(member, owner);
                    if (child != null && group != null && group != owner)
                    {
                        ReadValues(child, group);
                    }
                }
            }
        }

        private static object ParseValue(Type type, string text)
        {
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
