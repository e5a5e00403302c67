/*
 * Reads a resource stream with a three-byte header and returns its payload as a byte array,
 * DES-decrypting it when a header flag bit is set. With the flag set, the header is followed by an
 * eight-byte IV and an eight-byte key, and the rest of the stream is ciphertext. Without the flag,
 * the rest of the stream is returned as read. Decryption writes into one shared static
 * MemoryStream, so the public entry points go through DecryptSynchronized, which locks around the
 * whole body.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

namespace App.Layout
{
    internal sealed class ResourceDecryptor
    {
        private static readonly object syncObject;
        /// <summary>
        /// Shared output buffer, rewound at the start of each decryption; it may only be touched
        /// while syncObject is held.
        /// </summary>
        private static readonly MemoryStream buffer;

        static ResourceDecryptor()
        {
            buffer = new MemoryStream(0);
            syncObject = new object();
        }

        /// <summary>
        /// Parses the 16 hex digits after the PublicKeyToken= marker in the assembly's full name
        /// into eight bytes. Returns null when there is no marker, when the token starts with n or
        /// N, or when any exception is thrown while parsing.
        /// </summary>
        private static byte[] GetPublicKeyToken(Assembly assembly)
        {
            try
            {
                string fullName = assembly.FullName;
                int index = fullName.IndexOf("PublicKeyToken=");
                if (index < 0)
                {
                    index = fullName.IndexOf("publickeytoken=");
                }
                if (index < 0)
                {
                    return null;
                }
                // 15 is the length of "PublicKeyToken=", so index now points at the first token
                // character.
                index += 15;
                if (fullName[index] == 'n' || fullName[index] == 'N')
                {
                    return null;
                }
                string token = fullName.Substring(index, 16);
                long value = long.Parse(token, NumberStyles.HexNumber);
                byte[] bytes = BitConverter.GetBytes(value);
                // On a little-endian machine BitConverter yields the low byte first, so reversing
                // restores textual order; for example, "0123456789abcdef" becomes 01 23 45 67 89
                // AB CD EF.
                Array.Reverse(bytes);
                return bytes;
            }
            catch
            {
            }
            return null;
        }

        internal static byte[] DecryptSynchronized(Stream stream)
        {
            byte[] result;
            lock (syncObject)
            {
                result = DecryptBody(97L, stream);
            }
            return result;
        }

        internal static byte[] Decrypt(long seed, Stream stream)
        {
            return DecryptSynchronized(stream);
        }

        internal static byte[] DecryptBody(long seed, Stream stream)
        {
            MemoryStream memoryStream = null;
            // The first byte is inverted, and bit 1 of the result selects decryption, so an input
            // byte with bit 1 clear turns it on: 0xFD gives 0xFF02 and decrypts, while 0xFF gives
            // 0xFF00 and does not. End of stream (-1) inverts to 0 and does not decrypt.
            ushort flags = (ushort)stream.ReadByte();
            flags = (ushort)~flags;
            // The second and third header bytes are read and discarded.
            for (int i = 1; i < 3; i++)
            {
                stream.ReadByte();
            }
            if ((flags & 2) != 0)
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                byte[] iv = new byte[8];
                stream.Read(iv, 0, 8);
                des.IV = iv;
                byte[] key = new byte[8];
                stream.Read(key, 0, 8);
                // If all eight key bytes are zero, the key is taken from the executing assembly's
                // public key token instead. A null token makes the Key assignment throw.
                bool empty = true;
                foreach (byte value in key)
                {
                    if (value != 0)
                    {
                        empty = false;
                        break;
                    }
                }
                if (empty)
                {
                    key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                }
                des.Key = key;
                buffer.Position = 0L;
                ICryptoTransform transform = des.CreateDecryptor();
                int blockSize = transform.InputBlockSize;
                byte[] output = new byte[transform.OutputBlockSize];
                byte[] input = new byte[transform.InputBlockSize];
                // The stream must be seekable, because Length and Position are used. Whole blocks
                // go through TransformBlock while more than one block lies past the position. For
                // example, 40 remaining bytes go as four blocks of 8, and the final 8 go to
                // TransformFinalBlock, which removes the padding.
                int position = (int)stream.Position;
                while (position + blockSize < stream.Length)
                {
                    stream.Read(input, 0, blockSize);
                    int written = transform.TransformBlock(input, 0, blockSize, output, 0);
                    buffer.Write(output, 0, written);
                    position += blockSize;
                }
                stream.Read(input, 0, (int)(stream.Length - position));
                byte[] last = transform.TransformFinalBlock(input, 0, (int)(stream.Length - position));
                buffer.Write(last, 0, last.Length);
                buffer.Position = 0L;
                memoryStream = buffer;
            }
            if (memoryStream != null)
            {
                return memoryStream.ToArray();
            }
            byte[] data = new byte[stream.Length - stream.Position];
            stream.Read(data, 0, data.Length);
            return data;
        }
    }
}
