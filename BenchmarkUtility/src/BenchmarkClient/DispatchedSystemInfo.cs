/*
 * Wraps a system-information component, created by ProgID, so that every call into it runs on one
 * dedicated worker thread that runs a WPF dispatcher. Init starts that thread, waits until its
 * dispatcher exists, and then runs InitFMSI on it, which creates the component and casts it to
 * each interface field. Every public query checks isInitialized and then passes the matching
 * private FMSI method to the dispatcher. Invoke blocks the caller until the result comes back,
 * while Collect uses BeginInvoke and reports progress through isCollecting and hasPendingData.
 * Init must come before every other call, and Deinit stops the dispatcher and the thread.
 */
using Minotec.BenchmarkUtility;
using fmsi_interop;
using System.Threading;
using System.Windows.Threading;

namespace BenchmarkClient
{
    internal partial class DispatchedSystemInfo : ISystemInfo
    {
        /// <summary>
        /// Dispatcher.Invoke takes a Delegate, so each FMSI method signature needs a concrete
        /// delegate type: no arguments with a result, or one argument with none.
        /// </summary>
        public delegate void VoidCallback();
        public delegate string StringCallback();
        public delegate byte[] BytesCallback();
        public delegate int IntCallback();
        public delegate ulong UlongCallback();
        public delegate string StringParamCallback(string par);  
        public delegate void BoolCallback(bool par);  
        public delegate void IntParamCallback(int par);  
        public delegate void LongCallback(long par);  
        
        /// <summary>
        /// The constructor does no work; the thread and the component are created only in Init.
        /// </summary>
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
            // The new thread runs StartDispatcher, which sets dispatcher and then isThreadReady,
            // in that order.
            this.workerThread.Start();
            // Waits until the worker thread has created its dispatcher; until then it cannot
            // accept work.
            while (!this.isThreadReady)
            {
                // This polls every 10 ms and has no time limit, so if the worker thread never
                // reaches StartDispatcher's flag, Init waits indefinitely.
                Thread.Sleep(10);
            }
            // Initialisation runs on the worker thread and reports success through isInitialized.
            this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new VoidCallback(InitFMSI));
            // InitFMSI catches its own exceptions, so a failed creation or cast shows up here only
            // as isInitialized still being false.
            if (!this.isInitialized)
            {
                // The thread and dispatcher stay set after this throw, so a second Init returns at
                // the guard without retrying. Only after Deinit clears both fields will Init start
                // over.
                throw new SystemInfoException(StringTable.ReadSegment166());
            }
        }
        
        public void Deinit()
        {
            // InvokeShutdown makes Dispatcher.Run in StartDispatcher return, which lets the worker
            // thread end on its own.
            if (this.dispatcher != null)
            {
                this.dispatcher.InvokeShutdown();
                // isInitialized is not touched here.
                this.dispatcher = null;
            }
            if (this.workerThread != null)
            {
                // The thread gets 500 ms to leave its dispatcher loop before it is aborted.
                this.workerThread.Join(500);
                if (this.workerThread.IsAlive)
                {
                    // Abort is reached only when the thread is still inside a call after the 500
                    // ms wait.
                    this.workerThread.Abort();
                }
                // Clearing the thread together with the dispatcher lets a later Init pass its
                // guard and build a new worker.
                this.workerThread = null;
            }
        }
        
        public void Collect()
        {
            // Every public query starts with this check and throws SystemInfoException before
            // touching dispatcher, which is still null before Init.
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
            // Clearing the flag before the work is queued means readers never see data from an
            // earlier collection marked as pending while a new one runs.
            this.hasPendingData = false;
            this.isCollecting = true;
            // BeginInvoke returns at once. CollectFMSI clears isCollecting when it ends, whether
            // or not collect succeeded.
            this.dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new VoidCallback(CollectFMSI));
        }
        
        /// <summary>
        /// Callers poll this after Collect: true means the worker thread is still inside collect.
        /// </summary>
        public bool Collecting
        {
            get
            {
                return this.isCollecting;
            }
        }
        
        /// <summary>
        /// This blocks on the worker thread; while a Collect is running there, the call waits
        /// behind it in the dispatcher queue.
        /// </summary>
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
            // Every ulong getter follows this pattern, and the unboxing cast must match the
            // delegate's return type exactly or it throws InvalidCastException.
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

        /// <summary>
        /// The Update methods return nothing and run synchronously, unlike Collect, so they return
        /// only once the component has finished.
        /// </summary>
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
            // The extra Invoke argument is handed to BeginMonitoringFMSI as its int parameter; its
            // type must match IntParamCallback.
            this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new IntParamCallback(BeginMonitoringFMSI), interval);
        }
        
        public void PauseMonitoring(bool pause)
        {
            if (!this.isInitialized)
            {
                throw new SystemInfoException(StringTable.ReadSegment190());
            }
            // The bool goes through BoolCallback and is turned into a byte on the worker thread.
            this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new BoolCallback(PauseMonitoringFMSI), pause);
        }
        
        public void MonitoringMark(long id)
        {
            if (!this.isInitialized)
            {
                throw new SystemInfoException(StringTable.ReadSegment190());
            }
            // The mark id goes through LongCallback.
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

        /// <summary>
        /// comObject is the single component instance, and every interface field below is a cast of
        /// it. All are set only by InitFMSI and are used only from code the dispatcher runs on the
        /// worker thread.
        /// </summary>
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
        /// <summary>
        /// Set by the worker thread once dispatcher is assigned. Init spins on it before it uses
        /// dispatcher.
        /// </summary>
        private volatile bool isThreadReady = false;
        /// <summary>
        /// True only after InitFMSI obtained every interface; each public query checks it.
        /// </summary>
        private volatile bool isInitialized = false;
        /// <summary>
        /// Set by Collect on the caller's thread and cleared by CollectFMSI on the worker thread.
        /// </summary>
        private volatile bool isCollecting = false;
        /// <summary>
        /// True only when the last collect finished without throwing; cleared again when the next
        /// Collect starts.
        /// </summary>
        private volatile bool hasPendingData = false;

        /// <summary>
        /// The worker thread's body: it makes the dispatcher that every call to the component
        /// goes through, and runs it until Deinit shuts it down.
        /// </summary>
        private void StartDispatcher()
        {
            // CurrentDispatcher creates a dispatcher bound to the calling thread, which here is
            // the worker thread. dispatcher is written before isThreadReady, so once Init sees the
            // flag, dispatcher is no longer null.
            this.dispatcher = Dispatcher.CurrentDispatcher;
            this.isThreadReady = true;
            // Run keeps processing queued calls on this thread until InvokeShutdown.
            Dispatcher.Run();
        }

        /// <summary>
        /// Creates the system-information component and takes its interfaces; isInitialized
        /// tells whether that worked.
        /// </summary>
        private void InitFMSI()
        {
            try
            {
                // With throwOnError set to true, GetTypeFromProgID throws when the ProgID is not
                // registered. That exception lands in the catch below instead of yielding a null
                // type.
                this.comObject = System.Activator.CreateInstance(System.Type.GetTypeFromProgID("MinotecSystemInfo.SystemInfo", true));
                // Each cast asks the component for another interface. If any one is missing, the
                // InvalidCastException skips the isInitialized assignment, even though earlier
                // fields may already be set.
                this.systemInfo2 = (IMinotecSystemInfo2)this.comObject;
                this.systemInfo3 = (IMinotecSystemInfo3)this.comObject;
                this.systemInfoVersion = (IMinotecSystemInfoVersion)this.comObject;
                this.multiGpuInfo = (IMinotecSystemInfoMultiGPU)this.comObject;
                this.systemInfoQuery = (IMinotecSystemInfoQuery)this.comObject;
                this.legacyQuery = (IMinotecSystemInfoLegacyQuery)this.comObject;
                this.storageQuery = (IMinotecSystemInfoQueryStorage)this.comObject;
                this.monitoring = (IMinotecSystemInfoMonitoring)this.comObject;
                this.isInitialized = true;
            }
            catch (System.Exception)
            {
                // Any failure, in creation or in a cast, only leaves this flag false; Init turns
                // it into a SystemInfoException.
                this.isInitialized = false;
            }
        }

        private void CollectFMSI()
        {
            try
            {
                this.systemInfo3.collect();
                // hasPendingData is reached only when collect returns normally; an exception skips
                // it.
                this.hasPendingData = true;
            }
            finally
            {
                // Running this in finally means Collecting becomes false even after a failed
                // collect, so a caller polling it cannot wait forever.
                this.isCollecting = false;
            }
        }

        private string GetXMLFMSI()
        {
            string xml;
            // Each FMSI getter reads the component's out parameter and returns it, so it fits a
            // delegate with a return value.
            this.systemInfo2.getXML(out xml);
            return xml;
        }

        private string GetStyledXMLFMSI(string style)
        {
            string xml;
            this.systemInfo2.getXMLStyled(out xml, style);
            return xml;
        }

        private byte[] GetUTF8XMLFMSI()
        {
            byte[] xml;
            this.systemInfo3.getUTF8XML(out xml);
            return xml;
        }

        private string GetGuidFMSI()
        {
            string guid;
            this.systemInfo3.getGuid(out guid);
            return guid;
        }

        private string GetCPUNameFMSI()
        {
            string name;
            this.systemInfoQuery.getCPUName(out name);
            return name;
        }

        private string GetCPUVendorFMSI()
        {
            string vendor;
            this.systemInfoQuery.getCPUVendor(out vendor);
            return vendor;
        }

        private string GetGPUNameFMSI()
        {
            string card;
            this.systemInfoQuery.getGPUName(out card);
            return card;
        }

        private string GetOperatingSystemFMSI()
        {
            string os;
            this.systemInfoQuery.getOS(out os);
            return os;
        }

        private string GetStorageInfoFMSI()
        {
            string xml;
            this.storageQuery.getStorageInfo(out xml);
            return xml;
        }

        private string GetXMLVersionFMSI()
        {
            string version;
            this.systemInfoVersion.getXMLVersion(out version);
            return version;
        }

        private string GetBinaryVersionFMSI()
        {
            string version;
            this.systemInfoVersion.getBinVersion(out version);
            return version;
        }

        private int GetMultiGPUCountFMSI()
        {
            uint count;
            this.multiGpuInfo.getMultiGPUCount(out count);
            // The component reports a uint, and the cast gives the int that GetMultiGPUCount
            // unboxes.
            return (int)count;
        }

        private ulong GetMemoryFMSI()
        {
            ulong memory;
            this.systemInfoQuery.getMemory(out memory);
            return memory;
        }

        // Clocks are read fresh (update 1) for the first core or GPU.
        private ulong GetCPUMaxClockFMSI()
        {
            ulong clock;
            this.legacyQuery.getCPUMaxClock(1, 0, out clock);
            return clock;
        }

        private ulong GetCPUIdleClockFMSI()
        {
            ulong clock;
            this.legacyQuery.getCPUIdleClock(1, 0, out clock);
            return clock;
        }

        private ulong GetGPUEngineClockFMSI()
        {
            ulong clock;
            // The GPU clock calls take one argument fewer than the CPU calls, and here only the
            // index 0 is passed.
            this.legacyQuery.getGPUEngineClock(0, out clock);
            return clock;
        }

        private ulong GetGPUMemoryClockFMSI()
        {
            ulong clock;
            this.legacyQuery.getGPUMemoryClock(0, out clock);
            return clock;
        }

        private void UpdateCPUFMSI()
        {
            // The Update calls refresh the component's data and return nothing.
            this.legacyQuery.updateCPU();
        }

        private void UpdateGPUFMSI()
        {
            this.legacyQuery.updateGPU();
        }

        private void UpdateApplicationsFMSI()
        {
            this.legacyQuery.updateApplications();
        }

        private void UpdateProcessesFMSI()
        {
            this.legacyQuery.updateProcesses();
        }

        private void BeginMonitoringFMSI(int interval)
        {
            this.monitoring.beginMonitoring(interval);
        }

        private void PauseMonitoringFMSI(bool pause)
        {
            // pauseMonitoring takes a byte, so true becomes 1 and false becomes 0.
            this.monitoring.pauseMonitoring((byte)(pause ? 1 : 0));
        }

        private void MonitoringMarkFMSI(long id)
        {
            this.monitoring.monitoringMark(id);
        }

        private void EndMonitoringFMSI()
        {
            // EndMonitoring only ends monitoring; the component and its thread stay alive until
            // Deinit.
            this.monitoring.endMonitoring();
        }
    }
}
