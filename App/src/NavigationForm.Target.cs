using System.Windows.Forms;

namespace App
{
    /// <summary>The hub's way to a target (CheckoutScreen) for the screens that offer one, and the
    /// opening of its session for a screen that finds it closed.</summary>
    public sealed partial class NavigationForm
    {
        /// <summary>Shows the way to the target (the entry's or the position given, with key its
        /// name) from the receiver's position, the list of targets filtered to points.</summary>
        public DialogResult ShowEntry(ErrorLevel mode, EntryEventArgs entry, string key, Point2D target, BoundsInfo bounds)
        {
            using (CheckoutScreen screen = new CheckoutScreen(this.Importer, this.DocumentState, this.PositionSource))
            {
                screen.Configure(mode, entry, key, target, bounds, true, false, true);
                return ScreenBase.ShowModal(screen);
            }
        }

        /// <summary>Opens the hub's session (the receiver), waiting for it with wait.</summary>
        public void OpenSession(bool wait)
        {
            if (!this.CurrentContext.IsOpen)
            {
                this.CurrentContext.Open(wait, true);
            }
        }
    }
}
