namespace PriveNex.FakeSystem
{
    /// <summary>
    /// Cancellation flag shared between the caller and a running transfer, which checks it
    /// between requests and between the blocks it reads.
    /// </summary>
    public class CancellationTokenSource
    {
        private volatile bool m_bCancelled;

        public bool IsCancellationRequested
        {
            get { return m_bCancelled; }
        }

        public void Cancel()
        {
            m_bCancelled = true;
        }
    }

    /// <summary>
    /// Raised when a task stops because its cancellation was requested.
    /// </summary>
    public class TaskCanceledException : System.Exception
    {
        public TaskCanceledException()
            : base( "Cancellation requested" )
        {
        }
    }
}
