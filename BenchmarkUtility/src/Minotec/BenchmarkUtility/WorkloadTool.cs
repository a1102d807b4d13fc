using System;
using System.Threading;

namespace Minotec.BenchmarkUtility
{
    public static class WorkloadTool
    {
        /// <summary>
        /// Serves the content to the benchmark through a broker server (commands on standard
        /// input, responses on standard output) on a thread of its own, so the caller's thread
        /// stays free, for example for a window. The process ends when the server's loop ends.
        /// </summary>
        public static void RunWorkloadContentThreaded(IWorkloadContent content)
        {
            Thread server = new Thread(delegate()
            {
                BenchmarkUtilityFactory.CreateWorkloadBrokerServer().Start(content);
                Environment.Exit(0);
            });
            server.Start();
        }
    }
}
