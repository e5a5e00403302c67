namespace Ftp
{
    /// <summary>The listing layout picked from the server's system reply; Auto has no parser.</summary>
    public enum ListingFormat
    {
        Auto,
        Dos,
        Unix
    }

    public enum ItemKind
    {
        File,
        Directory
    }

    /// <summary>Which entries ParseListing keeps.</summary>
    public enum ListingFilter
    {
        File,
        Directory,
        All
    }

    public enum ConnectionMode
    {
        Passive,
        Active
    }

    public enum TransferType
    {
        Ascii,
        Binary
    }
}
