using System;
using System.Threading;
using Minotec.BenchmarkUtility;

namespace BenchmarkClient
{
    /// <summary>
    /// Runs a workload in this process, without a benchmark, with the settings given: each phase
    /// in turn until one fails, then Deinit. The results of a successful Work go to standard
    /// output.
    /// </summary>
    internal class WorkloadBroker : IWorkloadBrokerSimulator
    {
        public void Start(IWorkloadContent workloadContent, string settings)
        {
            Start(new WorkloadContentAdapter(workloadContent), settings);
        }

        public void Start(IWorkload workload, string settings)
        {
            workload.Settings = settings;
            workload.SingleInit();
            workload.WaitForIdle(Timeout.Infinite);
            if (workload.GetLastError() == WorkloadResponseCode.SingleInitOK)
            {
                workload.Init();
                workload.WaitForIdle(Timeout.Infinite);
                if (workload.GetLastError() == WorkloadResponseCode.InitOK)
                {
                    workload.Work();
                    // A workload with extra work keeps working until it is told to finish.
                    while (!workload.WaitForIdle(100))
                    {
                        if (workload.WaitForWorkExtra(0))
                        {
                            workload.Finish();
                            workload.WaitForIdle(Timeout.Infinite);
                        }
                    }
                    if (workload.GetLastError() == WorkloadResponseCode.WorkOK)
                    {
                        Console.WriteLine(workload.Results);
                    }
                }
            }
            workload.Deinit();
            workload.WaitForIdle(Timeout.Infinite);
            workload.CleanUp();
        }
    }
}
