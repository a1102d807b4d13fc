using System;
using System.Collections.Generic;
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
        /// Wraps a single result as a one-item list and passes no tags, so the exported result
        /// never carries a tag element.
        /// </summary>
        public XElement Export(XElement result, ResultExporterDetailLevel details)
        {
            List<XElement> resultList = new List<XElement>();
            resultList.Add(result);

            return Export(resultList, null, details);
        }

        /// <summary>
        /// Flattens each result document into one "result" element whose children are named
        /// records. Which record groups appear depends on the flags set in details, tested bitwise,
        /// so several groups can be requested together.
        /// </summary>
        public XElement Export(IEnumerable<XElement> results, Dictionary<XElement, string> resultTags, ResultExporterDetailLevel details)
        {
            XElement root = new XElement("pcmark7Result");
            XElement subRoot = new XElement("results");
            root.Add(subRoot);

            // One builder serves every result. It is repointed with SetBenchmarkXml before any
            // system or benchmark info is read.
            IApplicationInfoBuilder appInfoBuilder = BenchmarkUtilityFactory.CreateApplicationInfoBuilder();

            foreach (XElement result in results)
            {
                XElement singleResult = new XElement("result");
                subRoot.Add(singleResult);

                // Tags are looked up by element reference, not by content, so only the very
                // XElement instances given in results will match.
                if (resultTags != null && resultTags.ContainsKey(result))
                {
                    singleResult.Add(new XElement("tag", resultTags[result]));
                }

                // Scores are emitted only when the Scores flag is set and a scores element exists.
                if ((details & ResultExporterDetailLevel.Scores) != 0 && result.Element("scores") != null)
                {
                    // Elements() returns an empty sequence rather than null when nothing matches,
                    // so this check and the similar ones below always pass.
                    if (result.Element("scores").Elements("score") != null)
                    {
                        IEnumerable<XElement> scores = result.Element("scores").Elements("score");

                        foreach (XElement score in scores)
                        {
                            string name = score.Element("overloadId") != null ? score.Element("overloadId").Value : "";

                            // If name is "" we won't export it
                            if (name != "")
                            {
                                // The element name comes from clientId, while the element's text
                                // is the overloadId value. A missing clientId gives an empty
                                // string, which then goes through FormatIdentifier.
                                string exportName = score.Element("clientId") != null ? score.Element("clientId").Value : "";
                                exportName = FormatIdentifier(exportName);

                                XElement scoreNameXml = new XElement(exportName);
                                singleResult.Add(scoreNameXml);
                                scoreNameXml.Value = name;

                                string scoreValueString = score.Element("score") != null ? score.Element("score").Value : "";
                                // A value that does not parse gives null, and the per-frame
                                // element is then skipped.
                                double? scoreValueDouble = ResultValueConversion.ParseToDouble(scoreValueString);
                                // if score is very near zero, we won't export it
                                if (scoreValueDouble != null && !(System.Math.Abs((double)scoreValueDouble) < 0.0001))
                                {
                                    string exportScoreName = score.Element("clientId") != null ? score.Element("clientId").Value : "";
                                    // Written with the suffix _PerFrameMs. The original unparsed
                                    // text is stored, not the parsed double.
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

                if (result.Element("workloads") != null)
                {
                    if (result.Element("workloads").Elements("workload") != null)
                    {
                        // A SortedDictionary orders the records by name, so they are written in
                        // key order rather than in document order. Assigning to an existing key
                        // overwrites the earlier value.
                        IDictionary<string, string> values = new SortedDictionary<string, string>();
                        IEnumerable<XElement> workloadSets = result.Element("workloads").Elements("workload");

                        foreach (XElement workloadSet in workloadSets)
                        {
                            string setName = workloadSet.Element("clientId") != null ? workloadSet.Element("clientId").Value : "";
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
                                            workloadSetRunName = FormatIdentifier(workloadSetRunName);

                                            foreach (XElement workFlowWorkload in workloadSetRun.Element("workloads").Elements("workload"))
                                            {
                                                string indexString = "";
                                                if ((details & ResultExporterDetailLevel.RepeatIndices) != 0)
                                                {
                                                    // Throws a NullReferenceException if RepeatIndices
                                                    // is set and a workload lacks an index attribute.
                                                    indexString = workFlowWorkload.Attribute("index").Value;
                                                }

                                                // When the set and run identifiers are the same, the
                                                // run name is left out. For example, set A, run A
                                                // and index 2 give A_2, while set A, run B and index
                                                // 2 give A_B_2. Without RepeatIndices the index is
                                                // empty, so repeated runs map to the same key and
                                                // the later value overwrites the earlier one.
                                                string setNameDotRunName = (setName == workloadSetRunName) ? FormatIdentifier(setName + "_" + indexString) : FormatIdentifier(setName + "_" + workloadSetRunName + "_" + indexString);

                                                // WorkloadResult
                                                {
                                                    XElement workloadResult = workFlowWorkload.Element("result");
                                                    if (workloadResult != null)
                                                    {
                                                        string resultValue = workloadResult.Attribute("unit") != null ? workloadResult.Attribute("unit").Value : "";
                                                        string resultName = workloadResult.Attribute("resultName") != null ? workloadResult.Attribute("resultName").Value : "";

                                                        string resultScore = "";
                                                        // A result text that does not parse still produces a
                                                        // record, but with an empty value.
                                                        double? workloadScoreDouble = ResultValueConversion.ParseToDouble(workloadResult.Value);
                                                        if (workloadScoreDouble != null)
                                                        {
                                                            resultScore = ResultValueConversion.FormatStandardResult(((double)workloadScoreDouble));
                                                        }

                                                        // The key is built from the run name, the resultName
                                                        // attribute and the unit attribute, then normalised
                                                        // by FormatIdentifier.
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
                                                            // The counter is raised until the key is unused, so
                                                            // duplicate secondary results each get a distinct
                                                            // name (SecondaryResult1, SecondaryResult2, and so
                                                            // on) instead of overwriting one another.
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

                                                            // The same collision numbering is used for log
                                                            // lines, so lines with equal level and sequence
                                                            // number are all kept.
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

                        // All workload records are written after the loops finish, so they follow
                        // the score elements and precede the system and benchmark info.
                        foreach (string name in values.Keys)
                        {
                            XElement singleResultValue = new XElement(name);
                            singleResult.Add(singleResultValue);
                            singleResultValue.Value = values[name];
                        }

                        // The system and benchmark info blocks sit inside the workloads check, so
                        // a result without a workloads element gets neither block.
                        if ((details & ResultExporterDetailLevel.SystemInfo) != 0)
                        {
                            appInfoBuilder.SetBenchmarkXml(result);

                            singleResult.Add(new XElement(ApplicationInfoName.SystemCPU, appInfoBuilder.GetInfo(ApplicationInfoName.SystemCPU)));
                            singleResult.Add(new XElement(ApplicationInfoName.SystemGPU, appInfoBuilder.GetInfo(ApplicationInfoName.SystemGPU)));
                            singleResult.Add(new XElement(ApplicationInfoName.SystemOS, appInfoBuilder.GetInfo(ApplicationInfoName.SystemOS)));
                            singleResult.Add(new XElement(ApplicationInfoName.SystemMemory, appInfoBuilder.GetInfo(ApplicationInfoName.SystemMemory)));

                            AddMachineSpecificInfoToResultXml(singleResult, appInfoBuilder);
                        }

                        if ((details & ResultExporterDetailLevel.BenchmarkInfo) != 0)
                        {
                            DateTime? benchmarkFinishTime = appInfoBuilder.GetTimeInfo(ApplicationInfoName.BenchmarkFinishTime);
                            if (benchmarkFinishTime != null)
                            {
                                // Added only when the builder reports a finish time.
                                singleResult.Add(new XElement(ApplicationInfoName.BenchmarkFinishTime, ((DateTime)benchmarkFinishTime).ToString(StringTable.ReadSegment084())));
                            }

                            string defaultConfig = appInfoBuilder.GetInfo(ApplicationInfoName.DefaultSettings);
                            // The stored settings are compared with a marker, and one of two fixed
                            // texts is written. The raw setting value itself is never exported.
                            singleResult.Add(new XElement(ApplicationInfoName.DefaultSettings, (defaultConfig == StringTable.DefaultSettingsMarker() ? StringTable.DefaultSettingsMatchText() : StringTable.DefaultSettingsMismatchText())));

                            string systemPath = appInfoBuilder.GetInfo(ApplicationInfoName.SystemStoragePath);
                            // Storage paths are written only when they are non-null and non-empty.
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

            // One more empty "result" element is always appended after all the real results.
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
                identifier.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
            }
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
                singleResult.Add(new XElement(ApplicationInfoName.SystemStorage, storage.Elements()));
            }
        }
    }

    partial class BenchmarkRun : IBenchmarkRun
    {
        private XElement m_ResultXml;

        /// <summary>
        /// Despite the name, this is a finite timeout of 600000 ms.
        /// </summary>
        private const int c_CommandTimeoutInfinite = 600000; // 10 min.

        public event BenchmarkRunEventHandler OnBenchmarkRunEvent;

        public void SetBenchmarkXml(XElement resultXml)
        {
            // Keeps a deep copy, so later edits to the caller's element do not reach the stored
            // XML, and the reverse also holds.
            m_ResultXml = new XElement(resultXml);
        }

        public XElement GetBenchmarkXml()
        {
            return m_ResultXml;
        }

        public ISystemInfo SystemInfo { get; set; }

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
            public uint m_WindowMessageIdentifier;

            // Run time data
            public DateTime? m_TimeInitBegin;
            public DateTime? m_TimeInitEnd;
            public DateTime? m_TimeWorkBegin;
            public DateTime? m_TimeWorkEnd;
            public DateTime? m_TimeDeinitBegin;
            public DateTime? m_TimeDeinitEnd;
            public StatusCode m_Status;

            // Workload data
            public List<WorkloadItem> m_AllWorkloads = new List<WorkloadItem>(); //!< All workloads in set
            /// <summary>
            /// A subset of m_AllWorkloads that is rebuilt for each sequence; ResetRuntimeData
            /// empties it.
            /// </summary>
            public List<WorkloadItem> m_CurrentWorkloads = new List<WorkloadItem>(); //!< Active workloads for currently executed sequence

            // Special methods
            // Reset runtime data for consecutive execution after a loop
            public void ResetRuntimeData()
            {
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
            /// The first failure sticks. Once the status differs from OK, later calls are ignored
            /// until ResetRuntimeData runs.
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

        private class WorkloadItem
        {
            public XElement m_Node;
            public string m_Name;
            public XElement m_XName;
            public XElement m_Settings;
            public IWorkload m_Workload;
            public bool m_Enabled;
            public bool m_StayAlive;
            public string m_StayAliveTag;
            public bool m_AllowFail;
            public double m_DefaultFailResult;

            // Run time data
            public DateTime? m_TimeSingleInitBegin;
            public DateTime? m_TimeSingleInitEnd;
            public DateTime? m_TimeInitBegin;
            public DateTime? m_TimeInitEnd;
            public DateTime? m_TimeWorkBegin;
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

            /// <summary>
            /// Only the first non-OK status is recorded, in the same way as BenchmarkSet.SetStatus.
            /// </summary>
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
        private int m_Repeats = 1;
        private string m_OnlineMessagingContextRegexString = "";
        private int m_OnlineMessagesPollingIntervallMs = 1000;
        private int m_PollIntervalMs = 100;

        // Running state variables
        private volatile bool m_CancelRequired = false;
        private volatile bool m_Running = false;

        // Variables described on a per-run-basis
        private XElement m_GeneralResultState; // Just to keep track of results
        private bool m_RunThreadBenchmarkExecutionIsDisabled = false;
        private bool m_RunThreadRevolutionKillEnabled = false;
        private bool m_RunThreadRepeatResults = false;
        private bool m_RunThreadBenchmarkExecutionBegan = false;
        private IBatteryStatus m_Battery;
        private bool m_RunOnBattery;
        private int m_RepeatsDone;

        // Output
        private BenchmarkRunEventArgs m_EventArgs = new BenchmarkRunEventArgs();
        private WindowMessenger m_WindowMessenger;

        public bool Running
        {
            get { return m_Running; }
        }

        public void Run()
        {
            // Initialize run state
            if (BenchmarkStep_Init())
            {
                // The flags are set before queuing, so the worker never sees a stale cancel
                // request and Running is already true when Run returns.
                m_CancelRequired = false;
                m_Running = true;

                // Queue the work item to a background thread
                ThreadPool.QueueUserWorkItem(new WaitCallback(BenchmarkStep_Run));
            }
        }

        public void Cancel()
        {
            // A repeated Cancel is a no-op, so the Cancel event is raised at most once per
            // request.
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
    }
}
