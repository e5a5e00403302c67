using System;

namespace PriveNex
{
    /// <summary>
    /// Base of the libraries' error-code tables (see HxClStorage.LibStorageCodes).
    /// </summary>
    public class LibCoreCodes
    {
    }

    public static class LibCoreConstants
    {
        /// <summary>
        /// Start of Unix time, the zero of the mtime values sent to the server.
        /// </summary>
        public static readonly DateTime UNIX_ZERO_TIME = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc );
    }
}
