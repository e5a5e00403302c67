using System.Net;

namespace PriveNex.Models
{
    /// <summary>
    /// Envelope of every API answer: the server sends Err, Cod, Msg and the payload Pld as JSON;
    /// Http is filled in by the client from the response status.
    /// </summary>
    public class ApiResult<T>
    {
        public bool Err { get; set; }
        public HttpStatusCode Http { get; set; }
        public int? Cod { get; set; }
        public string Msg { get; set; }
        public T Pld { get; set; }
    }

    public static class ApiResultFactory
    {
        public static ApiResult<T> Ok<T>()
        {
            return new ApiResult<T>() { Err = false, Http = HttpStatusCode.OK, Cod = 0, Msg = "" };
        }

        /// <summary>
        /// A failed HTTP exchange: the status is also the code.
        /// </summary>
        public static ApiResult<T> Error<T>( HttpStatusCode eStatus, string sMessage )
        {
            return new ApiResult<T>() { Err = true, Http = eStatus, Cod = (int)eStatus, Msg = sMessage };
        }

        /// <summary>
        /// A failure found on the client side, before or without an HTTP answer (Http stays 0).
        /// </summary>
        public static ApiResult<T> ErrorClient<T>( int iCode, string sMessage )
        {
            return new ApiResult<T>() { Err = true, Cod = iCode, Msg = sMessage };
        }
    }
}
