// Stand-in for the decryptor that EmbeddedStrings calls. The Geodesy string table (a manifest resource)
// is not in the repository and is not decoded, so this stand-in decodes nothing: every
// call fails, and a job that reads a hidden string stops at EmbeddedStrings' type initializer.
using System;
using System.IO;

namespace Geodesy
{
    internal static class StreamBytesReader
    {
        internal static byte[] ReadBytes(long key, Stream stream)
        {
            throw new NotSupportedException(stream == null
                ? "The Geodesy string table resource is not shipped."
                : "The Geodesy string table is not decoded.");
        }
    }
}
