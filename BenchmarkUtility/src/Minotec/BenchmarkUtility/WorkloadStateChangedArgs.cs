using System;

namespace Minotec.BenchmarkUtility
{
    /// <summary>
    /// The state a workload has just entered.
    /// </summary>
    public class WorkloadStateChangedArgs : EventArgs
    {
        public WorkloadStateChangedArgs(WorkloadState state)
        {
            State = state;
        }

        public WorkloadState State { get; private set; }
    }
}
