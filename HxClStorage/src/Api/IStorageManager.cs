/*
 * Declares the storage operations a client can call: listing, folder creation, file info, uploads,
 * deletes and downloads. Every call returns its result wrapped in ApiResult, and the
 * authentication object and API base URL are exposed alongside them.
 */
using PriveNex.Api;
using PriveNex.Models;
using HxClStorage.Models;
using HxClStorage.Param;

namespace HxClStorage.Api
{
    public interface IStorageManager
    {
        XP365Authentication Auth { get; }

        string ApiBaseUrl { get; }

        ApiResult<StorageLimits> StorageLimits();

        ApiResult<Response> ItemList(HxClStorage.Param.ItemList oParams);

        ApiResult<Response> FolderCreate(FolderCreate oParams);

        /// <summary>
        /// Takes the same ItemInfo form as FileInfoFull but yields a HeadResponse instead of a full
        /// Response.
        /// </summary>
        ApiResult<HeadResponse> FileInfo(ItemInfo form);

        ApiResult<Response> FileInfoFull(ItemInfo form);

        ApiResult<FileUploadResponse> UploadNoResume(UploadNoResume form);

        /// <summary>
        /// Returns the same PartialUpload type that UploadSessionInitialization yields.
        /// </summary>
        ApiResult<System.Collections.Generic.IList<HxClStorage.Models.PartialUpload>> UploadSessionListPending();

        ApiResult<HxClStorage.Models.PartialUpload> UploadSessionInitialization(UploadSessionInitializationBase form);

        ApiResult<string> UploadSessionTransfer(UploadSessionFile oParams);

        /// <summary>
        /// Finalize and abort both identify the session by a SessionIdentifier.
        /// </summary>
        ApiResult<string> UploadSessionFinalize(SessionIdentifier oParams);

        ApiResult<string> UploadSessionAbort(SessionIdentifier oParams);

        ApiResult<Response> FileDelete(FileDelete form);

        ApiResult<FileDownloadResponse> FileDownload(FileDownload form);
    }
}
