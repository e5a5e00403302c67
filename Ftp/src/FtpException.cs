namespace Ftp
{
    /// <summary>
    /// A reply the client did not expect, or a data connection it could not set up.
    /// </summary>
    public sealed class FtpException : System.Exception
    {
        public FtpException(string message) : base(message)
        {
        }
    }
}
