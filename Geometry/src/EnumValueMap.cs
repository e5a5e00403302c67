/*
 * Maps members of an enum to the text attached to them by StringValueAttribute, in both
 * directions, through reflection over the enum's public fields. Instance methods work on a type
 * that the constructor has checked is an enum; the static methods take the type on each call and
 * check it themselves. GetStringValue caches the attribute for each enum value in a Hashtable
 * shared by all instances. FindEnumValue rescans the fields on every call and returns the first
 * match, or null.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace Geometry
{
    public sealed class EnumValueMap
    {
        private readonly Type enumType;
        /// <summary>
        /// Rejecting non-enum types here lets later Enum.Parse and GetUnderlyingType calls assume
        /// an enum.
        /// </summary>
        public EnumValueMap(System.Type enumType)
        {
            if (!enumType.IsEnum)
            {
                throw new System.ArgumentException(string.Format(TextResources.GetText(11297), enumType));
            }
            this.enumType = enumType;
        }
        /// <summary>
        /// Keys are boxed enum values, and Enum.Equals compares type as well as number, so equal
        /// numbers from different enums stay separate. Only values that carry an attribute are ever
        /// added.
        /// </summary>
        private static readonly System.Collections.Hashtable cache = new System.Collections.Hashtable();
        public string GetValueFromName(string name)
        {
            string result;
            // Parsing ignores case. An unknown name, null input or any other exception returns
            // null, and so does a member that has no attribute.
            try
            {
                System.Enum value = (System.Enum)System.Enum.Parse(this.enumType, name, true);
                result = EnumValueMap.GetStringValue(value);
            }
            catch
            {
                return null;
            }
            return result;
        }
        public System.Array GetStringValues()
        {
            System.Collections.ArrayList values = new System.Collections.ArrayList();
            // GetFields also returns the enum's instance field value__, but that field carries no
            // attribute, so it is skipped.
            System.Reflection.FieldInfo[] fields = this.enumType.GetFields();
            for (int i = 0; i < fields.Length; i++)
            {
                System.Reflection.FieldInfo field = fields[i];
                StringValueAttribute[] attributes = ((object[])field.GetCustomAttributes(typeof(StringValueAttribute), false)) as StringValueAttribute[];
                if (attributes != null && attributes.Length > 0)
                {
                    // Only the first attribute on a field is read.
                    values.Add(attributes[0].Value);
                }
            }
            return values.ToArray();
        }
        public System.Collections.IList GetValueMap()
        {
            System.Type underlyingType = System.Enum.GetUnderlyingType(this.enumType);
            System.Collections.ArrayList entries = new System.Collections.ArrayList();
            System.Reflection.FieldInfo[] fields = this.enumType.GetFields();
            for (int i = 0; i < fields.Length; i++)
            {
                System.Reflection.FieldInfo field = fields[i];
                StringValueAttribute[] attributes = ((object[])field.GetCustomAttributes(typeof(StringValueAttribute), false)) as StringValueAttribute[];
                if (attributes != null && attributes.Length > 0)
                {
                    // The key is the member's numeric value converted to the underlying type, so a
                    // member with value 3 in a byte enum gives the byte 3; the value of the entry
                    // is the attribute text.
                    entries.Add(new System.Collections.DictionaryEntry(System.Convert.ChangeType(System.Enum.Parse(this.enumType, field.Name, true), underlyingType, System.Globalization.CultureInfo.InvariantCulture), attributes[0].Value));
                }
            }
            return entries;
        }
        public bool HasStringValue(string stringValue)
        {
            return EnumValueMap.FindEnumValue(this.enumType, stringValue) != null;
        }
        public bool HasStringValue(string stringValue, bool ignoreCase)
        {
            return EnumValueMap.FindEnumValue(this.enumType, stringValue, ignoreCase) != null;
        }
        public System.Type EnumType
        {
            get
            {
                return this.enumType;
            }
        }
        public static string GetStringValue(System.Enum value)
        {
            string result = null;
            System.Type type = ((object)value).GetType();
            // On a cache hit no reflection is done. A miss looks up the field named by the value's
            // ToString text.
            if (EnumValueMap.cache.ContainsKey(value))
            {
                result = ((StringValueAttribute)EnumValueMap.cache[value]).Value;
            }
            else
            {
                System.Reflection.FieldInfo field = type.GetField(((object)value).ToString());
                StringValueAttribute[] attributes = ((object[])field.GetCustomAttributes(typeof(StringValueAttribute), false)) as StringValueAttribute[];
                if (attributes != null && attributes.Length > 0)
                {
                    EnumValueMap.cache.Add(value, attributes[0]);
                    result = attributes[0].Value;
                }
            }
            return result;
        }
        public static object FindEnumValue(System.Type type, string stringValue)
        {
            return EnumValueMap.FindEnumValue(type, stringValue, false);
        }
        /// <summary>
        /// Without ignoreCase, the text must match exactly.
        /// </summary>
        public static object FindEnumValue(System.Type type, string stringValue, bool ignoreCase)
        {
            object result = null;
            string attributeValue = null;
            if (!type.IsEnum)
            {
                throw new System.ArgumentException(string.Format(TextResources.GetText(11297), type));
            }
            System.Reflection.FieldInfo[] fields = type.GetFields();
            for (int i = 0; i < fields.Length; i++)
            {
                System.Reflection.FieldInfo field = fields[i];
                StringValueAttribute[] attributes = ((object[])field.GetCustomAttributes(typeof(StringValueAttribute), false)) as StringValueAttribute[];
                if (attributes != null && attributes.Length > 0)
                {
                    // attributeValue is not cleared between fields, so a field without an
                    // attribute is compared against the text of the last field that had one.
                    attributeValue = attributes[0].Value;
                }
                // string.Compare uses the current culture and ignores case when ignoreCase is set.
                // The first matching field in GetFields order wins.
                if (string.Compare(attributeValue, stringValue, ignoreCase) == 0)
                {
                    // Parsing the field's name back gives a boxed value of the enum type.
                    result = System.Enum.Parse(type, field.Name, true);
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// These static forms match the instance HasStringValue methods but take the enum type as
        /// an argument.
        /// </summary>
        public static bool HasStringValue(System.Type type, string stringValue)
        {
            return EnumValueMap.FindEnumValue(type, stringValue) != null;
        }
        public static bool HasStringValue(System.Type type, string stringValue, bool ignoreCase)
        {
            return EnumValueMap.FindEnumValue(type, stringValue, ignoreCase) != null;
        }
    }
}
