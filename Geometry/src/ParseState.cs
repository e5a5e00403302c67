namespace Geometry
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// What a load keeps of the file besides the drawing model: the header variables, each with
    /// the group-code and value pairs that followed its name, in file order.
    /// </summary>
    internal sealed class ParseState
    {
        private readonly List<KeyValuePair<string, List<IndexedLabel>>> variables = new List<KeyValuePair<string, List<IndexedLabel>>>();

        public List<KeyValuePair<string, List<IndexedLabel>>> Variables => this.variables;
    }

    /// <summary>
    /// The group code that the value of each known header variable carries. The variable names
    /// are text of the exchange format that the first commit never gives, neither plainly nor as
    /// a TextResources offset, so the table holds none and FindValue finds no variable.
    /// </summary>
    internal static class KeywordTable
    {
        public static readonly Dictionary<string, int> Codes = new Dictionary<string, int>();
    }

    /// <summary>
    /// Looks at the start of a stream before it is read as text.
    /// </summary>
    internal static class EncodingDetector
    {
        /// <summary>
        /// Returns the encoding its byte-order mark names (UTF-8 without one) and rewinds the
        /// stream; a NUL byte among the first 256 bytes marks a binary file, which is refused
        /// with InvalidDataException.
        /// </summary>
        public static Encoding Detect(Stream stream)
        {
            long start = stream.Position;
            byte[] head = new byte[256];
            int count = stream.Read(head, 0, head.Length);
            stream.Position = start;
            if (count >= 2 && ((head[0] == 0xff && head[1] == 0xfe) || (head[0] == 0xfe && head[1] == 0xff)))
            {
                return head[0] == 0xff ? Encoding.Unicode : Encoding.BigEndianUnicode;
            }
            if (Array.IndexOf(head, (byte)0, 0, count) >= 0)
            {
                throw new InvalidDataException();
            }
            return Encoding.UTF8;
        }
    }

    /// <summary>
    /// A group code in a place where it is not allowed, such as extended data outside an
    /// application group.
    /// </summary>
    public class ModelParseException : Exception
    {
        public ModelParseException(int code, string value, string message) : base(message)
        {
            this.Code = code;
            this.Value = value;
        }

        public int Code { get; }
        public string Value { get; }
    }

    /// <summary>
    /// A record that ends before its required parts.
    /// </summary>
    public class ParseException : Exception
    {
        public ParseException(string name, string message) : base(message)
        {
            this.Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// A stream that cannot be read as a drawing, or a count that does not fit the values.
    /// </summary>
    public class ConfigException : Exception
    {
        public ConfigException(string message) : base(message)
        {
        }

        public ConfigException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A section name the reader does not know.
    /// </summary>
    public class UnknownDirectiveException : ParseException
    {
        public UnknownDirectiveException(string name, string message) : base(name, message)
        {
        }
    }

    /// <summary>
    /// A header variable followed by a value of another group code than it must have.
    /// </summary>
    public class TokenMismatchException : ParseException
    {
        public TokenMismatchException(string name, string message) : base(name, message)
        {
        }
    }
}
