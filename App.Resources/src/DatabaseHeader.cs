namespace App.Resources
{
    /// <summary>The database header a HeaderValidator is given.</summary>
    public class DatabaseHeader
    {
    }
}
