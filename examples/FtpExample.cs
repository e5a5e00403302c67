using System;
using Ftp;

namespace Examples
{
	/// <summary>
	/// Ftp: connects to HOST PORT, logs in as USER with PASSWORD (default anonymous) and prints every
	/// command sent, every reply line taken and the login result.
	/// </summary>
	public static class Ftp
	{
		public static int Run(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: Examples.exe ftp HOST PORT [USER PASSWORD]");
				return 2;
			}
			FtpClient client = new FtpClient(args[0], int.Parse(args[1]));
			client.ReplyReceived += (sender, reply) => Console.WriteLine("< " + reply.Code + " " + reply.Message.TrimEnd());
			client.CommandSent += (sender, command) => Console.WriteLine("> " + command);
			bool loggedIn = client.Login(args.Length > 2 ? args[2] : "anonymous", args.Length > 3 ? args[3] : "guest");
			Console.WriteLine("login: " + loggedIn + ", connected: " + client.IsConnected);
			return loggedIn ? 0 : 1;
		}
	}
}
