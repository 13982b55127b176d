// Stand-in for the game's server (not part of the game): the console entry point.
// Usage: GameServer PORT [RESULT_CODE]
using System;
using System.Threading;

namespace GameServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: GameServer PORT [RESULT_CODE]");
                return 2;
            }
            StandInServer server = StandInServer.Start(port);
            if (args.Length > 1)
            {
                server.ResultCode = int.Parse(args[1]);
            }
            Console.WriteLine("game server stand-in listening on " + server.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
