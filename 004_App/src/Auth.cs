namespace App
{
    /// <summary>
    /// Stand-in for the sign-in to the maker's account service (DataImporter.Auth), which is not
    /// rebuilt: nobody is ever signed in and no account is cached, so the screens show their
    /// plain captions. Suspend, Resume and Refresh, which hold and renew that state, have
    /// nothing to do.
    /// </summary>
    public sealed class Auth
    {
        private readonly AccountInfo account = new AccountInfo();

        public bool IsSignedIn { get { return false; } }
        public bool IsCached { get { return false; } }
        public AccountInfo Account { get { return this.account; } }

        public void Suspend()
        {
        }

        public void Resume()
        {
        }

        public void Refresh()
        {
        }

        /// <summary>The signed-in account.</summary>
        public sealed class AccountInfo
        {
            public string DisplayName { get { return ""; } }
        }
    }
}
