using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace HxLibToken.Utils
{
    /// <summary>
    /// The tags of a file to upload in chunks: an MD5 (lower-case hex) of the whole content and one of
    /// each ChunkSize piece, in order, so the server can check each chunk and the file it joins.
    /// </summary>
    public class HxETagComputation
    {
        /// <summary>
        /// Reads the whole stream from its start; its position is put back afterwards.
        /// </summary>
        public HxETagComputation(Stream oContent, long lChunkSize, DateTime dtLastWriteTimeUtc)
        {
            if (lChunkSize <= 0 || lChunkSize > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("lChunkSize");
            }
            ChunkSize = lChunkSize;
            LastWriteTimeUtc = dtLastWriteTimeUtc;
            SpecificEtags = new List<string>();

            long lPosition = oContent.Position;
            oContent.Position = 0;
            byte[] buffer = new byte[lChunkSize];
            using (MD5 oGlobal = MD5.Create())
            {
                int iRead;
                while ((iRead = ReadChunk(oContent, buffer)) > 0)
                {
                    using (MD5 oChunk = MD5.Create())
                    {
                        SpecificEtags.Add(ToHex(oChunk.ComputeHash(buffer, 0, iRead)));
                    }
                    oGlobal.TransformBlock(buffer, 0, iRead, null, 0);
                    TotalSize += iRead;
                }
                oGlobal.TransformFinalBlock(buffer, 0, 0);
                GlobalETag = ToHex(oGlobal.Hash);
            }
            NumOfChunks = SpecificEtags.Count;
            oContent.Position = lPosition;
        }

        public string GlobalETag { get; private set; }
        public IList<string> SpecificEtags { get; private set; }
        public long TotalSize { get; private set; }
        public DateTime LastWriteTimeUtc { get; private set; }
        public long ChunkSize { get; private set; }
        public int NumOfChunks { get; private set; }

        private static int ReadChunk(Stream oContent, byte[] buffer)
        {
            int iTotal = 0, iRead;
            while (iTotal < buffer.Length && (iRead = oContent.Read(buffer, iTotal, buffer.Length - iTotal)) > 0)
            {
                iTotal += iRead;
            }
            return iTotal;
        }

        private static string ToHex(byte[] hash)
        {
            return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
        }
    }
}
