namespace App
{
    /// <summary>The drawing's recorded names, each with its index.</summary>
    public sealed class ReplayRecorder
    {
    }
}
