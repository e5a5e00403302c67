// Stand-in for the cloud storage service (outside this repository): starts StorageServer.
// Usage: mono CloudStorageServer.exe PORT TOKEN [SECONDS]  -- serves http://127.0.0.1:PORT until
// killed, or for SECONDS when given.
using System;
using System.Threading;

namespace CloudStorageServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port;
            if (args.Length < 2 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: CloudStorageServer.exe PORT TOKEN [SECONDS]");
                return 2;
            }
            using (StorageServer server = new StorageServer(port, args[1]))
            {
                server.Start();
                Console.WriteLine("serving " + server.BaseUrl);
                Thread.Sleep(args.Length > 2 ? int.Parse(args[2]) * 1000 : Timeout.Infinite);
            }
            return 0;
        }
    }
}
