namespace Ftp
{
    /// <summary>
    /// One reply line of the server: the three-digit code (0 when none arrived or it did not parse)
    /// and the text after it.
    /// </summary>
    public sealed class FtpReply
    {
        public int Code { get; set; }

        public string Message { get; set; } = "";
    }
}
