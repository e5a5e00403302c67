using System;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace PriveNex.Utilities
{
    public static class HxHttp
    {
        /// <summary>
        /// True for the 2xx statuses.
        /// </summary>
        public static bool IsValidHttpStatus( HttpStatusCode eStatus )
        {
            return (int)eStatus >= 200 && (int)eStatus <= 299;
        }
    }

    public static class HxJSon
    {
        public static T JsonToObject<T>( string sJson )
        {
            return JsonConvert.DeserializeObject<T>( sJson );
        }
    }

    public static class HxBase64
    {
        /// <summary>
        /// The UTF-8 text held in a Base64 string.
        /// </summary>
        public static string Decode( string sBase64 )
        {
            return Encoding.UTF8.GetString( Convert.FromBase64String( sBase64 ) );
        }
    }
}

namespace PriveNex.Utilities.Logs
{
}

namespace PriveNex.Classes
{
}
