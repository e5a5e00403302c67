namespace App
{
    /// <summary>The last gesture on a list or map: none, a swipe forward, a swipe back, or a
    /// reversal.</summary>
    public enum CommandKind
    {
        None,
        Forward,
        Backward,
        Reverse
    }
}
