namespace HxClStorage.Models
{
    /// <summary>
    /// The "options" block of a listing; the client reads none of its fields.
    /// </summary>
    public class Options
    {
    }
}

namespace HxClStorage.Callbacks
{
}
