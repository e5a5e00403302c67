/*
 * Transfer notifications. BaseManager calls DoingRequest before an upload and Progress with the
 * bytes done and the total.
 */
using System;
using System.Net;

namespace PriveNex.Callbacks
{
    public interface IPostGetFileCallback
    {
        void Started();
        void DoingRequest();
        void Progress( long lCurrent, long lSize );
        void Aborted( HttpStatusCode oCode, bool bByUser );
        void Finished();
    }
}
