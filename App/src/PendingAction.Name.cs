namespace App
{
    public partial class PendingAction
    {
        /// <summary>The alignment's name (its key), as a route is shown.</summary>
        public string Name { get { return this.Key; } }
    }
}
