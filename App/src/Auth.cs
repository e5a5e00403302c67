using System;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The map view's session (DataImporter.Auth): the view, back button and route field it is
    /// bound to, the route in use, and the account signed in. The
    /// sign-in to the maker's account service is not rebuilt: nobody is ever signed in and no
    /// account is cached, so the screens show their plain captions.
    /// </summary>
    public sealed partial class Auth
    {
        private readonly AccountInfo account = new AccountInfo();
        private Control view;
        private Control backButton;
        private Control routeField;
        private EventHandler backHandler;

        public Auth()
        {
            this.CurrentRoute = "";
        }

        public bool IsSignedIn { get { return false; } }
        public bool IsCached { get { return false; } }
        public bool HasUser { get { return this.IsSignedIn; } }
        public bool HasCachedUser { get { return this.IsCached; } }
        public AccountInfo Account { get { return this.account; } }

        /// <summary>The route followed; in real-time mode it comes from the session, not the
        /// route picker.</summary>
        public string CurrentRoute { get; set; }
        public bool IsRealTime { get; set; }

        public string GetRouteName()
        {
            return this.CurrentRoute;
        }

        /// <summary>Binds the session to a view, its back button and the route field; the
        /// back button runs onBack.</summary>
        public void AttachView(Control view, Control backButton, Control routeField, EventHandler onBack)
        {
            if (this.backButton != null && this.backHandler != null)
            {
                this.backButton.Click -= this.backHandler;
            }
            this.view = view;
            this.backButton = backButton;
            this.routeField = routeField;
            this.backHandler = onBack;
            if (backButton != null && onBack != null)
            {
                backButton.Click += onBack;
            }
        }

        public void BindView(Control view, Control backButton, Control routeField, EventHandler onBack)
        {
            this.AttachView(view, backButton, routeField, onBack);
        }

        /// <summary>Holds the bound view's layout while it is filled; EndUpdate lays it out.</summary>
        public void BeginUpdate()
        {
            if (this.view != null)
            {
                this.view.SuspendLayout();
            }
        }

        public void EndUpdate()
        {
            if (this.view != null)
            {
                this.view.ResumeLayout();
            }
        }

        /// <summary>Puts the input focus on the route field.</summary>
        public void Activate()
        {
            if (this.routeField != null)
            {
                this.routeField.Focus();
            }
        }

        // SetState and ResetIdleTimer tell the sign-in what the session does and that the user
        // acted; nobody is ever signed in, so the stand-in keeps neither.
        public void SetState(int state)
        {
        }

        /// <summary>Leaves the route and unbinds the view.</summary>
        public void Reset()
        {
            this.AttachView(null, null, null, null);
            this.CurrentRoute = "";
        }

        public void ResetIdleTimer()
        {
        }

        /// <summary>A record the user made (a point stored): the user acted.</summary>
        public void Register(object record, bool isNew)
        {
            this.ResetIdleTimer();
        }

        // Suspend, Resume and Refresh hold and renew the sign-in state, which the stand-in
        // never changes.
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
