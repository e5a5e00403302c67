/*
 * Attribute that holds one fixed string. EnumValueMap reads it through reflection to tie text to
 * enum members.
 */
using System;

namespace Geometry
{
    public sealed class StringValueAttribute : System.Attribute
    {
        private readonly string value;
        public StringValueAttribute(string value)
        {
            this.value = value;
        }
        public string Value
        {
            get
            {
                return this.value;
            }
        }
    }
}
