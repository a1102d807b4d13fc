using Minotec.BenchmarkUtility;
using fmsi_interop;
using System.Threading;
using System.Windows.Threading;

namespace BenchmarkClient
{
    internal partial class DispatchedSystemInfo : ISystemInfo
    {
        public delegate void VoidCallback();
        public delegate string StringCallback();
        public delegate byte[] BytesCallback();
        public delegate int IntCallback();
        public delegate ulong UlongCallback();
        public delegate string StringParamCallback(string par);  
        public delegate void BoolCallback(bool par);  
        public delegate void IntParamCallback(int par);  
        public delegate void LongCallback(long par);  
        
        internal DispatchedSystemInfo()
        {
        }
        
        public void Init()
        {
            // Calling Init a second time does nothing.
            if (this.workerThread != null || this.dispatcher != null)
            {
                return;
            }
            // All calls to the system-info component run on this one worker thread, through its
            // dispatcher.
            this.workerThread = new Thread(StartDispatcher)
            {
                Name = StringTable.ReadSegment194()
            };
            this.workerThread.Start();
            // Waits until the worker thread has created its dispatcher; until then it cannot
            // accept work.
            while (!this.isThreadReady)
            {
                Thread.Sleep(10);
            }
            // Initialisation runs on the worker thread and reports success through isInitialized.
            this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new VoidCallback(InitFMSI));
            if (!this.isInitialized)
            {
                throw new SystemInfoException(StringTable.ReadSegment166());
            }
        }
        
        public void Deinit()
        {
            if (this.dispatcher != null)
            {
                this.dispatcher.InvokeShutdown();
                this.dispatcher = null;
            }
            if (this.workerThread != null)
            {
                // The thread gets 500 ms to leave its dispatcher loop before it is aborted.
                this.workerThread.Join(500);
                if (this.workerThread.IsAlive)
                {
                    this.workerThread.Abort();
                }
                this.workerThread = null;
            }
        }
        
        public void Collect()
        {
            if (!this.isInitialized)
            {
                throw new SystemInfoException(StringTable.ReadSegment190());
            }
            // Only one collection may run at a time. It starts without waiting, and Collecting
            // stays true until it ends.
            if (this.isCollecting)
            {
                throw new SystemInfoException(StringTable.ReadSegment163());
            }
            this.hasPendingData = false;
            this.isCollecting = true;
            this.dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new VoidCallback(CollectFMSI));
        }
        
        public bool Collecting
        {
            get
            {
                return this.isCollecting;
            }
        }
        
        public int GetMultiGPUCount()
        {
            if (!this.isInitialized)
            {
                throw new SystemInfoException(StringTable.ReadSegment190());
            }
            // Invoke blocks until the worker thread has run the call, then the boxed result is
            // cast back to the type the callback returns.
            return (int)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new IntCallback(GetMultiGPUCountFMSI));
        }
        
        public ulong GetMemory()
        {
            if (!this.isInitialized)
            {
                throw new SystemInfoException(StringTable.ReadSegment190());
            }
            return (ulong)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new UlongCallback(GetMemoryFMSI));
        }
        
        public ulong GetCPUMaxClock()
        {
            if (!this.isInitialized)
            {
                throw new SystemInfoException(StringTable.ReadSegment190());
            }
            return (ulong)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new UlongCallback(GetCPUMaxClockFMSI));
        }
        
        public ulong GetCPUIdleClock()
        {
            if (!this.isInitialized)
            {
                throw new SystemInfoException(StringTable.ReadSegment190());
            }
            return (ulong)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new UlongCallback(GetCPUIdleClockFMSI));
        }

        public ulong GetGPUEngineClock()
        {
            if (!this.isInitialized)
            {
                throw new SystemInfoException(StringTable.ReadSegment190());
            }
            return (ulong)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new UlongCallback(GetGPUEngineClockFMSI));
        }

        public ulong GetGPUMemoryClock()
        {
            if (!this.isInitialized)
            {
                throw new SystemInfoException(StringTable.ReadSegment190());
            }
            return (ulong)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new UlongCallback(GetGPUMemoryClockFMSI));
        }

        public void UpdateCPU()
        {
            if (!this.isInitialized)
            {
                throw new SystemInfoException(StringTable.ReadSegment190());
            }
            this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new VoidCallback(UpdateCPUFMSI));
        }
        
        public void UpdateGPU()
        {
            if (!this.isInitialized)
            {
                throw new SystemInfoException(StringTable.ReadSegment190());
            }
            this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new VoidCallback(UpdateGPUFMSI));
        }

        public void UpdateApplications()
        {
            if (!this.isInitialized)
            {
                throw new SystemInfoException(StringTable.ReadSegment190());
            }
            this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new VoidCallback(UpdateApplicationsFMSI));
        }
        
        public void UpdateProcesses()
        {
            if (!this.isInitialized)
            {
                throw new SystemInfoException(StringTable.ReadSegment190());
            }
            this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new VoidCallback(UpdateProcessesFMSI));
        }
        
        public void BeginMonitoring(int interval)
        {
            if (!this.isInitialized)
            {
                throw new SystemInfoException(StringTable.ReadSegment190());
            }
            this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new IntParamCallback(BeginMonitoringFMSI), interval);
        }
        
        public void PauseMonitoring(bool pause)
        {
            if (!this.isInitialized)
            {
                throw new SystemInfoException(StringTable.ReadSegment190());
            }
            this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new BoolCallback(PauseMonitoringFMSI), pause);
        }
        
        public void MonitoringMark(long id)
        {
            if (!this.isInitialized)
            {
                throw new SystemInfoException(StringTable.ReadSegment190());
            }
            this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new LongCallback(MonitoringMarkFMSI), id);
        }
        
        public void EndMonitoring()
        {
            if (!this.isInitialized)
            {
                throw new SystemInfoException(StringTable.ReadSegment190());
            }
            this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new VoidCallback(EndMonitoringFMSI));
        }

        private object comObject;
        private IMinotecSystemInfo2 systemInfo2;
        private IMinotecSystemInfo3 systemInfo3;
        private IMinotecSystemInfoVersion systemInfoVersion;
        private IMinotecSystemInfoMultiGPU multiGpuInfo;
        private IMinotecSystemInfoQuery systemInfoQuery;
        private IMinotecSystemInfoLegacyQuery legacyQuery;         
        private IMinotecSystemInfoQueryStorage storageQuery;        
        private IMinotecSystemInfoMonitoring monitoring;
        private Thread workerThread;
        /// <summary>
        /// These fields are volatile because both the calling thread and the worker thread read and
        /// write them.
        /// </summary>
        private volatile Dispatcher dispatcher = null;
        private volatile bool isThreadReady = false;
        private volatile bool isInitialized = false;
        private volatile bool isCollecting = false;
        private volatile bool hasPendingData = false;
    }
}
