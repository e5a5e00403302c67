namespace PriveNex.Models.Responses
{
    /// <summary>
    /// The user profile answered by /idm/v1/info/profile; no field of it is read by the client.
    /// </summary>
    public class Profile365
    {
    }
}
