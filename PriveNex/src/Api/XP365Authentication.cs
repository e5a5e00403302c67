using System;

namespace PriveNex.Api
{
    /// <summary>
    /// The signed-in session the API clients work with: the service origins and the bearer token.
    /// No sign-in is done here; the token is given by the caller, and the origin is the setting that
    /// points the clients at a server (e.g. http://127.0.0.1:18080). Without a token the session is
    /// not initialized; an origin that is not an absolute http(s) address puts it in error.
    /// </summary>
    public class XP365Authentication
    {
        private readonly string m_sAccessToken;

        public XP365Authentication( string sApiPrivateOrigin, string sAccessToken )
        {
            ApiPrivateOrigin = sApiPrivateOrigin;
            ApiPublicOrigin = sApiPrivateOrigin;
            m_sAccessToken = sAccessToken;
            Initialized = !string.IsNullOrEmpty( sAccessToken );

            Uri oOrigin;
            if ( !Uri.TryCreate( sApiPrivateOrigin, UriKind.Absolute, out oOrigin ) || !oOrigin.Scheme.StartsWith( "http" ) )
            {
                InError = true;
                Error = "Invalid API origin [" + sApiPrivateOrigin + "]";
            }
        }

        public string ApiPrivateOrigin { get; private set; }
        public string ApiPublicOrigin { get; set; }
        public string SignalRHubEvents { get; set; }
        public string SignalRHubChat { get; set; }
        public string SignalRHubMessageSession { get; set; }

        public bool Initialized { get; private set; }
        public bool InError { get; private set; }
        public string Error { get; private set; }

        public string AccessToken()
        {
            return m_sAccessToken;
        }
    }
}
