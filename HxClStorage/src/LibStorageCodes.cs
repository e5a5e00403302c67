using PriveNex;

namespace HxClStorage
{
    /// <summary>
    /// Error codes for storage operations, extending the core codes. The -11000 range is used for
    /// downloads and -11100 for the shared area.
    /// </summary>
    public class LibStorageCodes : LibCoreCodes
    {
        // <summary> 
        // Requested download already exists on the destination directory.
        // </summary>
        public const short DWNL_DESTINATION_FILE_EXISTS = -11000;
        // <summary> 
        // See the code value!
        // </summary>
        public const string DWNL_DESTINATION_FILE_EXISTS_STR = "Download aborted, destination file already exists.";

        // <summary> 
        // Remote file was changed after last downloaded attemp
        // </summary>
        public const short DWNL_REMOTE_FILE_CHANGED = -11001;
        // <summary> 
        // See the code value!
        // </summary>
        public const string DWNL_REMOTE_FILE_CHANGED_STR = "Resume aborted, the remote file has changed on the server since the last attempt to download.";

        // <summary> 
        // Unable to download a chunk of the file
        // </summary>
        public const short DWNL_ERROR_DURING_CHUNK_DOWNLOAD = -11002;
        // <summary> 
        // See the code value!
        // </summary>
        public const string DWNL_ERROR_DURING_CHUNK_DOWNLOAD_STR = "Error during the download of a chunk";

        // <summary> 
        // Shared manager not initialized
        // </summary>
        public const short SHR_NOT_INITIALIZED = -11100;
        // <summary> 
        // See the code value!
        // </summary>
        public const string SHR_NOT_INITIALIZED_STR = "Shared manager not initialized";

        // <summary> 
        // Request is not related to shared area
        // </summary>
        public const short SHR_NOT_RELATED = -11101;
        // <summary> 
        // See the code value!
        // </summary>
        public const string SHR_NOT_RELATED_STR = "The request is not related to the shared area";

        // <summary> 
        // Request folder can not be deleted
        // </summary>
        public const short SHR_NOT_DELETABLE = -11102;
        // <summary> 
        // See the code value!
        // </summary>
        public const string SHR_NOT_DELETABLE_STR = "The request folder can not be deleted";

    }
}
