namespace App
{
    /// <summary>The session's view state as a screen stores it on closing.</summary>
    public sealed partial class UserSession
    {
        /// <summary>The session is kept for the run only: nothing of it goes to the settings file.</summary>
        public void Store(string path)
        {
        }
    }
}
