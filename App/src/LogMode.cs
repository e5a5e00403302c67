namespace App
{
    /// <summary>Whether measured points are written to the station's log file.</summary>
    public enum LogMode
    {
        Off,
        On
    }
}
