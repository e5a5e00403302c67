namespace App
{
    public sealed partial class NavigationForm
    {
        /// <summary>The waypoint columns past the first seven that the text export names in its
        /// RT5 line (none).</summary>
        public static string WaypointColumns = "";
    }
}
