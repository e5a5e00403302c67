namespace App
{
    /// <summary>The session as the points screen uses it: the route followed, the point measured
    /// toward, and an entry deleted.</summary>
    public sealed partial class Auth
    {
        /// <summary>The point the position is measured toward (null: none).</summary>
        public EntryEventArgs Target { get; set; }

        /// <summary>Follows route (null: none); its name is the route in use.</summary>
        public void MoveTo(PendingAction route)
        {
            this.CurrentRoute = route == null ? "" : route.Name;
        }

        /// <summary>An entry was deleted: it is no longer the target, and the user acted.</summary>
        public void OnEntryRemoved(EntryEventArgs entry)
        {
            if (this.Target == entry)
            {
                this.Target = null;
            }
            this.ResetIdleTimer();
        }
    }
}
