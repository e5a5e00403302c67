namespace App
{
    /// <summary>The hub as the settings screen's first menu entry opens it.</summary>
    public sealed partial class NavigationForm
    {
        /// <summary>Shows the hub's first page and brings the hub to the front.</summary>
        public void Open()
        {
            this.ShowPage(0);
            this.BringToFront();
        }
    }
}
