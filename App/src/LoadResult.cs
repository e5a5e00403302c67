namespace App
{
    /// <summary>How a load ended (FailureEventArgs.Result).</summary>
    public enum LoadResult
    {
        Loaded,
        Failed
    }
}
