using System;
using Minotec.BenchmarkUtility;

namespace Minotec.PCMark7.PCMarkEssence
{
    /// <summary>
    /// Pauses and resumes system monitoring around each test set, so that samples are taken only
    /// while a set is running.
    /// </summary>
    internal class SystemMonitor
    {
        IBenchmarkRun m_BenchmarkRun;
        ISystemInfo m_SystemInfo;
        bool m_IsEnabled;
        int m_Interval = 1000;

        public SystemMonitor(IBenchmarkRun benchmarkRun, ISystemInfo systemInfo)
        {
            m_BenchmarkRun = benchmarkRun;
            m_SystemInfo = systemInfo;
            // Subscribes in the constructor, but every event is ignored until IsEnabled is set to
            // true, since it defaults to false.
            m_BenchmarkRun.OnBenchmarkRunEvent += BenchmarkRunEvent;
        }

        public bool IsEnabled
        {
            get { return m_IsEnabled; }
            set { m_IsEnabled = value; }
        }

        public int Interval
        {
            get { return m_Interval; }
            // The interval is read only on the BeginBenchmark event, so changing it later does not
            // affect a run already in progress.
            set { m_Interval = value; }
        }

        public void BenchmarkRunEvent(object sender, BenchmarkRunEventArgs args)
        {
            if (!m_IsEnabled)
                return;

            if (args.m_Type == BenchmarkRunEventArgs.Type.BeginBenchmark)
            {
                // Monitoring is paused before it begins, so nothing is sampled until the first
                // BeginSetWork.
                m_SystemInfo.PauseMonitoring(true);
                m_SystemInfo.BeginMonitoring(m_Interval);
            }

            if (args.m_Type == BenchmarkRunEventArgs.Type.EndBenchmark)
                m_SystemInfo.EndMonitoring();

            if (args.m_Type == BenchmarkRunEventArgs.Type.BeginSetWork)
            {
                // The mark is a running set number with a 1-based repeat index. For example,
                // repeat 2, 5 total sets and set index 3 give (2 - 1) * 5 + 3 = 8.
                m_SystemInfo.MonitoringMark((args.m_RepeatIndex - 1) * args.m_TotalSets + args.m_SetIndex);
                m_SystemInfo.PauseMonitoring(false);
            }

            if (args.m_Type == BenchmarkRunEventArgs.Type.EndSetWork)
                m_SystemInfo.PauseMonitoring(true);
        }
    }
}
