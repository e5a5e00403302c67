/*
 * Base class for API managers that send HTTP requests through RestSharp, each on a new client
 * carrying the current bearer token of the authentication object checked in the constructor. JSON
 * calls (GET, POST, PUT, DELETE, OPTIONS, PATCH) go through DoRequest and come back as
 * ApiResult<T>. DoHEAD reads item metadata from custom response headers. The file methods stream a
 * bounded part of a stream as a multipart upload, or write a byte range of a download to an output
 * stream. Exceptions are turned into error results by ManageGenericExceptions, and a
 * CancellationTokenSource is checked before and during transfers.
 */
using PriveNex.Callbacks;
using PriveNex.Models;
using PriveNex.Utilities;
using RestSharp;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Diagnostics;
using RestSharp.Extensions;
using RestSharp.Authenticators;
using PriveNex.Classes;
using PriveNex.FakeSystem;
using PriveNex.Utilities.Logs;

namespace PriveNex.Api.Base
{
    public class BaseManager : IDisposable, IClientWrapperHelper
    {
        #region Const
        
        private const string HEADER_ITEM_FULLNAME = "x-pad-365-item-fullname";
        private const string HEADER_ITEM_EXTENSION = "x-pad-365-item-extension";
        /// <summary>
        /// DoHEAD decodes the value of this header, and of the extension header below, from Base64
        /// before storing it.
        /// </summary>
        private const string HEADER_ITEM_FULLNAME_B64 = "x-pad-365-item-fullname-b64";
        private const string HEADER_ITEM_EXTENSION_B64 = "x-pad-365-item-extension-b64";
        private const string HEADER_ITEM_MIME_TYPE = "x-pad-365-item-mime-type";
        private const string HEADER_ITEM_MIME_365_TYPE = "x-pad-365-item-mime-365-type";
        private const string HEADER_ITEM_SIZE = "x-pad-365-item-size";
        /// <summary>
        /// The value is parsed by DoHEAD with the format yyyyMMddHHmmssfff, so it must be exactly
        /// 17 digits, from year to milliseconds.
        /// </summary>
        private const string HEADER_ITEM_LAST_WRITE_TIME_UTC = "x-pad-365-item-last-write-time-utc";

        #endregion

        #region Variables

        /// <summary>
        /// Set once by the constructor and never null afterwards. Its AccessToken() is called again
        /// for every request.
        /// </summary>
        protected XP365Authentication m_Auth;
        protected OriginsAndUrls m_oOrigins;
        private bool m_bLogsEnabled;

        #endregion

        #region Constructor

        /// <summary>
        /// Rejects, with ArgumentException, an authentication that is null, in error or not
        /// initialized. Each check runs only if the previous one passed, so the null check guards
        /// the two property reads.
        /// </summary>
        public BaseManager( XP365Authentication auth )
        {
            if ( auth == null )
                throw new ArgumentException( "A valid authentication is required to use this API" );

            if ( auth.InError )
                throw new ArgumentException( "The authentication is in an error state cause: " + auth.Error );

            if ( !auth.Initialized )
                throw new ArgumentException( "The authentication object must have been initialized with a valid login" );

            m_Auth = auth;
            m_bLogsEnabled = false;

            // Copies the origin and hub URLs at construction time. Later changes to the
            // authentication's origins are not seen through Origins.
            m_oOrigins = new OriginsAndUrls()
            {
                APIPrivateOrigin = m_Auth.ApiPrivateOrigin,
                APIPublicOrigin = m_Auth.ApiPublicOrigin,
                SignalRHubEvents = m_Auth.SignalRHubEvents,
                SignalRHubChat = m_Auth.SignalRHubChat,
                SignalRHubMessageSession = m_Auth.SignalRHubMessageSession,
            };
        }

        #endregion

        #region Properties

        public XP365Authentication Auth
        {
            get { return m_Auth; }
        }

        public OriginsAndUrls Origins
        {
            get { return m_oOrigins; }
        }

        /// <summary>
        /// Permet d'activer ou de désactiver les logs des appels (désactivés par défault)
        /// </summary>
        public bool LogsEnabled
        {
            get { return m_bLogsEnabled; }
            set { m_bLogsEnabled = value; }
        }

        #endregion

        #region Protected

        /// <summary>
        /// Builds a new client for each call, and reads the token when the client is built. A token
        /// renewed between calls is therefore picked up by the next request.
        /// </summary>
        protected IRestClient AuthRegularClient( string sBaseURL )
        {
            var client = new RestClient( sBaseURL );
            client.AddDefaultHeader( "Authorization", $"Bearer {m_Auth.AccessToken()}" );
            return client;
        }         

        #endregion

        #region Public

        /// <summary>
        /// Nothing to release: no field holds a client or a stream, since clients are created per
        /// request.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Writes the message and stack trace to Trace only when LogsEnabled is true, which the
        /// constructor sets to false.
        /// </summary>
        public void DoLog( Exception exc )
        {
            if ( LogsEnabled )
            {
                Trace.WriteLine( exc.Message );
                Trace.WriteLine( exc.StackTrace );
            }
        }

        public ApiResult<T> ManageGenericExceptions<T>( Exception exc )
        {
            return ManageGenericExceptions<T>(exc, null);
        }

        /// <summary>
        /// Logs first, then maps the exception to a result instead of rethrowing. Callers get an
        /// ApiResult with Err set rather than an exception.
        /// </summary>
        public ApiResult<T> ManageGenericExceptions<T>( Exception exc, string optional = null )
        {
            DoLog( exc );

            string sMessage = ( exc == null ) ? "__ Error __" : exc.Message;

            // Cancellation is reported with HTTP 418 and code 1, so it can be told apart from
            // transport errors.
            if ( exc is TaskCanceledException )
            {
                return new ApiResult<T>()
                {
                    Err = true,
                    Http = (HttpStatusCode)418,
                    Cod = 1,
                    Msg = "Cancellation requested",
                };
            }
            else
            {
                // Every other exception, including the unsupported-method throws and parse
                // failures below, becomes client error -10003 carrying the exception message.
                return ApiResultFactory.ErrorClient<T>(-10003, sMessage);
            }
        }

        #endregion

        #region Do*

        /// <summary>
        /// GET, DELETE and OPTIONS pass null parameters. POST, PUT and PATCH forward theirs to
        /// DoRequest, which adds them only for body-carrying methods.
        /// </summary>
        protected ApiResult<T> DoGET<T>( string baseURL, string path )
        {
            return DoRequest<T>( Method.GET, baseURL, path, null );
        }

        protected ApiResult<T> DoPOST<T>( string baseURL, string path, IList<KeyValuePair<string, string>> parameters )
        {
            return DoRequest<T>( Method.POST, baseURL, path, parameters );
        }

        protected ApiResult<T> DoPUT<T>( string baseURL, string path, IList<KeyValuePair<string, string>> parameters )
        {
            return DoRequest<T>( Method.PUT, baseURL, path, parameters );
        }

        protected ApiResult<T> DoDELETE<T>( string baseURL, string path )
        {
            return DoRequest<T>( Method.DELETE, baseURL, path, null );
        }

        protected ApiResult<T> DoOPTIONS<T>( string baseURL, string path )
        {
            return DoRequest<T>( Method.OPTIONS, baseURL, path, null );
        }

        protected ApiResult<T> DoPATCH<T>( string baseURL, string path, IList<KeyValuePair<string, string>> parameters )
        {
            return DoRequest<T>( Method.PATCH, baseURL, path, parameters );
        }

        /// <summary>
        /// Builds the request, executes it synchronously and maps the reply. A valid status
        /// deserializes the body into ApiResult&lt;T&gt;. Any other status yields an error result
        /// holding the status and raw body. Exceptions are caught and converted.
        /// </summary>
        private ApiResult<T> DoRequest<T>( Method eType, string baseURL, string path, IList<KeyValuePair<string, string>> parameters )
        {
            try
            {
                IRestClient client = AuthRegularClient( baseURL );
                
                RestRequest request = null;
                

                // Any method outside the six listed, such as HEAD, throws. The catch below turns
                // that into error -10003.
                switch (eType)
                {
                    case Method.GET:
                    case Method.POST:
                    case Method.PUT:
                    case Method.DELETE:
                    case Method.OPTIONS:
                    case Method.PATCH:

                        request = new RestRequest(path, eType);

                        break;

                    default:

                        throw new Exception($"PriveNex - Unsupported method in DoRequest [{eType}]");
                }

                // Check parameters
                switch ( eType )
                {
                    // DELETE is included here, so its parameters would be sent as form fields. GET
                    // and OPTIONS never add parameters.
                    case Method.POST:
                    case Method.PUT:
                    case Method.DELETE:
                    case Method.PATCH:

                        // Add parameters
                        if ( parameters != null && parameters.Count > 0 )
                        {
                            // after the addition of http method instead of the method name in the RestRequest
                            // in order to make POST and PUT methods work we need to specify the content type expllicitly
                            request.AddHeader("content-type", "application/x-www-form-urlencoded");

                            // With the form content type set above, each pair becomes a
                            // URL-encoded body field, for example a=1 and b=x giving a=1&b=x.
                            foreach (var parameter in parameters)
                            {
                                request.AddParameter(parameter.Key, parameter.Value);
                            }
                        }

                        break;

                }

                // Execute
                var response = client.Execute(request);

                ApiResult<T> oResult = null;

                // The server's JSON envelope carries Err, Cod, Msg and payload itself; only Http
                // is overwritten with the real status.
                if (HxHttp.IsValidHttpStatus(response.StatusCode))
                {
                    oResult = HxJSon.JsonToObject<ApiResult<T>>(response.Content);

                    oResult.Http = response.StatusCode;
                }
                else
                {
                    // For an invalid status the body is not parsed. The numeric status is copied
                    // into Cod, for example 404 giving Cod 404, and the raw body text into Msg.
                    oResult = new ApiResult<T>()
                    {
                        Err = true,
                        Http = response.StatusCode,
                        Cod = (int)response.StatusCode,
                        Msg = response.Content,
                    };
                }

                return oResult;
            }
            catch (Exception e)
            {
                return ManageGenericExceptions<T>(e, e.StackTrace);
            }


        }

        #endregion

        #region HEAD

        /// <summary>
        /// HEAD carries no body, so the item's metadata is read from the x-pad-365 response headers
        /// into a HeadResponse. Missing headers leave their fields at default values.
        /// </summary>
        protected ApiResult<HeadResponse> DoHEAD( string baseURL, string path )
        {
            try
            {
                IRestClient client = AuthRegularClient(baseURL);

                RestRequest request = new RestRequest(path, Method.HEAD);

                // Execute
                var response = client.Execute(request);

                HeadResponse oHead = null;

                if (HxHttp.IsValidHttpStatus(response.StatusCode))
                {
                    oHead = new HeadResponse();

                    // Header names are compared with ==, which is case-sensitive, so a header
                    // arriving in different casing is ignored.
                    foreach (var header in response.Headers)
                    {
                        if (header.Name == HEADER_ITEM_FULLNAME_B64)
                        {
                            if (header.Value != null)
                                oHead.FullName = HxBase64.Decode(header.Value.ToString());
                        }
                        else if (header.Name == HEADER_ITEM_EXTENSION_B64)
                        {
                            if (header.Value != null)
                                oHead.Extension = HxBase64.Decode(header.Value.ToString());
                        }
                        else if (header.Name == HEADER_ITEM_MIME_TYPE)
                        {
                            if (header.Value != null)
                                oHead.MimeType = header.Value.ToString();
                        }
                        else if (header.Name == HEADER_ITEM_MIME_365_TYPE)
                        {
                            // int.Parse and long.Parse throw on non-numeric values. The catch then
                            // returns error -10003 instead of a partial HeadResponse.
                            if (header.Value != null)
                                oHead.Mime365Type = int.Parse(header.Value.ToString());
                        }
                        else if (header.Name == HEADER_ITEM_SIZE)
                        {
                            if (header.Value != null)
                                oHead.Size = long.Parse(header.Value.ToString());
                        }
                        else if (header.Name == HEADER_ITEM_LAST_WRITE_TIME_UTC)
                        {
                            if (header.Value != null)
                            {
                                // ParseExact yields an unspecified kind. The next line marks the
                                // same clock value as UTC without shifting it.
                                oHead.LastWriteTimeUtc = DateTime.ParseExact(header.Value.ToString(), "yyyyMMddHHmmssfff", null);
                                oHead.LastWriteTimeUtc = DateTime.SpecifyKind(oHead.LastWriteTimeUtc, DateTimeKind.Utc);
                            }
                        }
                    }

                    
                }

                // Pld is null when the status is invalid. Msg is the status description, since
                // HEAD has no body to report.
                return new ApiResult<HeadResponse>()
                {
                    Err = !HxHttp.IsValidHttpStatus(response.StatusCode),
                    Http = response.StatusCode,
                    Cod = (int)response.StatusCode,
                    Msg = response.StatusDescription,
                    Pld = oHead
                };
            }
            catch (Exception e)
            {
                return ManageGenericExceptions<HeadResponse>(e);
            }

        }

        #endregion

        #region File

        /// <summary>
        /// DoUploadFile has no try of its own, so these POST and PUT wrappers are what turn its
        /// exceptions, including the unsupported-method throw, into error results.
        /// </summary>
        protected ApiResult<T> DoPOSTFile<T>( string baseURL, string path,
            Stream oContent,
            int iFileNumber,
            int iBytesToRead,
            string sRemoteFileName,
            IList<KeyValuePair<string, string>> oParameters,
            IPostGetFileCallback oUploadCallback,
            CancellationTokenSource tokenSource,
            bool bDisplayStartAndStop = true,
            long? lUploadStartedAt = null,
            long? lTotalSizeExpected = null )
        {
            try
            {
                return DoUploadFile<T>( Method.POST, baseURL, path, oContent, iFileNumber, iBytesToRead, sRemoteFileName, oParameters, oUploadCallback, tokenSource, bDisplayStartAndStop, lUploadStartedAt, lTotalSizeExpected );
            }
            catch (Exception e)
            {
                return ManageGenericExceptions<T>(e);
            }
        }

        protected ApiResult<T> DoPUTFile<T>( string baseURL, string path,
            Stream oContent,
            int iFileNumber,
            int iBytesToRead,
            string sRemoteFileName,
            IList<KeyValuePair<string, string>> oParameters,
            IPostGetFileCallback oUploadCallback,
            CancellationTokenSource tokenSource,
            bool bDisplayStartAndStop = true,
            long? lUploadStartedAt = null,
            long? lTotalSizeExpected = null )
        {
            try
            {
                return DoUploadFile<T>( Method.PUT, baseURL, path, oContent, iFileNumber, iBytesToRead, sRemoteFileName, oParameters, oUploadCallback, tokenSource, bDisplayStartAndStop, lUploadStartedAt, lTotalSizeExpected );
            }
            catch (Exception e)
            {
                return ManageGenericExceptions<T>(e);
            }
        }

        /// <summary>
        /// Sends iBytesToRead bytes from the current position of oContent as one multipart file
        /// part named "upload[]". Form parameters go alongside it, and the JSON reply is
        /// deserialized into ApiResult&lt;T&gt;.
        /// </summary>
        private ApiResult<T> DoUploadFile<T>( Method eType, string baseURL, string path,
            Stream oContent,
            int iFileNumber,
            int iBytesToRead,
            string sRemoteFileName,
            IList<KeyValuePair<string, string>> oParameters,
            IPostGetFileCallback oUploadCallback,
            CancellationTokenSource tokenSource,
            bool bDisplayStartAndStop = true,
            long? lUploadStartedAt = null,
            long? lTotalSizeExpected = null )
        {
            // A token already cancelled returns code 1 before any callback or network call.
            ApiResult<T> oError = ApplyCancellation<T>(tokenSource);
            if (oError != null)
            {
                return oError;
            }

            // DoingRequest is signalled before the request is built, so it fires even if building
            // then fails.
            if (oUploadCallback != null)
                oUploadCallback.DoingRequest();

            IRestClient client = AuthRegularClient( baseURL );

            RestRequest request = null;

            switch (eType)
            {
                case Method.POST:
                case Method.PUT:

                    request = new RestRequest(path, eType);

                    break;

                default:

                    throw new Exception($"PriveNex - Unsupported method in DoRequestFile [{eType}]");
            }

            // Pairs with a null value are skipped rather than sent as empty fields.
            foreach (var oSubPar in oParameters)
            {
                if (oSubPar.Value != null)
                {
                    request.AddParameter(oSubPar.Key, oSubPar.Value);
                }
            }

            // A negative count means the whole stream length. For example, -1 on a 40,000-byte
            // stream gives 40,000, which is also the length declared for the file part.
            long totalBytesToRead = (iBytesToRead < 0 ) ? oContent.Length : iBytesToRead;

            // The remaining count stays a long, so uploads over 2 GB in one call keep their count.
            long bytesLeft = totalBytesToRead;

            // RestSharp runs this writer while it sends the body during Execute. The closure
            // updates bytesLeft, which is declared outside it.
            request.AddFile("upload[]", output =>
            {
                byte[] buffer = new byte[16 * 1024];
                int bytesRead = 0;
                long totalRead = 0;
                int bytesToRead = buffer.Length;

                // The first read is capped at the remaining count, for example 500 instead of
                // 16,384 when only 500 bytes are requested.
                if (bytesLeft > 0 && bytesLeft < bytesToRead)
                {
                    bytesToRead = (int)bytesLeft;
                }

                // For 40,000 bytes the reads are 16,384, 16,384 and then 7,232, the last cap
                // coming from the check further down. After the third read bytesLeft reaches 0 and
                // the loop breaks.
                while ((bytesRead = oContent.Read(buffer, 0, bytesToRead)) > 0)
                {
                    output.Write(buffer, 0, bytesRead);

                    output.Flush();

                    totalRead += bytesRead;
                    bytesLeft -= bytesRead;

                    if (oUploadCallback != null)
                    {

                        // Reports bytes sent so far against the total, for example 32,768 of
                        // 40,000 after the second read.
                        oUploadCallback.Progress(totalBytesToRead - bytesLeft, totalBytesToRead);

                    }

                    // A short read is no end of the stream: only a read of 0 or the full count ends
                    // the loop.
                    if (bytesLeft <= 0)
                        break;

                    if (bytesLeft < bytesToRead)
                        bytesToRead = (int)bytesLeft;
                }
 
            
            }, sRemoteFileName, totalBytesToRead);

            {

                // Execute blocks until the upload and reply complete. Cancellation is only checked
                // before the upload starts.
                var response = client.Execute(request);

                // Unlike DoRequest, the error carries response.ErrorMessage, not the response
                // body.
                if (!HxHttp.IsValidHttpStatus(response.StatusCode))
                {
                    return ApiResultFactory.Error<T>(response.StatusCode, response.ErrorMessage);
                }

                ApiResult<T> oResult = HxJSon.JsonToObject<ApiResult<T>>(response.Content);

                oResult.Http = response.StatusCode;

                // Return
                return oResult;
            }
        }

        /// <summary>
        /// Downloads one byte range of a resource into output and returns the status, the file name
        /// from Content-Disposition and a running byte count. It returns null if cancellation is
        /// seen before or after the request.
        /// </summary>
        protected GetFileStreamResponse DoDownloadFileChunkOnStream(
            string baseURL,
            string path,
            long? lRangeStart,
            long? lRangeEnd,
            Stream output,
            IPostGetFileCallback oDownloadCallback,
            long totalRead,
            long dataTotalSize,
            CancellationTokenSource tokenSource )
        {
            IRestClient client = AuthRegularClient( baseURL );

            // The client is built before this check, but no request is sent when already
            // cancelled.
            if ( tokenSource != null && tokenSource.IsCancellationRequested )
            {
                return null;
            }

            RestRequest request = new RestRequest(path, Method.GET);
                
            if ( lRangeStart.HasValue )
            {
                // A range without an end asks for 1,000,000,000 bytes. For example, a start of 0
                // sends "bytes=0-999999999".
                if ( !lRangeEnd.HasValue )
                    lRangeEnd = ( lRangeStart + ( 1000 * 1000 * 1000 ) ) - 1;

                request.AddHeader("Range", $"bytes={lRangeStart.Value}-{lRangeEnd.Value}");
            }

            if ( output != null )
            {
                // The response body goes straight to output in 32 KB reads instead of being
                // buffered in response.Content.
                request.ResponseWriter = webStream =>
                {
                    try
                    {
                        // Write the response to the stream
                        var buffer = new byte[32 * 1024];
                        int bytesRead;

                        while ( ( bytesRead = webStream.Read( buffer, 0, buffer.Length ) ) > 0 )
                        {
                            // Stops writing mid-stream. What was already written stays in output,
                            // and the check after Execute then returns null.
                            if ( tokenSource != null && tokenSource.IsCancellationRequested )
                            {
                                return;
                            }

                            output.Write( buffer, 0, bytesRead );

                            // totalRead starts at the value passed in, so chunks can chain. For
                            // example, 1,000 passed in plus 500 received gives TotalRead 1,500.
                            totalRead += bytesRead;

                            if ( oDownloadCallback != null )
                            {
                                oDownloadCallback.Progress(totalRead, dataTotalSize);
                            }
                        }

                        output.Flush();
                    }
                    finally
                    {
                        // The web stream is disposed even when a read or write throws, or when
                        // writing stops on cancellation.
                        if ( webStream != null )
                        {
                            webStream.Dispose();
                        }
                    }
                };
            }

            var response = client.Execute(request);

            // Cancellation during the transfer discards the result, even if the status was valid.
            if ( tokenSource != null && tokenSource.IsCancellationRequested )
            {
                return null;
            }

            string sFileName = null;
            bool bOk = HxHttp.IsValidHttpStatus(response.StatusCode);

            if ( bOk )
            {
                foreach ( var oHeader in response.Headers )
                {
                    // Only the first Content-Disposition header that yields a name is used; the
                    // break below ends the search.
                    if ( oHeader.Name.ToLower() == "content-disposition" )
                    {
                        // The value is URL-decoded first, so percent-encoded UTF-8 names come out
                        // readable.
                        string s = System.Net.WebUtility.UrlDecode(oHeader.Value.ToString());
                        string sStrFileName = "filename=";
                        int iStart = s.IndexOf(sStrFileName, StringComparison.OrdinalIgnoreCase);
                        if ( iStart >= 0 )
                            sFileName = s.Substring( iStart + sStrFileName.Length );

                        // "filename*=" does not contain "filename=", so this second search runs
                        // only when the plain form is absent.
                        if ( sFileName == null ) // UTF 8 support  -- RFC 6266
                        {
                            sStrFileName = "filename*=UTF-8''";
                            iStart = s.IndexOf(sStrFileName, StringComparison.OrdinalIgnoreCase);
                            if ( iStart >= 0 )
                                sFileName = s.Substring( iStart + sStrFileName.Length );
                        }

                        if ( sFileName != null )
                        {
                            // Cuts at the first semicolon. For example, "\"a b.txt\"; size=3"
                            // becomes "\"a b.txt\"" and then a b.txt once trimmed.
                            int iEnd = sFileName.IndexOf(';');
                            if ( iEnd > 0 )
                            {
                                sFileName = sFileName.Substring(0, sFileName.IndexOf(';'));
                            }
                            // A quoted name ("a.txt") loses its quotes.
                            sFileName = sFileName.Trim('"');

                            break;
                        }
                    }
                }
            }

            // FileName is an empty string, never null, when no name was found.
            return new GetFileStreamResponse()
            {
                Status = bOk,
                HttpStatus = response.StatusCode,
                FileName = sFileName ?? "",
                TotalRead = totalRead,
            };
        }

        #endregion

        #region Utils

        /// <summary>
        /// Returns null, meaning go on, when there is no token source or no cancellation is
        /// requested. Otherwise it returns a client error with code 1.
        /// </summary>
        protected ApiResult<T> ApplyCancellation<T>( CancellationTokenSource cts )
        {
            if ( cts == null )
            {
                return null;
            }

            if ( !cts.IsCancellationRequested )
            {
                return null;
            }

            return ApiResultFactory.ErrorClient<T>(1, "Cancellation requested" );
        }

        #endregion

    }
}
