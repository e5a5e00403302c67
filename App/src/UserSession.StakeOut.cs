namespace App
{
    /// <summary>The session as the stake-out screens use it: the values their offset and height
    /// buttons start with, and the view state a screen stores on closing.</summary>
    public sealed partial class UserSession
    {
        /// <summary>The values the offset and height buttons hold before a reading: 0.</summary>
        public double CancelCode { get { return 0d; } }
        public double HelpCode { get { return 0d; } }

        /// <summary>Writes the session's view state (zoom, clock, line and pointer sizes, the
        /// image beside the list, the memory limits) to the settings file at path, where the
        /// context reads it again at the next start.</summary>
        public void Store(string path)
        {
            this.Save(path);
        }
    }
}
