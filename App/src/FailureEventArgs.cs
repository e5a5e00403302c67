using System;

namespace App
{
    /// <summary>
    /// Carries the result of a load together with the exception that made it fail; both are set
    /// inside the assembly only.
    /// </summary>
    public sealed class FailureEventArgs : EventArgs
    {
        internal Exception cause;
        internal LoadResult result;

        internal FailureEventArgs()
        {
        }

        public LoadResult Result
        {
            get
            {
                return result;
            }
        }

        /// <summary>
        /// Null unless it has been set.
        /// </summary>
        public Exception Cause
        {
            get
            {
                return cause;
            }
        }
    }
}
