using System;

namespace PriveNex.Models
{
    /// <summary>
    /// File metadata read from the x-pad-365-item-* headers of a HEAD answer.
    /// </summary>
    public class HeadResponse
    {
        public string FullName { get; set; }
        public string Extension { get; set; }
        public string MimeType { get; set; }
        public int Mime365Type { get; set; }
        public long Size { get; set; }
        public DateTime LastWriteTimeUtc { get; set; }
    }
}
