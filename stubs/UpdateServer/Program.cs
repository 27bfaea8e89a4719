// Stand-in: the command line of the update web service's stand-in (see UpdateFolderServer.cs).

using System;
using System.IO;

namespace UpdateServer
{
    /// <summary>
    /// UpdateServer folder port [minutes]: serves the folder on http://127.0.0.1:port/ (port 0 picks a
    /// free one) until Ctrl+C or the minutes (60 when not given) have passed.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            int minutes = 60;
            if (args.Length < 2 || !Directory.Exists(args[0]) || !int.TryParse(args[1], out port) || (args.Length > 2 && !int.TryParse(args[2], out minutes)))
            {
                Console.WriteLine("Usage: UpdateServer <folder> <port> [minutes]");
                return 1;
            }
            UpdateFolderServer server = new UpdateFolderServer(args[0], port, TimeSpan.FromMinutes(minutes));
            server.Log = Console.Out;
            server.Start();
            Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e)
            {
                e.Cancel = true;
                server.Stop();
            };
            Console.WriteLine("Update service stand-in: serving " + Path.GetFullPath(args[0]) + " at " + server.Address + " for " + minutes + " minute(s); Ctrl+C stops it.");
            server.Stopped.WaitOne();
            return 0;
        }
    }
}
