/*
 * Loads one embedded resource, named by a Base64-encoded string, through ResourceDecryptor in the
 * static constructor, and keeps the resulting bytes. GetString then serves strings from that array
 * by byte offset: it reads a length prefix at the offset and decodes the bytes that follow as
 * UTF-16 text. Other classes call it with fixed offsets.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace App.Layout
{
    internal sealed class StringTable
    {
        internal static readonly byte[] stringData;

        static StringTable()
        {
            if (stringData == null)
            {
                string name = "TFNFR29vZ2xlS01MJA==";
                byte[] nameBytes = Convert.FromBase64String(name);
                name = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                // A missing resource yields a null stream and the decrypt call fails; the failure
                // then surfaces as a TypeInitializationException on first use of StringTable.
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
                stringData = ResourceDecryptor.Decrypt(97L, stream);
            }
        }

        /// <summary>
        /// The offset starts a big-endian length prefix. A clear high bit means one byte (0–127);
        /// bits 10 mean two bytes carrying 14 bits; bits 11 mean four bytes carrying 30 bits. For
        /// example, prefix bytes 0x81 0x04 give (1 &lt;&lt; 8) | 4 = 260.
        /// </summary>
        internal static string GetString(int ResourceId)
        {
            int num;
            if ((StringTable.stringData[ResourceId] & 128) == 0)
            {
                num = (int)StringTable.stringData[ResourceId];
                ResourceId++;
            }
            else
            {
                if ((StringTable.stringData[ResourceId] & 64) == 0)
                {
                    num = (int)(StringTable.stringData[ResourceId] & 127) << 8;
                    num |= (int)StringTable.stringData[ResourceId + 1];
                    ResourceId += 2;
                }
                else
                {
                    num = (int)(StringTable.stringData[ResourceId] & 63) << 24;
                    num |= (int)StringTable.stringData[ResourceId + 1] << 16;
                    num |= (int)StringTable.stringData[ResourceId + 2] << 8;
                    num |= (int)StringTable.stringData[ResourceId + 3];
                    ResourceId += 4;
                }
            }
            // A zero length returns the empty string without reading any text bytes.
            if (num <= 0)
            {
                return string.Empty;
            }
            // The length counts bytes, not characters, so a length of 6 yields three UTF-16 code
            // units. Results are interned, so repeated lookups share one instance.
            string @string = Encoding.Unicode.GetString(StringTable.stringData, ResourceId, num);
            return string.Intern(@string);
        }
    }
}
