/*
 * Contract for the origins, exception-to-result conversion and exception logging that BaseManager
 * implements.
 */
using PriveNex.Models;
using System;

namespace PriveNex.Api.Base
{
    public interface IClientWrapperHelper
    {
        OriginsAndUrls Origins { get; }

        ApiResult<T> ManageGenericExceptions<T>( Exception exc, string optional = null );

        void DoLog(Exception exc);
    }
}
