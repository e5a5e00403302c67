namespace App
{
    /// <summary>The categories layers are filed under.</summary>
    internal static class CommandStrings
    {
        public const string CommandGeoPositionCategory = "CommandGeoPositionCategory";
    }
}
