// Stand-in for the game's server: the console entry point.
// Usage: GameServer PORT [RESULT_CODE] [--answers DIR] (default: answers/ beside the program)
using System;
using System.IO;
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
                Console.Error.WriteLine("usage: GameServer PORT [RESULT_CODE] [--answers DIR]");
                return 2;
            }
            StandInServer server = StandInServer.Start(port);
            server.AnswersFolder = Path.Combine(AppContext.BaseDirectory, "answers");
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "--answers")
                {
                    server.AnswersFolder = args[++i];
                }
                else
                {
                    server.ResultCode = int.Parse(args[i]);
                }
            }
            Console.WriteLine("game server stand-in listening on " + server.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
