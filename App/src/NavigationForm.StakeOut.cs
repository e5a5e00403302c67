using System.Windows.Forms;

namespace App
{
    /// <summary>The hub as the stake-out screens use it: a dialog shown over them (ShowEntry),
    /// the hub brought to the front, and where the screens store their view state (View.State: the settings file).</summary>
    public sealed partial class NavigationForm
    {
        /// <summary>Shows a dialog over the screen that asks (ShowModal).</summary>
        internal static DialogResult ShowEntry(Form screen)
        {
            return ShowModal(screen);
        }

        /// <summary>The hub is brought to the front, with refresh its page listed again.</summary>
        internal void Activate(bool refresh)
        {
            this.Activate();
            if (refresh)
            {
                this.UpdateView();
            }
        }

        internal NavigationForm View { get { return this; } }

        internal string State { get { return this.Importer.SettingsFile; } }
    }
}
