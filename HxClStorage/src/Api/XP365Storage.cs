/*
 * Client for a remote storage HTTP API that turns each call into a request on a path built from
 * the relative constants below and sends it, with ApiBaseUrl, through a request helper of
 * BaseManager. Methods that need a name, hash or valid form return a client error before any
 * request is sent. Several listing calls receive an ElFinder wrapper and hand back only its
 * Content, keeping the status fields. The UploadSession methods all address the file/upl/ path.
 * FileDownload reads the file's metadata with a HEAD request, prepares the destination, and then
 * WriteOnStream fetches the byte range in 8 MiB chunks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PriveNex.Api.Base;
using HxClStorage.Callbacks;
using HxClStorage.Models;
using HxClStorage.Param;
using PriveNex.Models;
using PriveNex.FakeSystem;
using PriveNex.Callbacks;
using PriveNex.Api;

namespace HxClStorage.Api
{
    /// <summary>
    /// Holds no state of its own beyond ApiBaseUrl; authentication lives in BaseManager and is
    /// exposed again through IStorageManager.Auth.
    /// </summary>
    public class XP365Storage : BaseManager, IStorageManager
    {
        /// <summary>
        /// These are relative paths appended to ApiBaseUrl; the trailing slash on the folder, file
        /// and upload paths lets an id, hash or chunk number be appended directly, e.g.
        /// "/stg/v1/file/" + hash.
        /// </summary>
        private const string PATH_INFO_SPACE_API = "/stg/v1/info/space";
        private const string PATH_FOLDER_API = "/stg/v1/folder/";
        private const string PATH_FILE_API = "/stg/v1/file/";
        private const string PATH_FILE_UPLOAD_API = "/stg/v1/file/upl/";

        public string ApiBaseUrl { get; private set; }

        public XP365Storage(XP365Authentication auth) : base(auth)
        {
            // A null or empty ApiPrivateOrigin becomes an empty string, so every request is then
            // built on an empty base.
            this.ApiBaseUrl = string.IsNullOrEmpty(auth.ApiPrivateOrigin) ? "" : auth.ApiPrivateOrigin;
        }

        public ApiResult<StorageLimits> StorageLimits()
        {
            return this.DoGET<StorageLimits>(this.ApiBaseUrl, PATH_INFO_SPACE_API);
        }


        public ApiResult<Response> ItemList()
        {
            return this.ItemList(null);
        }

        public ApiResult<Response> ItemList(ItemList oParams)
        {
            // A null oParams or an empty PathId requests "/stg/v1/folder/" with nothing appended.
            string str = (oParams == null || string.IsNullOrEmpty(oParams.PathId)) ? "" : oParams.PathId;
            ApiResult<ElFinder> dget = this.DoGET<ElFinder>(this.ApiBaseUrl, string.Format("{0}{1}", PATH_FOLDER_API, str));
            // Copies the status fields and unwraps the ElFinder payload; Pld is read only when Err
            // is false, so an error result carries a null payload.
            return new ApiResult<Response> {
                Err = dget.Err,
                Http = dget.Http,
                Cod = dget.Cod,
                Msg = dget.Msg,
                Pld = dget.Err ? null : dget.Pld.Content
            };
        }

        public ApiResult<FolderTreeContentSummary> ItemTree()
        {
            return this.ItemTree(null);
        }

        public ApiResult<FolderTreeContentSummary> ItemTree(ItemList oParams)
        {
            // Without a PathId the request goes to "/stg/v1/folder/tree/"; otherwise the id is
            // appended after tree/.
            if (oParams == null || string.IsNullOrEmpty(oParams.PathId))
            {
                return this.DoGET<FolderTreeContentSummary>(this.ApiBaseUrl, string.Format("{0}tree/", PATH_FOLDER_API));
            }
            return this.DoGET<FolderTreeContentSummary>(this.ApiBaseUrl, string.Format("{0}tree/{1}", PATH_FOLDER_API, oParams.PathId));
        }

        public ApiResult<Response> FolderCreate(FolderCreate oParams)
        {
            if (oParams == null || string.IsNullOrEmpty(oParams.Name))
            {
                // -10001 is the client code for missing required input, here a null request or
                // empty Name, returned without contacting the server.
                return ApiResultFactory.ErrorClient<Response>(-10001, "Invalid parameters");
            }
            // A null or empty ParentId formats as nothing, so the POST then targets
            // "/stg/v1/folder/" itself.
            ApiResult<ElFinder> dpost = this.DoPOST<ElFinder>(this.ApiBaseUrl, string.Format("{0}{1}", PATH_FOLDER_API, oParams.ParentId), oParams.Form());
            return new ApiResult<Response> {
                Err = dpost.Err,
                Http = dpost.Http,
                Cod = dpost.Cod,
                Msg = dpost.Msg,
                Pld = dpost.Err ? null : dpost.Pld.Content
            };
        }

        public ApiResult<HeadResponse> FileInfo(ItemInfo oParams)
        {
            if (oParams == null || string.IsNullOrEmpty(oParams.Hash))
            {
                return ApiResultFactory.ErrorClient<HeadResponse>(-10001, "Invalid parameters");
            }
            // HEAD returns only metadata as a HeadResponse; FileDownload relies on it for the
            // size, the last write time and the full name.
            return this.DoHEAD(this.ApiBaseUrl, string.Format("{0}{1}", PATH_FILE_API, oParams.Hash));
        }

        public ApiResult<Response> FileInfoFull(ItemInfo oParams)
        {
            if (oParams == null || string.IsNullOrEmpty(oParams.Hash))
            {
                return ApiResultFactory.ErrorClient<Response>(-10001, "Invalid parameters");
            }
            // OPTIONS on the same file path returns the fuller ElFinder form, unwrapped the same
            // way as in ItemList.
            ApiResult<ElFinder> doptions = this.DoOPTIONS<ElFinder>(this.ApiBaseUrl, string.Format("{0}{1}", PATH_FILE_API, oParams.Hash));
            return new ApiResult<Response> {
                Err = doptions.Err,
                Http = doptions.Http,
                Cod = doptions.Cod,
                Msg = doptions.Msg,
                Pld = doptions.Err ? null : doptions.Pld.Content
            };
        }

        public ApiResult<FileUploadResponse> UploadNoResume(UploadNoResume oParams)
        {
            if (oParams == null || !oParams.IsValidForm())
            {
                return ApiResultFactory.ErrorClient<FileUploadResponse>(-10001, "Invalid parameters");
            }
            // The whole content goes in a single POST to the file path, with the name, form
            // fields, callback and token passed through as they stand.
            return this.DoPOSTFile<FileUploadResponse>(this.ApiBaseUrl, PATH_FILE_API, oParams.Content, 1, -1, oParams.Name, oParams.Form(), oParams.UploadCallback, oParams.CancellationToken, true, null, null);
        }

        public ApiResult<IList<PartialUpload>> UploadSessionListPending()
        {
            return this.DoGET<IList<PartialUpload>>(this.ApiBaseUrl, PATH_FILE_UPLOAD_API);
        }

        public ApiResult<PartialUpload> UploadSessionInitialization(UploadSessionInitializationBase oParams)
        {
            if (oParams == null || !oParams.IsValidForm())
            {
                return ApiResultFactory.ErrorClient<PartialUpload>(-10001, "Invalid parameters");
            }
            // PUT is tried first. Only a 404 triggers the POST fallback; any other PUT failure, or
            // a success, is returned unchanged.
            ApiResult<PartialUpload> dput = this.DoPUT<PartialUpload>(this.ApiBaseUrl, PATH_FILE_UPLOAD_API, oParams.Form());
            if (dput.Err && (dput.Http == System.Net.HttpStatusCode.NotFound))
            {
                ApiResult<string> dpost = this.DoPOST<string>(this.ApiBaseUrl, PATH_FILE_UPLOAD_API, oParams.Form());
                if (dpost.Err)
                {
                    return new ApiResult<PartialUpload> { Err = true, Http = dpost.Http, Cod = dpost.Cod, Msg = dpost.Msg };
                }
                // The POST answers with a bare string, which becomes the Guid of a PartialUpload
                // marked IsNew; this result sets no Http or Cod.
                PartialUpload pld = new PartialUpload();
                pld.IsNew = true;
                pld.Guid = dpost.Pld;
                return new ApiResult<PartialUpload> { Err = false, Pld = pld };
            }
            return dput;
        }

        public ApiResult<string> UploadSessionTransfer(UploadSessionFile oParams)
        {
            if (oParams == null || !oParams.IsValidForm())
            {
                return ApiResultFactory.ErrorClient<string>(-10001, "Invalid parameters");
            }
            HxLibToken.Utils.HxETagComputation fileTags = oParams.FileTags;
            // num is the 1-based chunk number, used in the URL, in the chunk name and in the
            // failure payload.
            int num = 1;
            // When MissingChunks lists chunks, dataOffset starts past every chunk not listed: with
            // NumOfChunks 10, 3 missing and ChunkSize 4 MiB, it starts at 7 × 4 = 28 MiB.
            long dataOffset = (oParams.MissingChunks != null) && (oParams.MissingChunks.Count > 0) ? ((fileTags.NumOfChunks - oParams.MissingChunks.Count) * fileTags.ChunkSize) : 0L;
            IList<KeyValuePair<string, string>> list = oParams.Form();
            // Started is raised once before the first chunk; the error and cancellation returns
            // below exit without raising Finished.
            if (oParams.UploadCallback != null)
            {
                oParams.UploadCallback.Started();
            }
            long num3 = oParams.Content.Length;
            while (true)
            {
                // This is the start offset of chunk num; once it reaches the content length, every
                // chunk has been handled. With 10 MiB of content and 4 MiB chunks, the starts are
                // 0, 4 and 8 MiB, and 12 MiB ends the loop.
                long num4 = (num - 1) * fileTags.ChunkSize;
                if (num3 <= num4)
                {
                    break;
                }
                if ((oParams.CancellationToken != null) && oParams.CancellationToken.IsCancellationRequested)
                {
                    // Cancellation is checked before each chunk and reported with the
                    // ABORTED_BY_USER code 1 and its message.
                    return ApiResultFactory.ErrorClient<string>(DownloadStatus.ABORTED_BY_USER.ToCode(), DownloadStatus.ABORTED_BY_USER.ToMessage());
                }
                // With a MissingChunks list, only the chunks named in it are sent. The others are
                // skipped by moving the stream to the next chunk's start, without advancing
                // dataOffset, whose starting value already counts them.
                if ((oParams.MissingChunks != null) && (oParams.MissingChunks.Count > 0))
                {
                    bool flag = false;
                    foreach (int num5 in oParams.MissingChunks)
                    {
                        if (num5 == num)
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        long num12 = num * fileTags.ChunkSize;
                        // A skipped chunk that reaches past the end of the content was the last
                        // one, so the loop stops.
                        if (num3 < num12)
                        {
                            break;
                        }
                        num++;
                        oParams.Content.Position = num12;
                        continue;
                    }
                }
                // The last chunk may be short: with 10 MiB of content and 4 MiB chunks, chunk 3
                // starts at 8 MiB and sends 2 MiB.
                long byteCount = fileTags.ChunkSize;
                long num8 = num3 - num4;
                if (byteCount > num8)
                {
                    byteCount = num8;
                }
                // Each chunk is a PUT to "/stg/v1/file/upl/{num}" named "chunk-{num}", sent with
                // the same form fields, the running dataOffset and TotalSize.
                ApiResult<string> dputFile = this.DoPUTFile<string>(this.ApiBaseUrl, string.Format("{0}{1}", PATH_FILE_UPLOAD_API, num), oParams.Content, num, (int) byteCount, string.Format("chunk-{0}", num), list, oParams.UploadCallback, oParams.CancellationToken, false, dataOffset, fileTags.TotalSize);
                if (dputFile.Err)
                {
                    // Pld carries the number of the failed chunk as text, e.g. "3", alongside the
                    // error fields.
                    return new ApiResult<string> { Err = dputFile.Err, Cod = dputFile.Cod, Http = dputFile.Http, Msg = dputFile.Msg, Pld = num.ToString() };
                }
                dataOffset += fileTags.ChunkSize;
                num++;
            }
            if (oParams.UploadCallback != null)
            {
                oParams.UploadCallback.Finished();
            }
            return ApiResultFactory.Ok<string>();
        }

        public ApiResult<string> UploadSessionFinalize(SessionIdentifier oParams)
        {
            if (oParams == null || !oParams.IsValidForm())
            {
                return ApiResultFactory.ErrorClient<string>(-10001, "Invalid parameters");
            }
            // Finalize sends the session form as a PATCH to the upload path.
            return this.DoPATCH<string>(this.ApiBaseUrl, PATH_FILE_UPLOAD_API, oParams.Form());
        }

        public ApiResult<string> UploadSessionAbort(SessionIdentifier oParams)
        {
            if (oParams == null || !oParams.IsValidForm())
            {
                return ApiResultFactory.ErrorClient<string>(-10001, "Invalid parameters");
            }
            // The session Guid goes into the path as the Base64 of its UTF-8 bytes, not as plain
            // text.
            string encodedParams = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(oParams.Guid));
            return this.DoDELETE<string>(this.ApiBaseUrl, string.Format("{0}{1}", PATH_FILE_UPLOAD_API, encodedParams));
        }

        public ApiResult<Response> FileDelete(FileDelete oParams)
        {
            if (oParams == null || string.IsNullOrEmpty(oParams.Hash))
            {
                return ApiResultFactory.ErrorClient<Response>(-10001, "Invalid parameters");
            }
            // Unlike ItemList, the DELETE result is deserialized straight into Response, with no
            // ElFinder unwrap.
            return this.DoDELETE<Response>(this.ApiBaseUrl, string.Format("{0}{1}", PATH_FILE_API, oParams.Hash));
        }

        public ApiResult<FileDownloadResponse> FileDownload(FileDownload oParams)
        {
            ApiResult<FileDownloadResponse> error = null;
            if (oParams == null || string.IsNullOrEmpty(oParams.Hash))
            {
                return ApiResultFactory.ErrorClient<FileDownloadResponse>(-10001, "Invalid parameters");
            }
            // Metadata comes first: the HEAD result supplies the size used as the default range
            // end, the last write time for the resume check, and the name when none is given.
            ApiResult<HeadResponse> result2 = this.FileInfo(new ItemInfo(oParams.Hash));
            if (result2.Err)
            {
                return new ApiResult<FileDownloadResponse> { Http = result2.Http, Cod = result2.Cod, Msg = result2.Msg, Err = true };
            }
            // Each ApplyCancellation check returns its result at once when that result is
            // non-null, and continues when it is null.
            if ((error = base.ApplyCancellation<FileDownloadResponse>(oParams.CancellationToken)) != null)
            {
                return error;
            }
            FileDownloadResponse pld = new FileDownloadResponse();
            pld.OutputPath = oParams.SaveToDirectory;
            pld.LastModifiedUTC = new DateTime?(result2.Pld.LastWriteTimeUtc);
            // A null, empty or whitespace-only SaveAsFileName falls back to the last segment of
            // the remote FullName, e.g. "docs/report.pdf" gives "report.pdf".
            pld.Name = ((oParams.SaveAsFileName == null) || string.IsNullOrEmpty(oParams.SaveAsFileName.Trim())) ? LocalFileName(result2.Pld.FullName) : oParams.SaveAsFileName.Trim();
            FileDownloadResponse fdr = pld;
            // The default range is the whole file, [0, Size).
            long rangeStart = 0L;
            long rangeEnd = result2.Pld.Size;
            string remoteFile = string.Format("{0}{1}", PATH_FILE_API, oParams.Hash);
            ApiResult<FileDownloadResponse> result3 = null;
            try
            {
                // Stream mode honours StartFromByte and EndAtByte. Directory mode ignores them and
                // starts at 0 unless it resumes.
                if (oParams.SaveOnStream)
                {
                    if (oParams.StartFromByte.HasValue)
                    {
                        long? startFromByte = oParams.StartFromByte;
                        if ((startFromByte.GetValueOrDefault() >= 0L) && startFromByte.HasValue)
                        {
                            // A negative start is ignored; a start at or past the end is clamped
                            // to Size, which gives an empty range.
                            rangeStart = (startFromByte.Value >= result2.Pld.Size) ? result2.Pld.Size : startFromByte.Value;
                        }
                    }
                    if (oParams.EndAtByte.HasValue)
                    {
                        long? endAtByte = oParams.EndAtByte;
                        // EndAtByte acts as an exclusive end, and only positive values count. A
                        // value below rangeStart empties the range, and one above Size is clamped:
                        // with Size 1000, start 200 and end 5000, the range is [200, 1000).
                        if ((endAtByte.GetValueOrDefault() > 0L) && endAtByte.HasValue)
                        {
                            if (endAtByte.Value < rangeStart)
                            {
                                rangeEnd = rangeStart;
                            }
                            else
                            {
                                long size = result2.Pld.Size;
                                rangeEnd = (endAtByte.Value > size) ? size : endAtByte.Value;
                            }
                        }
                    }
                    if ((error = base.ApplyCancellation<FileDownloadResponse>(oParams.CancellationToken)) != null)
                    {
                        return error;
                    }
                    result3 = this.WriteOnStream(remoteFile, oParams.Content, rangeStart, rangeEnd, result2.Pld.Size, oParams.DownloadCallback, oParams.CancellationToken);
                    if ((error = base.ApplyCancellation<FileDownloadResponse>(oParams.CancellationToken)) != null)
                    {
                        return error;
                    }
                }
                else
                {
                    if (!oParams.SaveOnDirectory)
                    {
                        // A request that asks for neither stream nor directory output is rejected
                        // with -10000.
                        return ApiResultFactory.ErrorClient<FileDownloadResponse>(-10000, "Invalid request");
                    }
                    // FileMode.Create truncates any file it opens; only the resume case switches
                    // to Append.
                    FileMode create = FileMode.Create;
                    if ((error = base.ApplyCancellation<FileDownloadResponse>(oParams.CancellationToken)) != null)
                    {
                        return error;
                    }
                    FileInfo info = new FileInfo(string.Format("{0}{1}{2}", oParams.SaveToDirectory, Path.DirectorySeparatorChar, fdr.Name));
                    if (info.Exists)
                    {
                        // Any value without a case here leaves the existing file in place for
                        // FileMode.Create to truncate.
                        switch (oParams.BehaviourOnExistingFiles)
                        {
                            case FileDownloadBehaviour.ABORT_ON_EXISTENT:
                                return ApiResultFactory.ErrorClient<FileDownloadResponse>(-11000, "Download aborted, destination file already exists.");

                            case FileDownloadBehaviour.RESUME_IF_POSSIBLE:
                                // Resume is allowed only if the local file is no longer than the
                                // remote size and the remote copy is not newer than the local
                                // write time in UTC; otherwise the code is -11001.
                                if ((info.Length <= rangeEnd) && !(result2.Pld.LastWriteTimeUtc > info.LastWriteTime.ToUniversalTime()))
                                {
                                    FileStream stream = new FileStream(info.FullName, FileMode.Open, FileAccess.Write);
                                    try
                                    {
                                        // The last 0x2800 bytes (10,240) of the local file are cut
                                        // and fetched again, so a 50,000-byte file becomes 39,760
                                        // bytes and the download restarts there. A shorter file is
                                        // emptied.
                                        long num4 = info.Length - 0x2800L;
                                        stream.SetLength((num4 < 0L) ? 0L : num4);
                                        stream.Close();
                                    }
                                    finally
                                    {
                                        if (stream != null)
                                        {
                                            stream.Dispose();
                                        }
                                    }
                                    // FileInfo caches Length, so a new instance is needed to read
                                    // the truncated size.
                                    info = new FileInfo(info.FullName);
                                    rangeStart = info.Length;
                                    create = FileMode.Append;
                                    break;
                                }
                                return ApiResultFactory.ErrorClient<FileDownloadResponse>(-11001, "Resume aborted, the remote file has changed on the server since the last attempt to download.");

                            case FileDownloadBehaviour.OVERWRITE:
                                // The old file is deleted so the download can be written under the
                                // original name.
                                info.Delete();
                                break;

                            case FileDownloadBehaviour.BACKUP:
                                // The existing file is moved aside to the first free "name~N.ext",
                                // e.g. "report~1.pdf", and the download keeps the original name;
                                // BackupName reports the new one.
                                fdr.BackupName = this.UniqueFileNameInFolder(oParams.SaveToDirectory, Path.GetFileNameWithoutExtension(info.Name), "~", info.Extension);
                                File.Move(info.FullName, string.Format("{0}{1}{2}", oParams.SaveToDirectory, Path.DirectorySeparatorChar, fdr.BackupName));
                                break;

                            case FileDownloadBehaviour.RENAME:
                                // The existing file stays, and the download goes to the first free
                                // "name N.ext", e.g. "report 1.pdf".
                                fdr.Name = this.UniqueFileNameInFolder(oParams.SaveToDirectory, Path.GetFileNameWithoutExtension(info.Name), " ", info.Extension);
                                break;
                        }
                        if ((error = base.ApplyCancellation<FileDownloadResponse>(oParams.CancellationToken)) != null)
                        {
                            return error;
                        }
                    }
                    // The file is opened with FileShare.None, a 4096-byte buffer and asynchronous
                    // I/O; the finally disposes it on every exit, including the cancellation
                    // returns.
                    Stream output = new FileStream(string.Format("{0}{1}{2}", oParams.SaveToDirectory, Path.DirectorySeparatorChar, fdr.Name), create, FileAccess.Write, FileShare.None, 0x1000, true);
                    try
                    {
                        if (create == FileMode.Append)
                        {
                            output.Seek(0L, SeekOrigin.End);
                        }
                        if ((error = base.ApplyCancellation<FileDownloadResponse>(oParams.CancellationToken)) != null)
                        {
                            return error;
                        }
                        result3 = this.WriteOnStream(remoteFile, output, rangeStart, rangeEnd, result2.Pld.Size, oParams.DownloadCallback, oParams.CancellationToken);
                        if ((error = base.ApplyCancellation<FileDownloadResponse>(oParams.CancellationToken)) != null)
                        {
                            return error;
                        }
                        output.Close();
                    }
                    finally
                    {
                        if (output != null)
                        {
                            output.Dispose();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                if (oParams.DownloadCallback != null)
                {
                    // Any exception from file handling or the transfer is reported to the callback
                    // as a 500 abort and returned as -10002 with its message.
                    oParams.DownloadCallback.Aborted(System.Net.HttpStatusCode.InternalServerError, false);
                }
                return ApiResultFactory.ErrorClient<FileDownloadResponse>(-10002, exception.Message);
            }
            // Code 1 is the cancellation code from WriteOnStream. Success and cancellation both
            // get the prepared response as Pld, so a cancelled download still reports its name and
            // paths; other errors are returned as they came.
            if (result3.Err && (result3.Cod != 1))
            {
                return result3;
            }
            result3.Pld = fdr;
            return result3;
        }

        private static string LocalFileName(string name)
        {
            if (name == null)
            {
                return null;
            }
            // Keeps the text after the last directory, alternate directory or volume separator; a
            // name with none of them is returned whole.
            int index = name.LastIndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, Path.VolumeSeparatorChar });
            return index < 0 ? name : name.Substring(index + 1);
        }

        /// <summary>
        /// Builds fileName + suffix + counter + extension, counting up from 1 until the name is not
        /// among the folder's current files; subfolders are not checked. With "report", "~" and
        /// ".pdf", and report~1.pdf present, it returns "report~2.pdf".
        /// </summary>
        private string UniqueFileNameInFolder(string folder, string fileName, string suffix, string extension)
        {
            string[] files = Directory.GetFiles(folder);
            IDictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (string str in files)
            {
                dictionary.Add(Path.GetFileName(str), str);
            }
            int num = 1;
            string str2;
            do
            {
                str2 = string.Format("{0}{1}{2}{3}", fileName, suffix, num++, extension);
            }
            while (dictionary.ContainsKey(str2));
            return str2;
        }

        /// <summary>
        /// Downloads [rangeStart, rangeEnd) into output in 8 MiB ranged requests. Each chunk gets
        /// at most two attempts, and the download stops at the first chunk that fails both times.
        /// </summary>
        private ApiResult<FileDownloadResponse> WriteOnStream(string remoteFile, Stream output, long rangeStart, long rangeEnd, long dataTotalSize, IPostGetFileCallback oDownloadCallback, CancellationTokenSource cancellationToken)
        {
            ApiResult<FileDownloadResponse> error = null;
            long num = rangeEnd - rangeStart;
            // An empty or inverted range succeeds at once, without raising any callback.
            if (num <= 0L)
            {
                return ApiResultFactory.Ok<FileDownloadResponse>();
            }
            // The chunk count is a ceiling: the division is done on integers, then one is added
            // for any remainder. So 20 MiB gives 2 + 1 = 3 chunks, and exactly 16 MiB gives 2.
            double num2 = num / 8388608L;
            if (num != (num2 * 8388608.0))
            {
                num2 += 1.0;
            }
            if (oDownloadCallback != null)
            {
                oDownloadCallback.Started();
            }
            DownloadStatus status = DownloadStatus.OK;
            // status2 holds the HTTP status of the last successful chunk request; 300 is what gets
            // reported if none succeeded.
            var status2 = System.Net.HttpStatusCode.MultipleChoices;
            try
            {
                for (int i = 0; i < num2; i++)
                {
                    if ((error = base.ApplyCancellation<FileDownloadResponse>(cancellationToken)) != null)
                    {
                        return error;
                    }
                    // Despite its name, end is this chunk's first byte: rangeStart plus i × 8 MiB.
                    // With rangeStart 0 and 20 MiB to fetch, the chunks cover bytes 0–8388607,
                    // 8388608–16777215 and 16777216–20971519.
                    long end = 0x800000L * i + rangeStart;
                    // Every chunk ends 8 MiB after its start, except the last, which ends at
                    // rangeEnd; an HTTP range names its last byte, hence the - 1.
                    long? nullable = new long?((((double) i) == (num2 - 1.0) ? rangeEnd : (end + 0x800000)) - 1);
                    bool flag = false;
                    int num5 = 0;
                    // num5 counts failed attempts, and the second failure leaves status at
                    // ERROR_DOWNLOADING_CHUNK.
                    while (true)
                    {
                        if (oDownloadCallback != null)
                        {
                            oDownloadCallback.DoingRequest();
                        }
                        GetFileStreamResponse response = base.DoDownloadFileChunkOnStream(this.ApiBaseUrl, remoteFile, new long?(end), nullable, output, oDownloadCallback, end, dataTotalSize, cancellationToken);
                        if ((error = base.ApplyCancellation<FileDownloadResponse>(cancellationToken)) != null)
                        {
                            return error;
                        }
                        if ((response != null) && response.Status)
                        {
                            status2 = response.HttpStatus;
                            status = DownloadStatus.OK;
                            flag = true;
                        }
                        else
                        {
                            status = DownloadStatus.ERROR_DOWNLOADING_CHUNK;
                        }
                        if (!flag)
                        {
                            if (++num5 >= 2)
                            {
                                break;
                            }
                            continue;
                        }
                        break;
                    }
                    // A chunk that failed both attempts ends the download, so later chunks are
                    // never requested.
                    if (status != DownloadStatus.OK)
                    {
                        break;
                    }
                }
            }
            catch (TaskCanceledException)
            {
                // A cancelled task maps to code 1, the value FileDownload treats as cancellation;
                // neither exception path raises a callback.
                return ApiResultFactory.ErrorClient<FileDownloadResponse>(1, "Cancellation requested");
            }
            catch (Exception exception)
            {
                return ApiResultFactory.ErrorClient<FileDownloadResponse>(-10002, exception.Message);
            }
            // Finished follows only a download in which every chunk succeeded.
            if (status == DownloadStatus.OK)
            {
                if (oDownloadCallback != null)
                {
                    oDownloadCallback.Finished();
                }
            }
            else if (oDownloadCallback != null)
            {
                oDownloadCallback.Aborted(status2, status == DownloadStatus.ABORTED_BY_USER);
            }
            // Err is set for any non-OK status, and Cod and Msg come from the LibExtensions
            // mapping, e.g. -11002 for a failed chunk.
            return new ApiResult<FileDownloadResponse> { Http = status2, Cod = new int?(status.ToCode()), Msg = status.ToMessage(), Err = status != DownloadStatus.OK };
        }

        /// <summary>
        /// This is an explicit interface member, so Auth is reachable only through an
        /// IStorageManager reference.
        /// </summary>
        XP365Authentication IStorageManager.Auth
        {
            get
            {
                return base.Auth;
            }
        }
    }
}
