/*
 * Loads one manifest resource into a static byte array when the type is first initialised and
 * serves strings out of it by byte offset. Each stored string is a big-endian length prefix of
 * one, two or four bytes, followed by that many bytes of UTF-16 little-endian text. Callers must
 * pass an offset that points at a prefix.
 */
using System;
using System.Reflection;
using System.IO;
using System.Text;

namespace Geodesy
{
    internal sealed class EmbeddedStrings
    {
        internal static readonly byte[] ResourceBytes;

        static EmbeddedStrings()
        {
            if (ResourceBytes == null)
            {
                // The resource name is kept Base64-encoded and turned into a UTF-8 string before
                // lookup; GetManifestResourceStream returns null if no resource has that name.
                string resourceName = "TFNFQ29vcmRTeXMk";
                byte[] nameBytes = Convert.FromBase64String(resourceName);
                resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                ResourceBytes = StreamBytesReader.ReadBytes(97L, stream);
            }
        }

        public EmbeddedStrings()
        {
        }

        internal static string ReadPrefixedString(int offset)
        {
            int length = 0;
            // Top bit clear: a one-byte length of 0–127, e.g. 0x05 gives 5 bytes.
            if ((ResourceBytes[offset] & 0x80) == 0)
            {
                length = ResourceBytes[offset];
                offset++;
            }
            else if ((ResourceBytes[offset] & 0x40) == 0)
            {
                // Top bits 10: the mask clears bit 7 and the next byte is appended, e.g. 0x81 0x02
                // gives 0x0102 = 258.
                length = ((ResourceBytes[offset] & unchecked((int)0xff7f)) << 8);
                length |= ResourceBytes[offset + 1];
                offset += 2;
            }
            else
            {
                // Top bits 11: the mask clears bits 7 and 6, leaving a 30-bit length spread over
                // four bytes.
                length = ((ResourceBytes[offset] & unchecked((int)0xff3f)) << 24);
                length |= (ResourceBytes[offset + 1] << 16);
                length |= (ResourceBytes[offset + 2] << 8);
                length |= ResourceBytes[offset + 3];
                offset += 4;
            }

            if (length < 1)
            {
                return String.Empty;
            }

            // Length counts bytes, so a 258-byte entry decodes to 129 UTF-16 code units.
            string text = Encoding.Unicode.GetString(ResourceBytes,
                                                  offset, length);

            // Interning makes repeated reads of the same entry return one shared string instance.
            return String.Intern(text);
        }
    }
}
