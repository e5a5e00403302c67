namespace Ftp
{
    /// <summary>Raised for each reply line the client takes from the server.</summary>
    public delegate void ReplyHandler(FtpClient client, FtpReply reply);

    /// <summary>Raised after a command has been sent, before its reply is read.</summary>
    public delegate void CommandHandler(FtpClient client, string command);

    /// <summary>Raised once a login has completed.</summary>
    public delegate void ConnectedHandler(FtpClient client);
}
