namespace App
{
    using System.Diagnostics;

    /// <summary>Measures the time since Start, for the time stamps of ServerConnection's log.</summary>
    internal sealed class SessionTracker
    {
        private readonly Stopwatch watch = new Stopwatch();

        public void Start()
        {
            this.watch.Reset();
            this.watch.Start();
        }

        /// <summary>Milliseconds since Start.</summary>
        public long GetElapsed()
        {
            return this.watch.ElapsedMilliseconds;
        }
    }
}
