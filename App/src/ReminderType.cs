namespace App
{
    /// <summary>When a fix record reminds (GpsFixRecord.Reminder): never, before or after.</summary>
    public enum ReminderType
    {
        None,
        Before,
        After
    }
}
