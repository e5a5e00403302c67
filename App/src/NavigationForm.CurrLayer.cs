namespace App
{
    public sealed partial class NavigationForm
    {
        /// <summary>The layer the stationing dialog works on: the open drawing's project, whose
        /// named lines are the branches points are stationed on.</summary>
        public static Project CurrLayer { get { return Instance.importer.Project; } }
    }
}
