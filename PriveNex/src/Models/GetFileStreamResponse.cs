using System.Net;

namespace PriveNex.Models
{
    /// <summary>
    /// Outcome of one ranged GET written to a stream.
    /// </summary>
    public class GetFileStreamResponse
    {
        public bool Status { get; set; }
        public HttpStatusCode HttpStatus { get; set; }
        public string FileName { get; set; }
        public long TotalRead { get; set; }
    }
}
