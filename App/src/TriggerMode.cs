namespace App
{
    /// <summary>How a receiver measurement is taken (Receiver.Config.TriggerMode).</summary>
    public enum TriggerMode
    {
        Automatic,
        Manual
    }
}
