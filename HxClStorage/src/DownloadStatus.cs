/*
 * Result of a chunked download; LibExtensions maps each value to a code and a message.
 */
namespace HxClStorage
{
    internal enum DownloadStatus
    {
        OK,
        ABORTED_BY_USER,
        ERROR_DOWNLOADING_CHUNK
    }
}
