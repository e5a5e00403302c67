/*
 * Loads a decoded byte table from an embedded resource once, in the static constructor, and
 * returns strings from it by byte offset. GetString reads a length prefix at the offset, then
 * decodes that many bytes as UTF-16.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Security.Cryptography;

namespace Import
{
  internal sealed class StringTable
  {
    // Data
    internal static readonly
      byte[] StringData;
    static StringTable()
		{
			if (StringData == null)
			{
				// The resource name is stored as Base64 and turned into UTF-8 text before the
				// lookup.
				string s_id = "TFNFUm9hZHMk";
				byte[] resource_name = Convert.FromBase64String(s_id);
				s_id = Encoding.UTF8.GetString(resource_name, 0, resource_name.Length);

				System.IO.Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(s_id);
        StringData = ResourceDecoder.Decode(97, stream);
      }
    }

    //----------------

    internal static string GetString(int i)
		{
			int length = 0;

			// If the top bit is clear, one byte holds a length from 0 to 127. A 10 bit pattern
			// gives a 14-bit length over two bytes, e.g. 0x81 0x02 gives 258, and an 11 pattern
			// gives a 30-bit length over four bytes.
			if ((StringData[i] & 128) == 0)
			{
				length = StringData[i];
				i++;
			}
			else
			{
				if ((StringData[i] & 64) == 0)
				{
					length = (StringData[i] & ~(128)) << 8;
					length |= StringData[i + 1];
					i += 2;
				}
				else
				{
					length = (StringData[i] & ~(128 + 64)) << 24;
					length |= StringData[i + 1] << 16;
					length |= StringData[i + 2] << 8;
					length |= StringData[i + 3];
					i += 4;
				}
			}

			if (length < 1)
			{
				return (string.Empty);
			}

			// The length counts bytes, not characters. Interning returns one shared instance for
			// equal strings.
			string value = Encoding.Unicode.GetString(StringData, i, length);
			return (string.Intern(value));
		}
  }
}
