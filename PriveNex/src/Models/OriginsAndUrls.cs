namespace PriveNex.Models
{
    /// <summary>
    /// The service addresses taken from the authentication.
    /// </summary>
    public class OriginsAndUrls
    {
        public string APIPrivateOrigin { get; set; }
        public string APIPublicOrigin { get; set; }
        public string SignalRHubEvents { get; set; }
        public string SignalRHubChat { get; set; }
        public string SignalRHubMessageSession { get; set; }
    }
}
