// Stand-in game server: `GameServer [--urls http://127.0.0.1:5080/] [--competition FILE]`, runs until killed or Ctrl+C.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string prefix = "http://127.0.0.1:5080/";
            string file = Path.Combine(AppContext.BaseDirectory, "competition.json");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--urls") prefix = args[i + 1];
                else if (args[i] == "--competition") file = args[i + 1];
                else { Console.Error.WriteLine("unknown option " + args[i]); return 2; }
            }
            if (args.Length % 2 != 0) { Console.Error.WriteLine("option " + args[args.Length - 1] + " needs a value"); return 2; }

            using (var host = new GameServerHost(prefix, file))
            {
                var done = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => done.Set();

                host.Start();
                Console.WriteLine("GameServer listening on " + host.Prefix + " (competition: " + file + ")");
                done.Wait();
            }
            return 0;
        }
    }
}
