/*
 * Reads a stream laid out as one flag byte, two skipped bytes, and then either a DES-encrypted
 * payload or a plain one, and returns the payload bytes. DecryptStream writes into the single
 * static outputBuffer. For that reason, ReadDecrypted and ReadDecryptedSynchronized run it while
 * holding one lock on syncRoot. When decryption is flagged, the IV and key are read from the
 * stream itself. A key block made only of zero bytes is replaced with the executing assembly's
 * public key token.
 */
namespace Geometry
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Threading;

    internal sealed class EncryptedStreamReader
    {
        private static readonly object syncRoot;
        private static readonly MemoryStream outputBuffer;

        static EncryptedStreamReader()
        {
            outputBuffer = new MemoryStream(0);
            syncRoot = new object();
        }

        public EncryptedStreamReader()
        {
        }

        /// <summary>
        /// Takes the 16 hex digits that follow "PublicKeyToken=" (in either casing) in the
        /// assembly's full name and returns them as 8 bytes in the order they are written. It
        /// returns null when the name has no token, when the token reads as null, or when parsing
        /// throws.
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
                // 0xf skips the 15 characters of the marker text, so index lands on the first hex
                // digit.
                index += 0xf;
                if ((fullName[index] == 'n') || (fullName[index] == 'N'))
                {
                    return null;
                }
                string s = fullName.Substring(index, 0x10);
                long token = long.Parse(s, NumberStyles.HexNumber);
                // BitConverter yields the bytes low-order first on little-endian hosts; reversing
                // restores text order, e.g. "0123456789abcdef" becomes 01 23 45 67 89 ab cd ef.
                byte[] bytes = BitConverter.GetBytes(token);
                Array.Reverse(bytes);
                return bytes;
            }
            catch
            {
            }
            return null;
        }

        internal static byte[] ReadDecryptedSynchronized(Stream input)
        {
            byte[] buffer;
            object lockObject;
            // The lock is held for the whole decryption so concurrent callers never interleave
            // writes into outputBuffer.
            Monitor.Enter(lockObject = syncRoot);
            try
            {
                buffer = DecryptStream(0x61L, input);
            }
            finally
            {
                Monitor.Exit(lockObject);
            }
            return buffer;
        }

        internal static byte[] ReadDecrypted(long tag, Stream input)
        {
            return ReadDecryptedSynchronized(input);
        }

        internal static byte[] DecryptStream(long tag, Stream input)
        {
            Stream stream = input;
            MemoryStream decrypted = null;
            // The first byte is stored inverted; after flipping it, bit value 2 selects DES
            // decryption. The next two bytes are read and discarded so the stream sits at the IV.
            byte flags = (byte) input.ReadByte();
            flags = (byte) ~flags;
            for (int i = 1; i < 3; i++)
            {
                input.ReadByte();
            }
            if ((flags & 2) != 0)
            {
                DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
                byte[] iv = new byte[8];
                input.Read(iv, 0, 8);
                provider.IV = iv;
                byte[] key = new byte[8];
                input.Read(key, 0, 8);
                bool keyIsEmpty = true;
                foreach (byte value in key)
                {
                    if (value != 0)
                    {
                        keyIsEmpty = false;
                        break;
                    }
                }
                if (keyIsEmpty)
                {
                    key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                }
                provider.Key = key;
                // Rewinds the shared buffer so this call's output is written from its start.
                outputBuffer.Position = 0L;
                ICryptoTransform transform = provider.CreateDecryptor();
                int inputBlockSize = transform.InputBlockSize;
                byte[] outputBlock = new byte[transform.OutputBlockSize];
                byte[] inputBlock = new byte[transform.InputBlockSize];
                // Full blocks go through TransformBlock while more than one block remains, and
                // TransformFinalBlock takes the rest and removes padding. Example: after the 19
                // header bytes with 24 cipher bytes (Length 43), blocks at 19 and 27 are
                // transformed, then 35 + 8 is not below 43, so the final 8 bytes go to
                // TransformFinalBlock.
                int position = (int) input.Position;
                while ((position + inputBlockSize) < input.Length)
                {
                    input.Read(inputBlock, 0, inputBlockSize);
                    int written = transform.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
                    outputBuffer.Write(outputBlock, 0, written);
                    position += inputBlockSize;
                }
                input.Read(inputBlock, 0, (int) (input.Length - position));
                byte[] finalBlock = transform.TransformFinalBlock(inputBlock, 0, (int) (input.Length - position));
                outputBuffer.Write(finalBlock, 0, finalBlock.Length);
                stream = outputBuffer;
                stream.Position = 0L;
                decrypted = outputBuffer;
            }
            if (decrypted != null)
            {
                return decrypted.ToArray();
            }
            // Without the flag, everything after the three header bytes is returned unchanged.
            byte[] plain = new byte[input.Length - input.Position];
            input.Read(plain, 0, plain.Length);
            return plain;
        }
    }
}
