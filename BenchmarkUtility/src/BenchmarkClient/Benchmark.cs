/*
 * Runs a benchmark described in XML and flattens its results for export. BenchmarkRun copies the
 * definition given to SetBenchmarkXml and reads its settings, sets and workloads in
 * BenchmarkStep_Init on the caller's thread. It then runs the enabled sets on a thread-pool
 * thread, repeating as configured, and writes each repeat's status, timestamps and workload
 * results back into that same copy under a workloads element. Progress goes out through
 * OnBenchmarkRunEvent, using one shared and reused argument object, and set events also go out as
 * window messages. ResultExporter walks such result documents and writes every exported value as
 * one flat element, named through FormatIdentifier. SetBenchmarkXml must be called before Run, and
 * Running stays true until the worker thread has ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Threading;
using System.Windows.Forms;

using Minotec.BenchmarkUtility;

namespace BenchmarkClient
{
    partial class ResultExporter : IResultExporter
    {
        public ResultExporter()
        {
        }

        /// <summary>
        /// Wraps the single result in a list and exports it with no tags, so one result comes out
        /// in the same layout as many.
        /// </summary>
        public XElement Export(XElement result, ResultExporterDetailLevel details)
        {
            List<XElement> resultList = new List<XElement>();
            resultList.Add(result);

            return Export(resultList, null, details);
        }

        /// <summary>
        /// Builds a root holding a "results" element with one "result" per input, in input order.
        /// Each DetailLevel part is a bit flag tested with '&amp;', so any combination can be asked
        /// for. Tags are looked up by the XElement object itself, because XElement keeps reference
        /// equality as a dictionary key, so a caller must key the dictionary with the same
        /// instances it passes in.
        /// </summary>
        public XElement Export(IEnumerable<XElement> results, Dictionary<XElement, string> resultTags, ResultExporterDetailLevel details)
        {
            XElement root = new XElement("pcmark7Result");
            XElement subRoot = new XElement("results");
            root.Add(subRoot);

            // One builder serves every result; SetBenchmarkXml rebinds it to the current result
            // before each read further down.
            IApplicationInfoBuilder appInfoBuilder = BenchmarkUtilityFactory.CreateApplicationInfoBuilder();

            foreach (XElement result in results)
            {
                XElement singleResult = new XElement("result");
                subRoot.Add(singleResult);

                // A tag is written only when the caller supplied one for this exact element.
                if (resultTags != null && resultTags.ContainsKey(result))
                {
                    singleResult.Add(new XElement("tag", resultTags[result]));
                }

                // Scores are written as two elements: the clientId names an element holding the
                // overloadId, and the same clientId with "_PerFrameMs" names the raw score text.
                // For example, clientId "Overall Score" with overloadId "x" and score "57.2" gives
                // Overall_Score = x and Overall_Score_PerFrameMs = 57.2.
                if ((details & ResultExporterDetailLevel.Scores) != 0 && result.Element("scores") != null)
                {
                    if (result.Element("scores").Elements("score") != null)
                    {
                        IEnumerable<XElement> scores = result.Element("scores").Elements("score");

                        foreach (XElement score in scores)
                        {
                            string name = score.Element("overloadId") != null ? score.Element("overloadId").Value : "";

                            // If name is "" we won't export it
                            if (name != "")
                            {
                                string exportName = score.Element("clientId") != null ? score.Element("clientId").Value : "";
                                // A missing clientId becomes "", which FormatIdentifier turns into
                                // "_", so such scores still get a valid element name.
                                exportName = FormatIdentifier(exportName);

                                XElement scoreNameXml = new XElement(exportName);
                                singleResult.Add(scoreNameXml);
                                scoreNameXml.Value = name;

                                string scoreValueString = score.Element("score") != null ? score.Element("score").Value : "";
                                // A score is written only if it parses and its absolute value is
                                // at least 0.0001. For example, 0.00005 is dropped while -0.5 is
                                // kept. Unlike primary results, the original text is written, not
                                // a reformatted number.
                                double? scoreValueDouble = ResultValueConversion.ParseToDouble(scoreValueString);
                                // if score is very near zero, we won't export it
                                if (scoreValueDouble != null && !(System.Math.Abs((double)scoreValueDouble) < 0.0001))
                                {
                                    string exportScoreName = score.Element("clientId") != null ? score.Element("clientId").Value : "";
                                    exportScoreName = exportScoreName + "_PerFrameMs";
                                    exportScoreName = FormatIdentifier(exportScoreName);

                                    XElement scoreXml = new XElement(exportScoreName);
                                    singleResult.Add(scoreXml);
                                    scoreXml.Value = scoreValueString;
                                }
                            }
                        }
                    }
                }

                // Everything from here on, including the system and benchmark info blocks below,
                // sits inside this check, so a result without a "workloads" element gets only its
                // tag and scores.
                if (result.Element("workloads") != null)
                {
                    if (result.Element("workloads").Elements("workload") != null)
                    {
                        // Collects all workload values first under their final names. Keys are
                        // unique, so a later primary result with the same name overwrites an
                        // earlier one. Secondary results and log lines instead search for a free
                        // name. The values are written in sorted key order afterwards, not in
                        // document order.
                        IDictionary<string, string> values = new SortedDictionary<string, string>();
                        IEnumerable<XElement> workloadSets = result.Element("workloads").Elements("workload");

                        foreach (XElement workloadSet in workloadSets)
                        {
                            string setName = workloadSet.Element("clientId") != null ? workloadSet.Element("clientId").Value : "";
                            // The set's clientId is the first part of every key built for the runs
                            // below it.
                            setName = FormatIdentifier(setName);

                            if (workloadSet.Element("runs") != null)
                            {
                                IEnumerable<XElement> workloadSetRuns = workloadSet.Element("runs").Elements("run");
                                foreach (XElement workloadSetRun in workloadSetRuns)
                                {
                                    if (workloadSetRun.Element("workloads") != null)
                                    {
                                        if (workloadSetRun.Element("workloads").Elements("workload") != null)
                                        {
                                            string workloadSetRunName = workloadSetRun.Element("clientId") != null ? workloadSetRun.Element("clientId").Value : "";
                                            // When a run has the same clientId as its set, the
                                            // name is used only once in the key, as built just
                                            // below.
                                            workloadSetRunName = FormatIdentifier(workloadSetRunName);

                                            foreach (XElement workFlowWorkload in workloadSetRun.Element("workloads").Elements("workload"))
                                            {
                                                string indexString = "";
                                                // Without RepeatIndices the index part stays "", so
                                                // every repeat of a run maps to the same primary key
                                                // and only the last repeat's value survives.
                                                if ((details & ResultExporterDetailLevel.RepeatIndices) != 0)
                                                {
                                                    // With RepeatIndices set, each workload element is
                                                    // expected to carry an "index" attribute.
                                                    indexString = workFlowWorkload.Attribute("index").Value;
                                                }

                                                // For example, set "Video" with run "Video" and
                                                // index "2" gives "Video_2". Run "Play" instead
                                                // gives "Video_Play_2". Without indices the first
                                                // case gives "Video_".
                                                string setNameDotRunName = (setName == workloadSetRunName) ? FormatIdentifier(setName + "_" + indexString) : FormatIdentifier(setName + "_" + workloadSetRunName + "_" + indexString);

                                                // WorkloadResult
                                                {
                                                    XElement workloadResult = workFlowWorkload.Element("result");
                                                    if (workloadResult != null)
                                                    {
                                                        // The variable named resultValue actually holds the
                                                        // unit attribute, which becomes the last part of the
                                                        // key.
                                                        string resultValue = workloadResult.Attribute("unit") != null ? workloadResult.Attribute("unit").Value : "";
                                                        string resultName = workloadResult.Attribute("resultName") != null ? workloadResult.Attribute("resultName").Value : "";

                                                        string resultScore = "";
                                                        // The value is parsed and written again through
                                                        // FormatStandardResult. Text that does not parse
                                                        // leaves an empty element, which is still written
                                                        // when PrimaryResults is set.
                                                        double? workloadScoreDouble = ResultValueConversion.ParseToDouble(workloadResult.Value);
                                                        if (workloadScoreDouble != null)
                                                        {
                                                            resultScore = ResultValueConversion.FormatStandardResult(((double)workloadScoreDouble));
                                                        }

                                                        // For example, prefix "Video_2", resultName
                                                        // "Playback" and unit "fps" give the key
                                                        // "Video_2_Playback_fps".
                                                        string workloadName = FormatIdentifier(setNameDotRunName + "_" + resultName + "_" + resultValue);
                                                        if ((details & ResultExporterDetailLevel.PrimaryResults) != 0)
                                                        {
                                                            values[workloadName] = resultScore;
                                                        }
                                                    }
                                                }


                                                // SecondaryResults
                                                if ((details & ResultExporterDetailLevel.SecondaryResults) != 0 && workFlowWorkload.Element("secondaryResults") != null)
                                                {
                                                    if (workFlowWorkload.Element("secondaryResults") != null && workFlowWorkload.Element("secondaryResults").Elements("secondaryResult") != null)
                                                    {
                                                        foreach (XElement workloadSecondaryItem in workFlowWorkload.Element("secondaryResults").Elements("secondaryResult"))
                                                        {
                                                            string resultValue = workloadSecondaryItem.Attribute("unit") != null ? workloadSecondaryItem.Attribute("unit").Value : "";
                                                            string resultName = workloadSecondaryItem.Attribute("resultName") != null ? workloadSecondaryItem.Attribute("resultName").Value : "";
                                                            // Counts up from 1 until a key is free, so equal
                                                            // secondary names never overwrite each other. Two
                                                            // "Load" results in "s" in one run become
                                                            // Video_2_SecondaryResult1_Load_s and
                                                            // Video_2_SecondaryResult2_Load_s. Secondary values
                                                            // keep their raw text.
                                                            int collisionIndex = 0;
                                                            string secondaryName;
                                                            do
                                                            {
                                                                ++collisionIndex;
                                                                secondaryName = FormatIdentifier(setNameDotRunName + "_SecondaryResult" + collisionIndex + "_" + resultName + "_" + resultValue);
                                                            }
                                                            while (values.ContainsKey(secondaryName));

                                                            values[secondaryName] = workloadSecondaryItem.Value;
                                                        }
                                                    }
                                                }


                                                // Log
                                                if ((details & ResultExporterDetailLevel.Log) != 0 && workFlowWorkload.Element("log") != null)
                                                {
                                                    if (workFlowWorkload.Element("log") != null && workFlowWorkload.Element("log").Elements("logLine") != null)
                                                    {
                                                        foreach (XElement logLine in workFlowWorkload.Element("log").Elements("logLine"))
                                                        {
                                                            string sequenceNumber = logLine.Attribute("sequenceNumber") != null ? logLine.Attribute("sequenceNumber").Value : "";
                                                            string level = logLine.Attribute("level") != null ? logLine.Attribute("level").Value : "";

                                                            // Log lines get numbered the same way, keyed by
                                                            // level and sequence number, so lines repeating
                                                            // across unindexed repeats are all kept.
                                                            int collisionIndex = 0;
                                                            string name;
                                                            do
                                                            {
                                                                ++collisionIndex;
                                                                name = FormatIdentifier(setNameDotRunName + "_LogLine" + collisionIndex + "_" + level + "_" + sequenceNumber);
                                                            }
                                                            while (values.ContainsKey(name));

                                                            values[name] = logLine.Value;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Values from all sets of this result are written only here, after the
                        // whole walk, in the dictionary's sorted key order.
                        foreach (string name in values.Keys)
                        {
                            XElement singleResultValue = new XElement(name);
                            singleResult.Add(singleResultValue);
                            singleResultValue.Value = values[name];
                        }

                        if ((details & ResultExporterDetailLevel.SystemInfo) != 0)
                        {
                            // Rebinds the shared builder to this result before reading its system
                            // fields.
                            appInfoBuilder.SetBenchmarkXml(result);

                            singleResult.Add(new XElement(ApplicationInfoName.SystemCPU, appInfoBuilder.GetInfo(ApplicationInfoName.SystemCPU)));
                            singleResult.Add(new XElement(ApplicationInfoName.SystemGPU, appInfoBuilder.GetInfo(ApplicationInfoName.SystemGPU)));
                            singleResult.Add(new XElement(ApplicationInfoName.SystemOS, appInfoBuilder.GetInfo(ApplicationInfoName.SystemOS)));
                            singleResult.Add(new XElement(ApplicationInfoName.SystemMemory, appInfoBuilder.GetInfo(ApplicationInfoName.SystemMemory)));

                            // Adds the install id and a copy of the storage details.
                            AddMachineSpecificInfoToResultXml(singleResult, appInfoBuilder);
                        }

                        if ((details & ResultExporterDetailLevel.BenchmarkInfo) != 0)
                        {
                            // The builder is bound again here because the system info block may
                            // have been skipped.
                            appInfoBuilder.SetBenchmarkXml(result);
                            DateTime? benchmarkFinishTime = appInfoBuilder.GetTimeInfo(ApplicationInfoName.BenchmarkFinishTime);
                            if (benchmarkFinishTime != null)
                            {
                                singleResult.Add(new XElement(ApplicationInfoName.BenchmarkFinishTime, ((DateTime)benchmarkFinishTime).ToString(StringTable.ReadSegment084())));
                            }

                            string defaultConfig = appInfoBuilder.GetInfo(ApplicationInfoName.DefaultSettings);
                            // With BenchmarkInfo, this element is always written. It holds one of
                            // two fixed texts, depending on whether the recorded default settings
                            // equal the marker value.
                            singleResult.Add(new XElement(ApplicationInfoName.DefaultSettings, (defaultConfig == StringTable.DefaultSettingsMarker() ? StringTable.DefaultSettingsMatchText() : StringTable.DefaultSettingsMismatchText())));

                            string systemPath = appInfoBuilder.GetInfo(ApplicationInfoName.SystemStoragePath);
                            // Both storage paths are written only when present and non-empty. The
                            // secondary path is read as a user setting, not as general info.
                            if (systemPath != null && systemPath != "")
                            {
                                singleResult.Add(new XElement(ApplicationInfoName.SystemStoragePath, systemPath));
                            }

                            string secondaryPath = appInfoBuilder.GetUserSetting(ApplicationInfoName.SecondaryStoragePath);
                            if (secondaryPath != null && secondaryPath != "")
                            {
                                singleResult.Add(new XElement(ApplicationInfoName.SecondaryStoragePath, secondaryPath));
                            }
                        }
                    }
                }
            }

            subRoot.Add(new XElement("result"));

            return root;
        }

        /// <summary>
        /// Makes a valid element name of any text: each character that may not stand in a name
        /// becomes '_', and a name that is empty or does not start with a letter or '_' gets a
        /// leading '_'. For example "3D Mark.1" gives "_3D_Mark_1".
        /// </summary>
        private static string FormatIdentifier(string text)
        {
            System.Text.StringBuilder identifier = new System.Text.StringBuilder();
            foreach (char c in text)
            {
                // Only letters, digits and '_' are kept; spaces, '.' and '-' all become '_'.
                // char.IsLetterOrDigit accepts non-ASCII letters and digits, so those stay.
                identifier.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
            }
            // Covers both an empty input and a leading digit or underscore-replaced character. For
            // example, "" becomes "_" and "7zip" becomes "_7zip".
            if (identifier.Length == 0 || !(char.IsLetter(identifier[0]) || identifier[0] == '_'))
            {
                identifier.Insert(0, '_');
            }
            return identifier.ToString();
        }

        /// <summary>
        /// Adds what tells this machine apart: its install id and its storage info.
        /// </summary>
        private static void AddMachineSpecificInfoToResultXml(XElement singleResult, IApplicationInfoBuilder appInfoBuilder)
        {
            singleResult.Add(new XElement(ApplicationInfoName.InstallId, appInfoBuilder.GetInfo(ApplicationInfoName.InstallId)));
            XElement storage = appInfoBuilder.GetInfoXml(ApplicationInfoName.SystemStorage);
            if (storage != null)
            {
                // The storage element's children are placed under a new element. Children that
                // already have a parent are cloned by LINQ to XML, so the builder's own XML is
                // left unchanged.
                singleResult.Add(new XElement(ApplicationInfoName.SystemStorage, storage.Elements()));
            }
        }
    }

    partial class BenchmarkRun : IBenchmarkRun
    {
        /// <summary>
        /// A deep copy of the definition, made in SetBenchmarkXml, so the caller's element is never
        /// changed. The run adds its results to this copy, and GetBenchmarkXml returns it.
        /// </summary>
        private XElement m_ResultXml;

        /// <summary>
        /// This is the default timeout in milliseconds for the pre and post work commands. It is
        /// also the wait bound used when kept-alive workloads are ended.
        /// </summary>
        private const int c_CommandTimeoutInfinite = 600000; // 10 min.

        /// <summary>
        /// Raised on the worker thread for run progress, and on the caller's thread by Cancel.
        /// </summary>
        public event BenchmarkRunEventHandler OnBenchmarkRunEvent;

        public void SetBenchmarkXml(XElement resultXml)
        {
            m_ResultXml = new XElement(resultXml);
        }

        public XElement GetBenchmarkXml()
        {
            return m_ResultXml;
        }

        /// <summary>
        /// Optional. When set, its collection runs and is waited for before the benchmark begins.
        /// </summary>
        public ISystemInfo SystemInfo { get; set; }

        /// <summary>
        /// Holds one "set" element of the definition together with its merged settings and the data
        /// for the current repeat. m_Node and the workloads' m_Node point into m_ResultXml itself.
        /// </summary>
        private class BenchmarkSet
        {
            public XElement m_Node;
            public string m_Name;
            public XElement m_XName;
            public XElement m_Settings;
            public bool m_Enabled;
            public int m_PreWorkSleep;
            public string m_PreWorkCommandBinary;
            public string m_PreWorkCommandArguments;
            public int m_PreWorkCommandTimeout;
            public string m_PostWorkCommandBinary;
            public string m_PostWorkCommandArguments;
            public int m_PostWorkCommandTimeout;
            public string m_CommandDir;
            /// <summary>
            /// A value of 0 is used when the setting is absent. It is passed with every set-level
            /// event to the window messenger.
            /// </summary>
            public uint m_WindowMessageIdentifier;

            // Run time data
            public DateTime? m_TimeInitBegin;
            public DateTime? m_TimeInitEnd;
            public DateTime? m_TimeWorkBegin;
            public DateTime? m_TimeWorkEnd;
            public DateTime? m_TimeDeinitBegin;
            public DateTime? m_TimeDeinitEnd;
            /// <summary>
            /// Holds the first failure only, through SetStatus. StatusOK tells RunSet whether work
            /// may start.
            /// </summary>
            public StatusCode m_Status;

            // Workload data
            public List<WorkloadItem> m_AllWorkloads = new List<WorkloadItem>(); //!< All workloads in set
            public List<WorkloadItem> m_CurrentWorkloads = new List<WorkloadItem>(); //!< Active workloads for currently executed sequence

            // Special methods
            // Reset runtime data for consecutive execution after a loop
            public void ResetRuntimeData()
            {
                // Called before every repeat of the set. Timestamps go back to null, so TimeXml
                // leaves out phases not reached this time. The workloads' m_Workload instances are
                // not cleared, so kept-alive workloads carry over to later repeats.
                m_TimeInitBegin = null;
                m_TimeInitEnd = null;
                m_TimeWorkBegin = null;
                m_TimeWorkEnd = null;
                m_TimeDeinitBegin = null;
                m_TimeDeinitEnd = null;
                m_Status = StatusCode.OK;

                m_CurrentWorkloads.Clear();

                foreach (WorkloadItem workload in m_AllWorkloads)
                {
                    workload.ResetRuntimeData();
                }
            }

            /// <summary>
            /// Only the first non-OK status is stored. For example, InitFail followed by Cancel
            /// leaves InitFail.
            /// </summary>
            public void SetStatus(StatusCode statusCode)
            {
                if (m_Status == StatusCode.OK)
                {
                    m_Status = statusCode;
                }
            }

            public bool StatusOK()
            {
                return (m_Status == StatusCode.OK);
            }
        };

        /// <summary>
        /// One workload of a set. Its m_Workload instance may be shared with other items that have
        /// the same stay-alive tag, and it is null whenever no live instance is attached.
        /// </summary>
        private class WorkloadItem
        {
            public XElement m_Node;
            public string m_Name;
            public XElement m_XName;
            public XElement m_Settings;
            public IWorkload m_Workload;
            public bool m_Enabled;
            public bool m_StayAlive;
            /// <summary>
            /// Defaults to the workload's name. Kept-alive items share an instance only when their
            /// tags match.
            /// </summary>
            public string m_StayAliveTag;
            public bool m_AllowFail;
            /// <summary>
            /// Written as the single result of a workload that failed but was allowed to fail.
            /// </summary>
            public double m_DefaultFailResult;

            // Run time data
            public DateTime? m_TimeSingleInitBegin;
            public DateTime? m_TimeSingleInitEnd;
            public DateTime? m_TimeInitBegin;
            public DateTime? m_TimeInitEnd;
            public DateTime? m_TimeWorkBegin;
            /// <summary>
            /// Set when the workload first reports extra work. RunSetWork also uses it as the flag
            /// that the workload needs Finish.
            /// </summary>
            public DateTime? m_TimeWorkExtra;
            public DateTime? m_TimeWorkEnd;
            public DateTime? m_TimeDeinitBegin;
            public DateTime? m_TimeDeinitEnd;
            public StatusCode m_Status;
            public string m_LogPath;

            // Special methods
            // Reset runtime data for consecutive execution after a loop
            public void ResetRuntimeData()
            {
                m_TimeSingleInitBegin = null;
                m_TimeSingleInitEnd = null;
                m_TimeInitBegin = null;
                m_TimeInitEnd = null;
                m_TimeWorkBegin = null;
                m_TimeWorkExtra = null;
                m_TimeWorkEnd = null;
                m_TimeDeinitBegin = null;
                m_TimeDeinitEnd = null;
                m_Status = StatusCode.OK;
                m_LogPath = "";
            }

            public void SetStatus(StatusCode statusCode)
            {
                if (m_Status == StatusCode.OK)
                {
                    m_Status = statusCode;
                }
            }
        };

        // Benchmark Run members
        private List<BenchmarkSet> m_AllSets = new List<BenchmarkSet>();
        /// <summary>
        /// The outer loop in BenchmarkStep_Run counts 1 through this value. At 0 or below no set
        /// runs, but disabled sets are still marked.
        /// </summary>
        private int m_Repeats = 1;
        private string m_OnlineMessagingContextRegexString = "";
        private int m_OnlineMessagesPollingIntervallMs = 1000;
        /// <summary>
        /// The sleep or wait step in milliseconds used by every polling loop of the run.
        /// </summary>
        private int m_PollIntervalMs = 100;

        // Running state variables
        private volatile bool m_CancelRequired = false;
        /// <summary>
        /// Both flags are volatile because Cancel and Running are used from the caller's thread
        /// while the worker thread reads them. The worker thread also clears m_Running at the end.
        /// </summary>
        private volatile bool m_Running = false;

        // Variables described on a per-run-basis
        private XElement m_GeneralResultState; // Just to keep track of results
        /// <summary>
        /// When true, no workload becomes current, so each set still raises all its events and
        /// records a repeat status, but does no work.
        /// </summary>
        private bool m_RunThreadBenchmarkExecutionIsDisabled = false;
        private bool m_RunThreadRevolutionKillEnabled = false;
        /// <summary>
        /// When false, each repeat replaces the earlier repeat's results instead of adding to them.
        /// </summary>
        private bool m_RunThreadRepeatResults = false;
        /// <summary>
        /// Set just after BeginBenchmark is raised, so EndBenchmark is only raised when a matching
        /// begin went out.
        /// </summary>
        private bool m_RunThreadBenchmarkExecutionBegan = false;
        /// <summary>
        /// Null unless run_on_battery is set. Its presence turns on the battery wait and the
        /// battery fields of events.
        /// </summary>
        private IBatteryStatus m_Battery;
        private bool m_RunOnBattery;
        private int m_RepeatsDone;

        // Output
        private BenchmarkRunEventArgs m_EventArgs = new BenchmarkRunEventArgs();
        private WindowMessenger m_WindowMessenger;

        /// <summary>
        /// True from a successful Run until the worker thread's finally block runs. It is already
        /// true when Run returns.
        /// </summary>
        public bool Running
        {
            get { return m_Running; }
        }

        /// <summary>
        /// Init runs on the caller's thread. If it fails, an Error event is raised and no thread
        /// starts. The cancel flag is cleared only after a successful init, so a Cancel before Run
        /// is forgotten.
        /// </summary>
        public void Run()
        {
            // Initialize run state
            if (BenchmarkStep_Init())
            {
                m_CancelRequired = false;
                m_Running = true;

                // Queue the work item to a background thread
                ThreadPool.QueueUserWorkItem(new WaitCallback(BenchmarkStep_Run));
            }
        }

        /// <summary>
        /// Only the first call raises the Cancel event; the flag stays set until the next Run. A
        /// fresh argument object is used so that the worker's shared m_EventArgs is not changed
        /// from this thread.
        /// </summary>
        public void Cancel()
        {
            if (!m_CancelRequired)
            {
                m_CancelRequired = true;

                BenchmarkRunEventArgs eventArgs = new BenchmarkRunEventArgs();
                eventArgs.m_Type = BenchmarkRunEventArgs.Type.Cancel;
                if (OnBenchmarkRunEvent != null)
                {
                    OnBenchmarkRunEvent(this, eventArgs);
                }
            }
        }

        /// <summary>
        /// Display names for the listed codes. StatusCodeName falls back to the enum name for codes
        /// not listed here, such as Disabled and BatteryDepleted.
        /// </summary>
        public static Dictionary<StatusCode, string> StatusCodeNames = new Dictionary<StatusCode, string>()
        {
            { StatusCode.OK, StringTable.StatusNameOk() },
            { StatusCode.SingleInitFail, StringTable.ReadSegment067() },
            { StatusCode.InitFail, StringTable.ReadSegment068() },
            { StatusCode.WorkFail, StringTable.ReadSegment069() },
            { StatusCode.Cancel, StringTable.ReadSegment070() }
        };


        internal BenchmarkRun()
        {
            m_WindowMessenger = new WindowMessenger(StringTable.ReadSegment112());
        }

        /// <summary>
        /// Reads the definition that SetBenchmarkXml was given, as the planner writes it:
        /// benchmark/settings/setting (name, value) and benchmark/sets/set, each set with a name,
        /// its own settings and workloads/workload (name, settings). A set's settings come before
        /// the benchmark's and a workload's before its set's, so the nearest value wins.
        /// </summary>
        private bool BenchmarkStep_Init()
        {
            // Any exception here, for example a set or workload with no "name" element, is
            // reported through RaiseError, and Run then does not start.
            try
            {
                m_AllSets.Clear();
                // A missing settings element becomes an empty one, so every value takes its
                // default.
                XElement benchmarkSettings = m_ResultXml.Element("settings") ?? new XElement("settings");
                XmlSettingsParser settings = NewSettingsParser(benchmarkSettings);
                // Writes a process-wide setting, so each Init overwrites it.
                GlobalSettings.Platform.Id = settings.GetValue("platform", GlobalSettings.Platform.Id);
                m_Repeats = (int)settings.GetLongValue("repeat_count", 1);
                m_PollIntervalMs = (int)settings.GetLongValue("poll_interval", m_PollIntervalMs);
                m_OnlineMessagingContextRegexString = settings.GetValue("online_messaging_context_regex", m_OnlineMessagingContextRegexString);
                m_OnlineMessagesPollingIntervallMs = (int)settings.GetLongValue("online_messages_polling_interval", m_OnlineMessagesPollingIntervallMs);
                m_RunThreadBenchmarkExecutionIsDisabled = settings.GetBoolValue("disable_benchmark_execution", false);
                m_RunThreadRevolutionKillEnabled = settings.GetBoolValue("revolution_kill", false);
                m_RunThreadRepeatResults = settings.GetBoolValue("repeat_results", true);
                m_RunOnBattery = settings.GetBoolValue("run_on_battery", false);

                XElement sets = m_ResultXml.Element("sets") ?? new XElement("sets");
                foreach (XElement setNode in sets.Elements("set"))
                {
                    BenchmarkSet set = new BenchmarkSet();
                    set.m_Node = setNode;
                    set.m_XName = setNode.Element("name");
                    set.m_Name = set.m_XName.Value;
                    // The merged element holds copies, because elements that already have a parent
                    // are cloned on add. The definition's own settings nodes therefore stay where
                    // they are.
                    set.m_Settings = new XElement("settings", setNode.Elements("settings").Elements(), benchmarkSettings.Elements());
                    XmlSettingsParser setSettings = NewSettingsParser(set.m_Settings);
                    set.m_Enabled = setSettings.GetBoolValue("enabled", true);
                    set.m_PreWorkSleep = (int)setSettings.GetLongValue("pre_work_sleep", 0);
                    set.m_PreWorkCommandBinary = setSettings.GetValue("pre_work_command_binary");
                    set.m_PreWorkCommandArguments = setSettings.GetValue("pre_work_command_arguments");
                    set.m_PreWorkCommandTimeout = (int)setSettings.GetLongValue("pre_work_command_timeout", c_CommandTimeoutInfinite);
                    set.m_PostWorkCommandBinary = setSettings.GetValue("post_work_command_binary");
                    set.m_PostWorkCommandArguments = setSettings.GetValue("post_work_command_arguments");
                    set.m_PostWorkCommandTimeout = (int)setSettings.GetLongValue("post_work_command_timeout", c_CommandTimeoutInfinite);
                    // command_dir falls back to base_binary_path when absent.
                    set.m_CommandDir = setSettings.GetValue("command_dir", setSettings.GetValue("base_binary_path"));
                    set.m_WindowMessageIdentifier = (uint)setSettings.GetLongValue("window_message_identifier", 0);

                    XElement workloads = setNode.Element("workloads") ?? new XElement("workloads");
                    foreach (XElement workloadNode in workloads.Elements("workload"))
                    {
                        WorkloadItem workload = new WorkloadItem();
                        workload.m_Node = workloadNode;
                        workload.m_XName = workloadNode.Element("name");
                        workload.m_Name = workload.m_XName.Value;
                        // The workload's merged settings include its set's merged settings, which
                        // include the benchmark's. This string is what the workload receives as
                        // its Settings at creation.
                        workload.m_Settings = new XElement("settings", workloadNode.Elements("settings").Elements(), set.m_Settings.Elements());
                        XmlSettingsParser workloadSettings = NewSettingsParser(workload.m_Settings);
                        workload.m_Enabled = workloadSettings.GetBoolValue("enabled", true);
                        workload.m_StayAlive = workloadSettings.GetBoolValue("stay_alive", false);
                        workload.m_StayAliveTag = workloadSettings.GetValue("stay_alive_tag", workload.m_Name);
                        workload.m_AllowFail = workloadSettings.GetBoolValue("allow_fail", false);
                        workload.m_DefaultFailResult = workloadSettings.GetDoubleValue("default_fail_result", 0.0);
                        set.m_AllWorkloads.Add(workload);
                    }
                    // Starts the new set with empty runtime data and empty current workloads.
                    set.ResetRuntimeData();
                    m_AllSets.Add(set);
                }

                // The results go into the same document, in the layout ResultExporter reads.
                m_GeneralResultState = m_ResultXml.Element("workloads");
                // The results container is created on first run and reused on later runs of the
                // same document.
                if (m_GeneralResultState == null)
                {
                    m_GeneralResultState = new XElement("workloads");
                    m_ResultXml.Add(m_GeneralResultState);
                }
                m_Battery = m_RunOnBattery ? new BatteryStatus() : null;
                m_RepeatsDone = 0;
                // Cleared so that a worker thread failing before BeginBenchmark raises no
                // EndBenchmark.
                m_RunThreadBenchmarkExecutionBegan = false;
                return true;
            }
            catch (Exception e)
            {
                RaiseError(e.Message);
                return false;
            }
        }

        private static XmlSettingsParser NewSettingsParser(XElement settings)
        {
            XmlSettingsParser parser = new XmlSettingsParser();
            parser.Settings = settings;
            return parser;
        }

        /// <summary>
        /// The run on its worker thread: the system info first, then every enabled set in order,
        /// as many times as the definition repeats it, until the end or a cancel.
        /// </summary>
        private void BenchmarkStep_Run(object state)
        {
            // Any exception from a set, command or result parse ends the whole run with one Error
            // event. The finally block then still closes the benchmark and clears Running.
            try
            {
                if (SystemInfo != null)
                {
                    Raise(BenchmarkRunEventArgs.Type.BeginSystemInfoCollect, null);
                    SystemInfo.Init();
                    SystemInfo.Collect();
                    // A cancel does not end this wait; only the end of collection does.
                    while (SystemInfo.Collecting)
                    {
                        Thread.Sleep(m_PollIntervalMs);
                    }
                    Raise(BenchmarkRunEventArgs.Type.EndSystemInfoCollect, null);
                }

                m_EventArgs.Clear();
                Raise(BenchmarkRunEventArgs.Type.BeginBenchmark, null);
                m_RunThreadBenchmarkExecutionBegan = true;
                // Enabled sets are picked once. setIndex and totalSets count only these, starting
                // at 1.
                List<BenchmarkSet> enabledSets = m_AllSets.FindAll(set => set.m_Enabled);
                // A cancel stops the loops before the next set starts. The set that is running
                // finishes its own phases first.
                for (int repeat = 1; repeat <= m_Repeats && !m_CancelRequired; repeat++)
                {
                    for (int i = 0; i < enabledSets.Count && !m_CancelRequired; i++)
                    {
                        RunSet(enabledSets[i], i + 1, enabledSets.Count, repeat);
                    }
                    m_RepeatsDone = repeat;
                    // With revolution kill, workloads kept alive do not outlive the repeat.
                    if (m_RunThreadRevolutionKillEnabled)
                    {
                        EndStayAliveWorkloads();
                    }
                }
                // Disabled sets get a status element once, after all repeats, even when the run
                // was canceled.
                foreach (BenchmarkSet set in m_AllSets.FindAll(set => !set.m_Enabled))
                {
                    SetResultXml(set).Add(new XElement("status", StatusCodeName(StatusCode.Disabled)));
                }
                // Ends any workload still kept alive at the end of the run.
                EndStayAliveWorkloads();
            }
            catch (Exception e)
            {
                RaiseError(e.Message);
            }
            finally
            {
                if (m_RunThreadBenchmarkExecutionBegan)
                {
                    Raise(BenchmarkRunEventArgs.Type.EndBenchmark, null);
                }
                m_Running = false;
            }
        }

        /// <summary>
        /// The phases of one set in one repeat: reset, optional battery wait, workload choice,
        /// init, work with pre and post commands, results, deinit, and a repeat record. Init,
        /// deinit and the repeat record happen even after a failure or cancel.
        /// </summary>
        private void RunSet(BenchmarkSet set, int setIndex, int totalSets, int repeat)
        {
            set.ResetRuntimeData();
            // Clear also empties the battery fields; Raise fills them again when the battery
            // updates.
            m_EventArgs.Clear();
            m_EventArgs.m_Set = set.m_Name;
            m_EventArgs.m_SetIndex = setIndex;
            m_EventArgs.m_TotalSets = totalSets;
            m_EventArgs.m_RepeatIndex = repeat;
            m_EventArgs.m_TotalRepeats = m_Repeats;
            Raise(BenchmarkRunEventArgs.Type.BeginSet, set);

            // On battery the set waits until the machine runs from its battery.
            if (m_Battery != null)
            {
                Raise(BenchmarkRunEventArgs.Type.BeginBatteryWait, set);
                // Waits until the battery reports it is discharging, or until a cancel. After a
                // cancel the set still goes through init and deinit.
                while (!m_CancelRequired && !(m_Battery.Update() && m_Battery.Discharging))
                {
                    Thread.Sleep(m_PollIntervalMs);
                }
                Raise(BenchmarkRunEventArgs.Type.EndBatteryWait, set);
            }

            // With benchmark execution disabled, this adds nothing, so the loops below do nothing.
            set.m_CurrentWorkloads.AddRange(set.m_AllWorkloads.FindAll(workload => workload.m_Enabled && !m_RunThreadBenchmarkExecutionIsDisabled));

            set.m_TimeInitBegin = DateTime.Now;
            Raise(BenchmarkRunEventArgs.Type.BeginSetInit, set);
            foreach (WorkloadItem workload in set.m_CurrentWorkloads)
            {
                // A workload kept alive is set up once and then shared by every item of its tag.
                if (workload.m_StayAlive)
                {
                    // Searches every set's items for a live instance with the same tag; this
                    // item's own instance from an earlier repeat also counts. When none is found,
                    // the item gets null and a new instance is created below.
                    WorkloadItem alive = m_AllSets.SelectMany(s => s.m_AllWorkloads).FirstOrDefault(w => w.m_StayAlive && w.m_StayAliveTag == workload.m_StayAliveTag && w.m_Workload != null);
                    workload.m_Workload = alive != null ? alive.m_Workload : null;
                }
                if (workload.m_Workload == null)
                {
                    // SingleInit runs only for a newly created instance. A shared or carried-over
                    // instance skips it and goes straight to Init.
                    workload.m_Workload = BenchmarkUtilityFactory.CreateWorkload();
                    workload.m_Workload.Settings = workload.m_Settings.ToString();
                    workload.m_TimeSingleInitBegin = DateTime.Now;
                    RunPhase(set, workload, workload.m_Workload.SingleInit, WorkloadResponseCode.SingleInitOK, StatusCode.SingleInitFail, BenchmarkRunEventArgs.Type.BeginWorkloadSingleInit, BenchmarkRunEventArgs.Type.EndWorkloadSingleInit);
                    workload.m_TimeSingleInitEnd = DateTime.Now;
                }
                // Init runs in every repeat, even for kept-alive instances, but only if nothing
                // has failed yet for this item.
                if (workload.m_Status == StatusCode.OK)
                {
                    workload.m_TimeInitBegin = DateTime.Now;
                    RunPhase(set, workload, workload.m_Workload.Init, WorkloadResponseCode.InitOK, StatusCode.InitFail, BenchmarkRunEventArgs.Type.BeginWorkloadInit, BenchmarkRunEventArgs.Type.EndWorkloadInit);
                    workload.m_TimeInitEnd = DateTime.Now;
                }
            }
            set.m_TimeInitEnd = DateTime.Now;
            Raise(BenchmarkRunEventArgs.Type.EndSetInit, set);

            // Work runs only if no workload that may not fail has failed, and no cancel came.
            // Workloads allowed to fail do not stop the set.
            if (set.StatusOK() && !m_CancelRequired)
            {
                Thread.Sleep(set.m_PreWorkSleep);
                RunCommand(set.m_PreWorkCommandBinary, set.m_PreWorkCommandArguments, set.m_PreWorkCommandTimeout, set.m_CommandDir);
                RunSetWork(set);
                RunCommand(set.m_PostWorkCommandBinary, set.m_PostWorkCommandArguments, set.m_PostWorkCommandTimeout, set.m_CommandDir);
                // Every current workload is offered to AddWorkloadResult, which skips failures
                // that are not allowed.
                foreach (WorkloadItem workload in set.m_CurrentWorkloads)
                {
                    AddWorkloadResult(set, workload, repeat);
                }
            }

            set.m_TimeDeinitBegin = DateTime.Now;
            Raise(BenchmarkRunEventArgs.Type.BeginSetDeinit, set);
            foreach (WorkloadItem workload in set.m_CurrentWorkloads)
            {
                // Kept-alive workloads that are still OK keep their instance for later sets or
                // repeats. All others are deinitialized, cleaned up and detached.
                if (workload.m_Workload != null && (!workload.m_StayAlive || workload.m_Status != StatusCode.OK))
                {
                    workload.m_TimeDeinitBegin = DateTime.Now;
                    // The workload's own status is passed as the fail status. A deinit failure of
                    // an OK workload is therefore reported as an error but changes no status, and
                    // a cancel during it is recorded as Cancel.
                    RunPhase(set, workload, workload.m_Workload.Deinit, WorkloadResponseCode.DeinitOK, workload.m_Status, BenchmarkRunEventArgs.Type.BeginWorkloadDeinit, BenchmarkRunEventArgs.Type.EndWorkloadDeinit);
                    workload.m_TimeDeinitEnd = DateTime.Now;
                    workload.m_Workload.CleanUp();
                    workload.m_Workload = null;
                }
            }
            set.m_TimeDeinitEnd = DateTime.Now;
            Raise(BenchmarkRunEventArgs.Type.EndSetDeinit, set);

            // A cancel marks the set only if it had not already failed.
            if (m_CancelRequired)
            {
                set.SetStatus(StatusCode.Cancel);
            }
            // Adds one repeat record per run of the set. Phases never reached have null times and
            // are left out.
            SetResultXml(set).Add(new XElement("repeat", new XAttribute("index", repeat), new XElement("status", StatusCodeName(set.m_Status)),
                TimeXml("initBegin", set.m_TimeInitBegin), TimeXml("initEnd", set.m_TimeInitEnd), TimeXml("workBegin", set.m_TimeWorkBegin),
                TimeXml("workEnd", set.m_TimeWorkEnd), TimeXml("deinitBegin", set.m_TimeDeinitBegin), TimeXml("deinitEnd", set.m_TimeDeinitEnd)));
            Raise(BenchmarkRunEventArgs.Type.EndSet, set);
        }

        /// <summary>
        /// The workloads of a set work together. One that reaches its extra work keeps the machine
        /// busy until every other has ended or reached its own; then they are told to finish.
        /// </summary>
        private void RunSetWork(BenchmarkSet set)
        {
            // Only workloads that passed init work, and all of them are started before any
            // waiting.
            List<WorkloadItem> working = set.m_CurrentWorkloads.FindAll(workload => workload.m_Status == StatusCode.OK);
            set.m_TimeWorkBegin = DateTime.Now;
            Raise(BenchmarkRunEventArgs.Type.BeginSetWork, set);
            foreach (WorkloadItem workload in working)
            {
                workload.m_TimeWorkBegin = DateTime.Now;
                RaiseWorkload(BenchmarkRunEventArgs.Type.BeginWorkloadWork, workload, "");
                workload.m_Workload.Work();
            }
            bool canceled = false;
            // WaitForIdle(0) only polls. The loop ends once each workload is either idle or has
            // reached extra work. For example, if A ends and B reaches extra work, the loop stops
            // and B is then told to finish.
            while (!working.TrueForAll(workload => workload.m_Workload.WaitForIdle(0) || workload.m_TimeWorkExtra != null))
            {
                foreach (WorkloadItem workload in working)
                {
                    // Extra work is noted once per workload, with its timestamp and event.
                    if (workload.m_TimeWorkExtra == null && workload.m_Workload.WaitForWorkExtra(0))
                    {
                        workload.m_TimeWorkExtra = DateTime.Now;
                        RaiseWorkload(BenchmarkRunEventArgs.Type.BeginWorkloadWorkExtra, workload, "");
                    }
                }
                // The cancel is passed to all working workloads, but only once.
                if (m_CancelRequired && !canceled)
                {
                    canceled = true;
                    working.ForEach(workload => workload.m_Workload.Cancel());
                }
                Thread.Sleep(m_PollIntervalMs);
            }
            // Only workloads that reached extra work are told to finish; the others have already
            // ended.
            foreach (WorkloadItem workload in working)
            {
                if (workload.m_TimeWorkExtra != null)
                {
                    workload.m_Workload.Finish();
                }
            }
            foreach (WorkloadItem workload in working)
            {
                // Waits with no overall limit, in steps of the poll interval, until the workload
                // is idle.
                while (!workload.m_Workload.WaitForIdle(m_PollIntervalMs))
                {
                }
                workload.m_TimeWorkEnd = DateTime.Now;
                RaiseWorkload(BenchmarkRunEventArgs.Type.EndWorkloadWork, workload, "");
                string message;
                // Any code other than WorkOK fails the workload. A depleted battery gets its own
                // status.
                WorkloadResponseCode code = workload.m_Workload.GetLastError(out message);
                if (code != WorkloadResponseCode.WorkOK)
                {
                    Fail(set, workload, code == WorkloadResponseCode.WorkBatteryDepleted ? StatusCode.BatteryDepleted : StatusCode.WorkFail, message);
                }
            }
            set.m_TimeWorkEnd = DateTime.Now;
            Raise(BenchmarkRunEventArgs.Type.EndSetWork, set);
        }

        /// <summary>
        /// Bound to a workload's SingleInit, Init or Deinit, so RunPhase can drive any of the
        /// three.
        /// </summary>
        private delegate void WorkloadCommand();

        /// <summary>
        /// Runs one phase of a workload and waits for it to end; a cancel is passed on to the
        /// workload once. A phase that does not end with its OK response fails the workload.
        /// </summary>
        private void RunPhase(BenchmarkSet set, WorkloadItem workload, WorkloadCommand command, WorkloadResponseCode ok, StatusCode failStatus, BenchmarkRunEventArgs.Type begin, BenchmarkRunEventArgs.Type end)
        {
            // Starts the phase, then waits in steps of the poll interval until the workload is
            // idle.
            RaiseWorkload(begin, workload, "");
            command();
            bool canceled = false;
            while (!workload.m_Workload.WaitForIdle(m_PollIntervalMs))
            {
                if (m_CancelRequired && !canceled)
                {
                    canceled = true;
                    workload.m_Workload.Cancel();
                }
            }
            RaiseWorkload(end, workload, "");
            string message;
            WorkloadResponseCode code = workload.m_Workload.GetLastError(out message);
            // Each phase has its own expected OK code; any other code fails the workload with the
            // given status.
            if (code != ok)
            {
                Fail(set, workload, failStatus, message);
            }
        }

        /// <summary>
        /// A failed workload fails its set, unless the workload is allowed to fail.
        /// </summary>
        private void Fail(BenchmarkSet set, WorkloadItem workload, StatusCode status, string message)
        {
            // During a cancel every failure is recorded as Cancel and raises no error event.
            status = m_CancelRequired ? StatusCode.Cancel : status;
            workload.SetStatus(status);
            // A workload allowed to fail keeps its own failed status, but its set stays OK.
            if (!workload.m_AllowFail)
            {
                set.SetStatus(status);
            }
            if (status != StatusCode.Cancel)
            {
                RaiseError(set.m_Name + " " + workload.m_Name + " " + StatusCodeName(status) + " " + message);
            }
        }

        /// <summary>
        /// Adds a workload's results of this repeat under set/runs/run (the workload), as a
        /// workload element with the repeat's index, and its primary and secondary results to the
        /// workload's definition node; without repeat results only the last repeat is kept. A
        /// workload that was allowed to fail gets its default result instead.
        /// </summary>
        private void AddWorkloadResult(BenchmarkSet set, WorkloadItem workload, int repeat)
        {
            XElement results;
            if (workload.m_Status == StatusCode.OK)
            {
                string resultText = workload.m_Workload.Results;
                // Blank result text yields an empty workload element. Text that is not XML throws,
                // which ends the whole run through BenchmarkStep_Run's catch.
                results = resultText.Trim() == "" ? new XElement("workload") : XElement.Parse(resultText);
            }
            else if (workload.m_AllowFail)
            {
                // The default result is formatted like every other primary result.
                results = new XElement("workload", new XElement("result", ResultValueConversion.FormatStandardResult(workload.m_DefaultFailResult)));
            }
            else
            {
                // A failure that is not allowed leaves no workload record. The set's repeat record
                // still carries the status.
                return;
            }
            // Whatever the workload named its root, the element stored is always "workload", with
            // this repeat's index.
            results.Name = "workload";
            results.SetAttributeValue("index", repeat);
            results.Add(new XElement("status", StatusCodeName(workload.m_Status)),
                TimeXml("singleInitBegin", workload.m_TimeSingleInitBegin), TimeXml("singleInitEnd", workload.m_TimeSingleInitEnd),
                TimeXml("initBegin", workload.m_TimeInitBegin), TimeXml("initEnd", workload.m_TimeInitEnd),
                TimeXml("workBegin", workload.m_TimeWorkBegin), TimeXml("workExtra", workload.m_TimeWorkExtra), TimeXml("workEnd", workload.m_TimeWorkEnd));

            XElement setXml = SetResultXml(set);
            XElement runs = setXml.Element("runs");
            // Runs are matched by workload name, so two workloads with the same name in one set
            // share one run element.
            XElement run = runs.Elements("run").FirstOrDefault(r => (string)r.Element("clientId") == workload.m_Name);
            if (run == null)
            {
                run = new XElement("run", new XElement("clientId", workload.m_Name), new XElement("workloads"));
                runs.Add(run);
            }
            if (!m_RunThreadRepeatResults)
            {
                run.Element("workloads").RemoveNodes();
            }
            run.Element("workloads").Add(results);

            // The scores read the results inside the definition's own workload node.
            if (!m_RunThreadRepeatResults)
            {
                workload.m_Node.Elements(StringTable.DecodeAt32156Len28()).Remove();
                workload.m_Node.Elements(StringTable.DecodeAt30704Len32()).Remove();
            }
            // Copies each primary and secondary result into the definition's workload node,
            // keeping the unit and, for secondaries, the result name ("" when absent). With repeat
            // results on, these copies build up across repeats.
            workload.m_Node.Add(results.Elements("result").Select(result => new XElement(StringTable.DecodeAt32156Len28(), result.Value, UnitXml(result))),
                results.Elements("secondaryResults").Elements("secondaryResult").Select(result => new XElement(StringTable.DecodeAt30704Len32(), result.Value,
                    new XAttribute(StringTable.DecodeAt31594Len16(), (string)result.Attribute("resultName") ?? ""), UnitXml(result))));

            XElement primary = results.Element("result");
            // The message is the primary value followed by its unit, for example "57.2 fps".
            // Without a unit attribute it is the value followed by a space, and without a primary
            // result it is empty.
            RaiseWorkload(BenchmarkRunEventArgs.Type.WorkloadResult, workload, primary != null ? primary.Value + " " + (string)primary.Attribute("unit") : "");

            // With workload file logging on, the workload's log lines go to a file of their own in
            // the run's log folder.
            XmlSettingsParser settings = NewSettingsParser(workload.m_Settings);
            // For example, set "Video", workload "Playback" and repeat 2 give Video_Playback_2.log
            // under base_log_path. Each repeat writes its own file, and the same name is
            // overwritten.
            if (results.Element("log") != null && settings.GetBoolValue("workload_file_log", false))
            {
                workload.m_LogPath = System.IO.Path.Combine(settings.GetValue("base_log_path"), set.m_Name + "_" + workload.m_Name + "_" + repeat + ".log");
                System.IO.File.WriteAllLines(workload.m_LogPath, results.Element("log").Elements("logLine").Select(line => line.Value).ToArray());
                RaiseWorkload(BenchmarkRunEventArgs.Type.WorkloadLog, workload, workload.m_LogPath);
            }
        }

        /// <summary>
        /// The set's element under the run's results, made on first use.
        /// </summary>
        private XElement SetResultXml(BenchmarkSet set)
        {
            // Sets are matched by name, so two sets with the same name write into one element.
            XElement setXml = m_GeneralResultState.Elements("workload").FirstOrDefault(w => (string)w.Element("clientId") == set.m_Name);
            if (setXml == null)
            {
                setXml = new XElement("workload", new XElement("clientId", set.m_Name), new XElement("runs"));
                m_GeneralResultState.Add(setXml);
            }
            return setXml;
        }

        private static XAttribute UnitXml(XElement result)
        {
            // The null returned for a missing unit is skipped by the XElement constructor, so no
            // attribute is added.
            return result.Attribute("unit") == null ? null : new XAttribute(StringTable.DecodeAt21212Len8(), result.Attribute("unit").Value);
        }

        private static XElement TimeXml(string name, DateTime? time)
        {
            // Round-trip ISO 8601 text; a null time returns null, which leaves no element at all.
            return time == null ? null : new XElement(name, ((DateTime)time).ToString("o"));
        }

        private static string StatusCodeName(StatusCode status)
        {
            // Uses the table name when listed, otherwise the enum's own name.
            return StatusCodeNames.ContainsKey(status) ? StatusCodeNames[status] : status.ToString();
        }

        /// <summary>
        /// Ends every workload that is still kept alive.
        /// </summary>
        private void EndStayAliveWorkloads()
        {
            // The Where is evaluated lazily. Nulling every sharer before Deinit means each later
            // item that shared this instance is skipped, so each instance is ended once. Deinit is
            // waited for up to c_CommandTimeoutInfinite milliseconds, and its result is not
            // checked.
            foreach (WorkloadItem workload in m_AllSets.SelectMany(set => set.m_AllWorkloads).Where(w => w.m_Workload != null))
            {
                IWorkload alive = workload.m_Workload;
                foreach (WorkloadItem sharing in m_AllSets.SelectMany(set => set.m_AllWorkloads).Where(w => w.m_Workload == alive))
                {
                    sharing.m_Workload = null;
                }
                alive.Deinit();
                alive.WaitForIdle(c_CommandTimeoutInfinite);
                alive.CleanUp();
            }
        }

        /// <summary>
        /// Runs a pre or post work command in the command folder and waits for it; one that
        /// outlasts its timeout is killed and reported.
        /// </summary>
        private void RunCommand(string binary, string arguments, int timeout, string directory)
        {
            // A missing or empty binary means no command. The timeout is in milliseconds.
            if (binary == null || binary == "")
            {
                return;
            }
            System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(binary, arguments);
            // Without the shell, the binary must be an executable that can be started directly,
            // and it runs in the set's command folder.
            info.UseShellExecute = false;
            info.WorkingDirectory = directory;
            using (System.Diagnostics.Process command = System.Diagnostics.Process.Start(info))
            {
                // A command that outlasts its timeout is killed and reported with its name and
                // timeout. An exception from starting the command ends the run.
                if (!command.WaitForExit(timeout))
                {
                    command.Kill();
                    RaiseError(binary + " " + timeout);
                }
            }
        }

        /// <summary>
        /// Handlers run synchronously on the raising thread and all receive the one shared
        /// m_EventArgs, which later events change. The battery fields are refreshed only when an
        /// update succeeds. Only set-level events, where set is non-null, also go out as window
        /// messages.
        /// </summary>
        private void Raise(BenchmarkRunEventArgs.Type type, BenchmarkSet set)
        {
            m_EventArgs.m_Type = type;
            if (m_Battery != null && m_Battery.Update())
            {
                m_EventArgs.m_BatteryChargeRemaining = m_Battery.EstimatedIntChargeRemaining;
                m_EventArgs.m_BatteryMinutesRemaining = m_Battery.EstimatedMinutesRemaining;
                m_EventArgs.m_BatteryDischarging = m_Battery.Discharging;
            }
            if (OnBenchmarkRunEvent != null)
            {
                OnBenchmarkRunEvent(this, m_EventArgs);
            }
            if (set != null)
            {
                m_WindowMessenger.Send(set.m_WindowMessageIdentifier, type);
            }
        }

        /// <summary>
        /// The workload name and message are set for this one event only, then blanked again so
        /// later set events do not carry them.
        /// </summary>
        private void RaiseWorkload(BenchmarkRunEventArgs.Type type, WorkloadItem workload, string message)
        {
            m_EventArgs.m_Workload = workload.m_Name;
            m_EventArgs.m_Message = message;
            Raise(type, null);
            m_EventArgs.m_Workload = "";
            m_EventArgs.m_Message = "";
        }

        /// <summary>
        /// The message is cleared after the event so later events do not repeat it.
        /// </summary>
        private void RaiseError(string message)
        {
            m_EventArgs.m_Message = message;
            Raise(BenchmarkRunEventArgs.Type.Error, null);
            m_EventArgs.m_Message = "";
        }
    }
}
