// Starts the stand-in results and messaging servers on this machine:
// StandIns.exe [port] [latest benchmark version] [latest system info version]
// The default port, 80, is the one UIController's Localhost URLs name.
using System;
using System.Threading;

namespace StandIns
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 80;
            new ResultsServer(port).Start();
            new MessagingServer(port, args.Length > 1 ? args[1] : "1.4.0", args.Length > 2 ? args[2] : "4.0").Start();
            Console.WriteLine("Results server on http://localhost:" + port + "/receiver/, messaging server on http://localhost:" + port + "/messaging/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
