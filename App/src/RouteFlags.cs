namespace App
{
    /// <summary>Options of a line symbol, one bit each.</summary>
    [System.Flags]
    public enum RouteFlags
    {
        None = 0
    }
}
