/*
 * Fetches the profile through an authenticated GET on the private API origin, returned inside the
 * shared ApiResult envelope.
 */
using PriveNex.Api.Base;
using PriveNex.Models;
using PriveNex.Models.Responses;

namespace PriveNex.Api
{
    public class XP365Info : BaseManager
    {
        public XP365Info(XP365Authentication auth) : base(auth)
        {
        }

        public ApiResult<Profile365> Profile()
        {
            return DoGET<Profile365>( this.m_Auth.ApiPrivateOrigin, "/idm/v1/info/profile" );
        }

    }
}
