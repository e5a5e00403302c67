namespace App
{
    /// <summary>The status strip as the point screen shows and hides it with its page: shown,
    /// it reads the position source again every interval; hidden, it stops.</summary>
    internal sealed partial class LayoutEngine
    {
        public void ShowContent()
        {
            this.Visible = true;
            this.timer.Enabled = true;
            this.UpdateStatus();
        }

        public void HideContent()
        {
            this.timer.Enabled = false;
        }
    }
}
