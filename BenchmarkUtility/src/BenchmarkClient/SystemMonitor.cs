using System;
using System.Management;

using Minotec.BenchmarkUtility;

namespace BenchmarkClient
{
    /// <summary>
    /// Listens to benchmark run events and turns hardware monitoring on, off or paused so that only
    /// set work is sampled.
    /// </summary>
    class SystemMonitor
    {
        private IBenchmarkRun m_BenchmarkRun;
        private ISystemInfo m_SystemInfo;

        private Boolean bm_IsEnabled = false;
        private int m_MonitoringInterval = 1000;

        public SystemMonitor(IBenchmarkRun benchmarkRun, ISystemInfo systemInfo)
        {
            m_BenchmarkRun = benchmarkRun;
            m_SystemInfo = systemInfo;
            // Subscribes for the monitor's whole lifetime. No handler is ever removed here.
            m_BenchmarkRun.OnBenchmarkRunEvent += new BenchmarkRunEventHandler(this.BenchmarkRunEvent);
        }

        /// <summary>
        /// Returns true when monitoring is enabled.
        /// </summary>
        public Boolean IsEnabled
        {
            get { return bm_IsEnabled; }
            set { bm_IsEnabled = value; }
        }

        /// <summary>
        /// Returns monitoring interval.
        /// </summary>
        public int Interval
        {
            get { return m_MonitoringInterval; }
            set { m_MonitoringInterval = value; }
        }

        public void BenchmarkRunEvent(Object sender, BenchmarkRunEventArgs args)
        {
            // When disabled, the monitor ignores every event, including EndBenchmark, so
            // monitoring started earlier would not be ended here.
            if (!IsEnabled)
            {
                return;
            }

            // the session had begun and it is time to start monitoring
            if (args.m_Type == BenchmarkRunEventArgs.Type.BeginBenchmark)
            {
                // Monitoring starts paused, so nothing is sampled until the first set begins.
                m_SystemInfo.PauseMonitoring(true);
                m_SystemInfo.BeginMonitoring(m_MonitoringInterval);
            }

            if (args.m_Type == BenchmarkRunEventArgs.Type.EndBenchmark)
            {
                m_SystemInfo.EndMonitoring();
            }

            // we are about to run a testcase set and it is about to get measured
            if (args.m_Type == BenchmarkRunEventArgs.Type.BeginSetWork)
            {
                // Gives a running set number across repeats. A repeat index starting at 1 is
                // assumed: with 5 sets, repeat 2 and set 3 give (2 - 1) × 5 + 3 = 8.
                m_SystemInfo.MonitoringMark((args.m_RepeatIndex - 1) * args.m_TotalSets + args.m_SetIndex);
                // The mark comes before unpausing, so samples taken during the set fall after its
                // mark.
                m_SystemInfo.PauseMonitoring(false);
            }

            // a set's results have been gathered
            if (args.m_Type == BenchmarkRunEventArgs.Type.EndSetWork)
            {
                // Pauses between sets so work that is not measured stays out of the samples.
                m_SystemInfo.PauseMonitoring(true);
            }
        }
    }
}
