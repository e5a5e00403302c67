namespace App
{
    /// <summary>What the user and the program may do: each value is one bit, tested with
    /// (flags &amp; X) == X.</summary>
    [System.Flags]
    public enum Access
    {
        None = 0,
        Allowed = 1,
        Write = 2,
        Edit = 4,
        FullView = 8,
        Loading = 16
    }
}
