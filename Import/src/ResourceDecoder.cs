/*
 * Turns an embedded resource stream into a byte array, decrypting it with DES when its header asks
 * for it. The first byte is inverted to give a format value, and the next two bytes are skipped.
 * If bit 2 of the format is set, an 8-byte IV and an 8-byte key follow; a key of all zero bytes is
 * replaced by the executing assembly's public key token. Decrypted output goes into a shared
 * static MemoryStream, so Decode and DecodeSynchronized hold a lock on syncRoot while DecodeStream
 * runs.
 */
using System;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Security.Cryptography;

namespace Import
{
	internal sealed class ResourceDecoder
	{
		private static readonly Object syncRoot;
		private static readonly int bufferCapacity;
		private static readonly int bufferMinimum;
		private static readonly MemoryStream decryptBuffer;
		private static readonly MemoryStream spareBuffer;
		private static readonly byte flags;

		static ResourceDecoder()
		{
			decryptBuffer = null;
			spareBuffer = null;

			bufferCapacity = Int32.MaxValue;
			bufferMinimum = Int32.MinValue;

			decryptBuffer = new MemoryStream(0);
			spareBuffer = new MemoryStream(0);

			syncRoot = new Object();
		}

    /// <summary>
    /// Returns the text of FullName before the first comma, which is the whole string when there is
    /// no comma.
    /// </summary>
    private static string GetAssemblyName(System.Reflection.Assembly a)
    {
      string s = a.FullName;
      int i = s.IndexOf(',');
      if (i >= 0)
      {
        s = s.Substring(0, i);
      }
      return (s);
    }

    /// <summary>
    /// Parses the 16 hex digits after the token label into a long and reverses the bytes
    /// BitConverter gives, so that on little-endian machines they follow the written digit order.
    /// Returns null if the token is absent, reads as null, or fails to parse.
    /// </summary>
    private static byte[] GetPublicKeyToken(Assembly a)
		{
			try
			{
				string s = a.FullName;

				int idx = s.IndexOf("PublicKeyToken=");
				if (idx < 0)
				{	// lower case version
					idx = s.IndexOf("publickeytoken=");
				}
				if (idx < 0)
				{	// Key is not present, not signed.
					return (null);
				}

				idx += 15;

				if (s[idx] == 'n' || s[idx] == 'N') {
					return (null);
				}

				string sk = s.Substring(idx, 16);
				long ltk = Int64.Parse(sk, NumberStyles.HexNumber);

				byte[] k = BitConverter.GetBytes(ltk);
				Array.Reverse(k);

				return (k);
			}
			catch {}

			return null;
		}

		internal static byte[] DecodeSynchronized(Stream a)
		{
			byte[] r;
			lock (syncRoot)
			{
        r = DecodeStream(97, a);
      }
			return r;
		}

		internal static byte[] Decode(long a, Stream b)
		{
			return DecodeSynchronized(b);
		}

		internal static byte[] DecodeStream(long a, Stream x)
		{
			Stream s = x;

			MemoryStream vms = null;

			// The format byte is stored inverted.
			UInt16 format = (UInt16)x.ReadByte();
			format = (UInt16)~format;

			for (int i = 1; i < 3; i++)
			{
        int skipped = x.ReadByte();
      }

      if ((format & 2) != 0)
			{
        // DES Key and decrypt
        DESCryptoServiceProvider des
          = new DESCryptoServiceProvider();
				byte[] iv = new byte[8];

				int n1 = x.Read(iv, 0, 8);
				des.IV = iv;

				byte[] k = new byte[8];
				int n2 = x.Read(k, 0, 8);

				bool fg = true;
				for (int i = 0; i < k.Length; i++)
				{
					if (k[i] != 0)
					{
						fg = false;
						break;
					}
				}
				if (fg)
				{
					k = GetPublicKeyToken(Assembly.GetExecutingAssembly());
				}

				des.Key = k;

				if (decryptBuffer == null)
				{
					if (bufferCapacity == Int32.MaxValue)
					{
						decryptBuffer.Capacity = (int)x.Length;
					}
					else
					{
						decryptBuffer.Capacity = bufferCapacity;
					}
				}

				// The buffer is shared between calls, so writing restarts at position 0.
				decryptBuffer.Position = 0;

        int inSize, outSize;
				ICryptoTransform dec = des.CreateDecryptor();
				{
					inSize = dec.InputBlockSize;
					outSize = dec.OutputBlockSize;

					byte[] outb = new byte[dec.OutputBlockSize];
					byte[] inb = new byte[dec.InputBlockSize];

					int n = (int)x.Position;
          int outCount;
					// Whole blocks are transformed only while more than one block remains, so the
					// final block always reaches TransformFinalBlock, which removes the padding.
					// Example: with a 40-byte stream and the position at 19 after the header,
					// blocks are read at 19 and 27, and the last 5 bytes go to the final call.
					while (n + inSize < x.Length)
					{
						int ret = x.Read(inb, 0, inSize);
						outCount = dec.TransformBlock(inb, 0, inSize, outb, 0);

						decryptBuffer.Write(outb, 0, outCount);
						n += inSize;
					}
          outSize = x.Read(inb, 0, 
            (int)(x.Length - n));
					byte[] inpy = dec.TransformFinalBlock(
						inb, 0, (int)(x.Length-n));
					decryptBuffer.Write(inpy, 
            0, inpy.Length);

					s = decryptBuffer;
					s.Position = 0;
					vms = decryptBuffer;
				}
			}

			if (vms != null)
			{
				return vms.ToArray();
			}
      else
			{
				// When unencrypted, the rest of the stream after the three header bytes is
				// returned as-is.
				byte[] pb = new byte[x.Length - x.Position];
        int read 
          = x.Read(pb, 0, pb.Length);
        return (pb);
			}
		}
	}
}
