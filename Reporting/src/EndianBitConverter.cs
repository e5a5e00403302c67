/*
 * Reads 32-bit integers and 64-bit doubles from a byte array at a given offset, with a ToggleState
 * choosing the byte order. With ToggleState.Disabled on a little-endian machine, the bytes are
 * copied and reversed so the value is read as big-endian. In every other case BitConverter reads
 * them in the machine's own order. Both methods reject a null array and an offset that leaves too
 * few bytes.
 */
using System;
using System.Linq;
using System.Text;

namespace Reporting
{
 public static class EndianBitConverter
    {
        public static Int32 ReadInt32(byte[] value, Int32 startIndex, ToggleState state)
        {
            if (value == null) throw new ArgumentNullException(EmbeddedStrings.GetString(6207));
            // Example: for a 100-byte array, startIndex 96 passes because 96 + 4 equals the
            // length, while 97 throws ArgumentException.
            if ((startIndex + 4) > value.Length) throw new ArgumentException(EmbeddedStrings.GetString(6218), EmbeddedStrings.GetString(6354));
            if (BitConverter.IsLittleEndian && (ToggleState.Disabled == state))
            {
                byte[] bytes = new byte[4] {value[startIndex],
                        value[startIndex + 1],
                        value[startIndex + 2],
                        value[startIndex + 3]};
                // Reversing a copy leaves the caller's array unchanged; bytes 00 00 27 0A at the
                // offset become 0A 27 00 00, which a little-endian BitConverter reads as 9994.
                Array.Reverse(bytes);
                return BitConverter.ToInt32(bytes, 0);
            }
            else
            {
                return BitConverter.ToInt32(value, startIndex);
            }
        }

        public static Double ReadDouble(byte[] value, Int32 startIndex, ToggleState state)
        {
            if (value == null) throw new ArgumentNullException(EmbeddedStrings.GetString(6207));
            // Same check as ReadInt32 with a width of 8, so in a 100-byte array the last accepted
            // offset is 92.
            if ((startIndex + 8) > value.Length) throw new ArgumentException(EmbeddedStrings.GetString(6375), EmbeddedStrings.GetString(6354));
            if (BitConverter.IsLittleEndian && (ToggleState.Disabled == state))
            {
                byte[] bytes = new byte[8] {value[startIndex],
                        value[startIndex + 1],
                        value[startIndex + 2],
                        value[startIndex + 3],
                        value[startIndex + 4],
                        value[startIndex + 5],
                        value[startIndex + 6],
                        value[startIndex + 7]};
                Array.Reverse(bytes);
                return BitConverter.ToDouble(bytes, 0);
            }
            else
            {
                return BitConverter.ToDouble(value, startIndex);
            }
        }
    }
}
