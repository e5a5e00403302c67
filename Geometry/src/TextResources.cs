/*
 * On first use, loads a named manifest resource through EncryptedStreamReader into a byte table;
 * the resource name is kept base64-encoded and turned back into UTF-8 text. GetText then reads
 * length-prefixed UTF-16 strings from that table by byte offset.
 */
namespace Geometry
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;

    internal sealed class TextResources
    {
        internal static readonly byte[] stringTable;
		
        static TextResources()
        {
            if (stringTable == null)
            {
                string s = "TFNFRHhmJA==";
                byte[] bytes = Convert.FromBase64String(s);
                s = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(s);
                stringTable = EncryptedStreamReader.ReadDecrypted(0x61L, manifestResourceStream);
            }
        }

        public TextResources()
        {
        }

        /// <summary>
        /// index is a byte offset to a big-endian length prefix. A clear top bit means one byte (0
        /// to 127). Top bits 10 mean two bytes with the top bit masked off, and top bits 11 mean
        /// four bytes with the top two bits masked off. E.g. 0x81 0x02 gives 0x102, that is 258.
        /// The length counts bytes, so it is twice the number of characters.
        /// </summary>
        internal static string GetText(int index)
        {
            int length;
            if ((stringTable[index] & 0x80) == 0)
            {
                length = stringTable[index];
                index++;
            }
            else if ((stringTable[index] & 0x40) == 0)
            {
                length = (int) ((stringTable[index] & 0xffffff7f) << 8);
                length |= stringTable[index + 1];
                index += 2;
            }
            else
            {
                length = (int) ((stringTable[index] & 0xffffff3f) << 0x18);
                length |= stringTable[index + 1] << 0x10;
                length |= stringTable[index + 2] << 8;
                length |= stringTable[index + 3];
                index += 4;
            }

            if (length == 0)
                return "";

            string s = Encoding.Unicode.GetString(stringTable, index, length);
            // Interning makes repeated lookups of the same entry share one string instance.
            return string.Intern(s);
        }
    }
}
