/*
 * Maps each DownloadStatus to the code and message stored in an ApiResult. The code 1 for
 * ABORTED_BY_USER is the value FileDownload checks to treat a result as cancellation.
 */
namespace HxClStorage
{
    internal static class LibExtensions
    {
        internal static int ToCode(this DownloadStatus status)
        {
            switch (status)
            {
                case DownloadStatus.OK:
                    return 0;

                case DownloadStatus.ABORTED_BY_USER:
                    return 1;

                case DownloadStatus.ERROR_DOWNLOADING_CHUNK:
                    return -11002;
            }
            // Only an enum value outside the three declared members reaches this fallback.
            return -10003;
        }

        internal static string ToMessage(this DownloadStatus status)
        {
            switch (status)
            {
                case DownloadStatus.OK:
                    return "";

                case DownloadStatus.ABORTED_BY_USER:
                    return "Cancellation requested";

                case DownloadStatus.ERROR_DOWNLOADING_CHUNK:
                    return "Error during the download of a chunk";
            }
            return "Unknown";
        }
    }
}
