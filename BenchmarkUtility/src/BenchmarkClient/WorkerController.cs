using System.Linq;
using System.Threading;
using System.Diagnostics;
using Minotec.PCMark7.PCMarkEssence;

namespace BenchmarkClient
{
    partial class WorkerController
    {
        /// <summary>
        /// Signals from worker thread, when no work is being done.
        /// </summary>
        public EventWaitHandle IdleEvent = new EventWaitHandle(true, EventResetMode.ManualReset);

        /// <summary>
        /// Signal from caller, to signal worker thread to start working on some tasks not covered by an output waiting.
        /// Worker will stop work and wait until work is resumed.
        /// </summary>
        public EventWaitHandle WorkExtraEvent = new EventWaitHandle(false, EventResetMode.ManualReset);

        /// <summary>
        /// Signal from called, to signal worker thread to stop work and wait until work is resumed.
        /// </summary>
        private EventWaitHandle WaitEvent = new EventWaitHandle(false, EventResetMode.AutoReset);

        /// <summary>
        /// Signal from called, to signal worker thread that benchmarking is over and worker can go to sleep.
        /// </summary>
        public EventWaitHandle ResultEvent = new EventWaitHandle(false, EventResetMode.AutoReset);

        /// <summary>
        /// The benchmark process this loader is monitoring.
        /// </summary>
        private Process BenchmarkProcess = new Process();

        private bool consoleCanceled;

        /// <summary>
        /// Nothing is set up here; all events and the Process object come from field initialisers.
        /// </summary>
        public WorkerController()
        {
        }

        /// <summary>
        /// Starts executing the benchmark process.
        /// </summary>
        public void Start()
        {
            // Start a thread to monitor the output from the pipe.
            RunWorkerThread();

            // Start the benchmark process
            RunBenchmarkProcess(StringTable.Item1001());
        }

        /// <summary>
        /// Stops waiting for process to stop outputting
        /// </summary>
        public void Stop()
        {
            // may have workers sleeping, let them know we are done and they can go away
            RunBenchmarkProcess(StringTable.Item1002());
            // Stop sends Item1002 and then Item1003. CleanUp reuses only Item1003, so keep this
            // order if either command changes.
            RunBenchmarkProcess(StringTable.Item1003());
        }

        /// <summary>
        /// Cleans up the process
        /// </summary>
        public void CleanUp()
        {
            // Wait for the process to exit
            if (BenchmarkProcess.HasExited == false)
            {
                // HasExited throws if the Process object was never associated with a running
                // process. CleanUp therefore needs the benchmark process to have been started.
                RunBenchmarkProcess(StringTable.Item1003());
            }
        }
    };
}
