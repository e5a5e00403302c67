namespace App
{
    /// <summary>How a session records its route (the hub's track recording choice): single
    /// readings (steps), epochs by interval and distance (GPS), or as a pedestrian.</summary>
    public enum RecordMode
    {
        Single,
        Continuous,
        Pedestrian
    }
}
