/*
 * Sealed exception type that outside code can catch, but only this assembly can construct, since
 * both constructors are internal.
 */
namespace Ftp
{
    public sealed class ProcessingException : System.Exception
    {
        internal
        ProcessingException(
            string message) :
            base(message)
        {
        }

        /// <summary>
        /// Keeps the underlying failure reachable through InnerException.
        /// </summary>
        internal
        ProcessingException(
            string message,
            System.Exception innerException) :
            base(message, innerException)
        {
        }
    }
}
