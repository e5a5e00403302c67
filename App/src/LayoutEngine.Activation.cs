namespace App
{
    /// <summary>The status strip as the GNSS stake-out screen starts and stops it with its updates.</summary>
    internal sealed partial class LayoutEngine
    {
        public void Activate()
        {
            this.ShowContent();
        }

        public void Deactivate()
        {
            this.HideContent();
        }
    }
}
