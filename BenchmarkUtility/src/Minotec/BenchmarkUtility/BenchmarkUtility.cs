/*
 * Defines the progress data that a benchmark run sends to its listeners, and a factory that
 * creates each service of the benchmark client. The event kinds mostly come in begin and end
 * pairs, and the factory returns every object through its interface.
 */
using System;


namespace Minotec.BenchmarkUtility
{
    /// <summary>
    /// BenchmarkRun reuses one instance for most events and changes its fields between them, so a
    /// handler should read what it needs during the call.
    /// </summary>
    public class BenchmarkRunEventArgs : EventArgs
    {
        public Type m_Type;

        public string m_Set;
        public string m_Workload;

        public int m_SetIndex;
        public int m_TotalSets;
        public int m_RepeatIndex;
        public int m_TotalRepeats;

        /// <summary>
        /// These are null when no battery is watched or its state could not be read.
        /// </summary>
        public int? m_BatteryChargeRemaining;
        public int? m_BatteryMinutesRemaining;
        public bool? m_BatteryDischarging;

        public string m_Message; //!< For Error callback

        /// <summary>
        /// Resets everything except m_Type, which keeps the last event's kind.
        /// </summary>
        public void Clear()
        {
            m_Set = "";
            m_Workload = "";

            m_SetIndex = 0;
            m_TotalSets = 0;
            m_RepeatIndex = 0;
            m_TotalRepeats = 0;

            m_BatteryChargeRemaining = null;
            m_BatteryMinutesRemaining = null;
            m_BatteryDischarging = null;

            m_Message = "";
        }

        /// <summary>
        /// Begin and End kinds come in pairs around a phase. Cancel, Error, WorkloadResult and
        /// WorkloadLog are single events.
        /// </summary>
        public enum Type
        {
            BeginSystemInfoCollect,
            EndSystemInfoCollect,
            BeginBatteryWait,
            EndBatteryWait,
            BeginBenchmark,
            EndBenchmark,
            BeginSet,
            EndSet,
            BeginSetInit,
            EndSetInit,
            BeginSetWork,
            EndSetWork,
            BeginSetDeinit,
            EndSetDeinit,
            Cancel,
            Error,
            BeginWorkloadSingleInit,
            EndWorkloadSingleInit,
            BeginWorkloadInit,
            EndWorkloadInit,
            BeginWorkloadWork,
            BeginWorkloadWorkExtra,
            EndWorkloadWork,
            BeginWorkloadDeinit,
            EndWorkloadDeinit,
            WorkloadResult,
            WorkloadLog
        };
    }


    /// <summary>
    /// Every call creates a new object, so callers share nothing unless they pass objects on
    /// themselves.
    /// </summary>
    public class BenchmarkUtilityFactory
    {
        public static IBenchmarkRun CreateBenchmarkRun()
        {
            return new BenchmarkClient.BenchmarkRun();
        }

        public static IWorkload CreateWorkload()
        {
            return new BenchmarkClient.WorkloadController();
        }

        public static ISettingsParser CreateSettingsParser()
        {
            return new BenchmarkClient.XmlSettingsParser();
        }

        public static IWorkloadBrokerServer CreateWorkloadBrokerServer()
        {
            return new BenchmarkClient.WorkloadBrokerServer();
        }

        public static IWorkloadBrokerSimulator CreateWorkloadBrokerSimulator()
        {
            return new BenchmarkClient.WorkloadBroker();
        }

        public static ITimer CreateTimer()
        {
            return new BenchmarkClient.StopwatchTimer();
        }

        public static IResultBuilder CreateResultBuilder()
        {
            return new BenchmarkClient.XmlResultBuilder();
        }

        public static IWorkloadResultBuilder CreateWorkloadResultBuilder()
        {
            return new BenchmarkClient.ResultBuilder();
        }

        public static IArchiveReader CreateArchiveReader()
        {
            return new BenchmarkClient.ArchiveReader();
        }

        public static ISystemInfo CreateSystemInfo()
        {
            return new BenchmarkClient.DispatchedSystemInfo();
        }

        public static IFileChecksumCalculator CreateFileChecksumCalculator()
        {
            return new BenchmarkClient.FileChecksumCalculator();
        }

        public static IResultPackage CreateResultPackage()
        {
            return new BenchmarkClient.ResultPackage();
        }

        public static IResultExporter CreateResultExporter()
        {
            return new BenchmarkClient.ResultExporter();
        }

        public static IApplicationInfoBuilder CreateApplicationInfoBuilder()
        {
            return new BenchmarkClient.ApplicationInfoBuilder();
        }

        public static IOnlineMessenger CreateOnlineMessenger()
        {
            return new BenchmarkClient.OnlineService();
        }

        public static IBenchmarkLog CreateBenchmarkLog()
        {
            return new BenchmarkClient.BenchmarkLog();
        }
    }
}
