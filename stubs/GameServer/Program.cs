// Stands in for the game's own HTTP server: the console start of GameServer (stand-in; see README).
using System;
using System.Threading;

namespace GameServerStandIn
{
    public static class Program
    {
        /// <summary>Arguments: [port (default 8080)] [mail JSON file] [sync config file].</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            var server = new GameServer(args.Length > 1 ? args[1] : null, args.Length > 2 ? args[2] : null);
            server.Start(port);
            Console.WriteLine("Game server stand-in on " + server.Url + " (Ctrl+C stops it)");
            var quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            quit.WaitOne();
            server.Stop();
        }
    }
}
