/*
 * Turns a benchmark XML tree into score lines, per-workload result lines and system info text. The
 * constructor hands the XML to a result builder and makes two passes. The first pass records, for
 * each score name, every set, workload and quantity the builder reports. The second pass fetches
 * each entry's unit, compound value, residual and per-run values, and keeps them only when a
 * compound value exists. An application info builder is then attached for the benchmark and system
 * info dumps. The Dump methods read these caches back and format numbers through
 * FormatWorkloadResult, which rescales listed workloads by a fixed factor and prefix, and through
 * FormatResidual.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Minotec.BenchmarkUtility;
using System.Globalization;
using BenchmarkClient;

namespace Minotec.PCMark7.PCMarkEssence
{
    /// <summary>
    /// Parses benchmark XML into PCMark 7 results
    /// </summary>
    public class ResultParser
    {
        // contains hardcoded formats for unit prefixes of known results

        #region variables
        // buildter objects for application info and results
        private IApplicationInfoBuilder m_AppInfoBuilder = null;
        /// <summary>
        /// Both builders stay null unless the constructor receives non-null XML. In that case there
        /// are no score names and DumpResults returns no lines.
        /// </summary>
        private IResultBuilder m_ResultBuilder = null;

        // struct for handling workload with quantity
        public struct WorkloadSpecifier
        {
            /// <summary>
            /// Default struct equality compares these three strings by value. This lets specifiers
            /// built separately, such as the keys of customFormatAndMulti, match the ones read from
            /// the XML as dictionary keys.
            /// </summary>
            string m_Set;
            string m_Workload;
            string m_Quantity;

            // Constructor with a single name for set and workload
            public WorkloadSpecifier(string name)
            {
                // Set and workload get the same name, so DisplayName shows it only once.
                m_Set = name;
                m_Workload = name;
                // An empty quantity means DisplayName appends no quantity suffix.
                m_Quantity = "";
            }

            // Constructor with set and workload names
            public WorkloadSpecifier(string set, string workload)
            {
                m_Set = set;
                m_Workload = workload;
                m_Quantity = "";
            }

            // Constructor with set, workload and quantity names
            public WorkloadSpecifier(string set, string workload, string quantity)
            {
                m_Set = set;
                m_Workload = workload;
                m_Quantity = quantity;
            }

            // Accessors
            public string SetName
            {
                get { return m_Set; }
                set { m_Set = value; }
            }

            public string WorkloadName
            {
                get { return m_Workload; }
                set { m_Workload = value; }
            }

            public string Quantity
            {
                get { return m_Quantity; }
                set { m_Quantity = value; }
            }

            /// <summary>
            /// Gives just the set name when set and workload are equal, otherwise set, separator
            /// and workload. It then appends a non-empty quantity, with underscores turned into
            /// spaces, between two fixed strings; for example a quantity "x_y" shows as "x y".
            /// </summary>
            public string DisplayName()
            {
                string name = m_Set == m_Workload ? m_Set : m_Set + StringTable.DecodeAt30126Len6() + m_Workload;

                if (m_Quantity != "")
                    name += StringTable.DecodeAt930Len4() + m_Quantity.Replace('_', ' ') + StringTable.DecodeAt956Len2();

                return name;
            }
        };

        // container for subscores
        public IDictionary<string, List<WorkloadSpecifier>> m_ScoreWorkloads = new Dictionary<string, List<WorkloadSpecifier>>();

        // workload results with workload specifier
        private IDictionary<WorkloadSpecifier, double[]> m_WorkloadsResults = new Dictionary<WorkloadSpecifier, double[]>();
        /// <summary>
        /// Filled together with the results, residual and unit maps in the second constructor pass,
        /// so a specifier is present in all four maps or in none.
        /// </summary>
        private IDictionary<WorkloadSpecifier, double> m_WorkloadCompoundResults = new Dictionary<WorkloadSpecifier, double>();
        /// <summary>
        /// The residual may be null even when a compound value exists; the key is still stored, so
        /// a missing key and a stored null both read back as null.
        /// </summary>
        private IDictionary<WorkloadSpecifier, double?> m_WorkloadResiduals = new Dictionary<WorkloadSpecifier, double?>();
        private IDictionary<WorkloadSpecifier, string> m_WorkloadUnits = new Dictionary<WorkloadSpecifier, string>();

        // fixed formatting definitions
        private struct FormatAndMulti
        {
            /// <summary>
            /// format is the numeric format string, multi scales the raw value before formatting,
            /// and unitPrefix is placed before the unit.
            /// </summary>
            public string format;
            public double multi;
            public string unitPrefix;
            public FormatAndMulti(string format_, double multi_, string unitPrefix_)
            {
                format = format_;
                multi = multi_;
                unitPrefix = unitPrefix_;
            }
        };
        /// <summary>
        /// Used for workloads missing from customFormatAndMulti: no scaling and a null prefix,
        /// which FormatWorkloadResult turns into an empty string.
        /// </summary>
        private static FormatAndMulti defaultFormatAndMulti = new FormatAndMulti(StringTable.ResultFormat(), 1, null);

        // Out custom format specifiers. 
        private static IDictionary<WorkloadSpecifier, FormatAndMulti> customFormatAndMulti =
            new Dictionary<WorkloadSpecifier, FormatAndMulti>()
        {
            { new WorkloadSpecifier(StringTable.Workload01(), StringTable.Workload02()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload03()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload04()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1024.0, StringTable.SmallUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload05()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1024.0, StringTable.SmallUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload06(), StringTable.Workload05()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1024.0, StringTable.SmallUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload07()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload08()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload09()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload10()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload11()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload12()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload13()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.DecodeAt16246Len72()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.DecodeAt20000Len76()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.DecodeAt13472Len66()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.DecodeAt12152Len80()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload14()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload15()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload16()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload07(), StringTable.Workload07(), StringTable.DecodeAt20580Len30()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload08(), StringTable.Workload08(), StringTable.DecodeAt20580Len30()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload09(), StringTable.Workload09(), StringTable.DecodeAt20580Len30()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload10(), StringTable.Workload10(), StringTable.DecodeAt20580Len30()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload11(), StringTable.Workload11(), StringTable.DecodeAt20580Len30()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload12(), StringTable.Workload12(), StringTable.DecodeAt20580Len30()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload13(), StringTable.Workload13(), StringTable.DecodeAt20580Len30()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.DecodeAt16246Len72(), StringTable.DecodeAt16246Len72(), StringTable.DecodeAt20580Len30()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.DecodeAt20000Len76(), StringTable.DecodeAt20000Len76(), StringTable.DecodeAt20580Len30()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.DecodeAt13472Len66(), StringTable.DecodeAt13472Len66(), StringTable.DecodeAt20580Len30()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.DecodeAt12152Len80(), StringTable.DecodeAt12152Len80(), StringTable.DecodeAt20580Len30()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload14(), StringTable.Workload14(), StringTable.DecodeAt20580Len30()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload15(), StringTable.Workload15(), StringTable.DecodeAt20580Len30()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) },
            { new WorkloadSpecifier(StringTable.Workload16(), StringTable.Workload16(), StringTable.DecodeAt20580Len30()), new FormatAndMulti(StringTable.ResultFormat(), 1.0 / 1048576.0, StringTable.LargeUnitPrefix()) }
        };

        #endregion

        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="benchmarkXml">Results to be parsed</param>
        public ResultParser(XElement benchmarkXml)
        {
            // Pass order matters: the second QueryScores overload indexes m_ScoreWorkloads[name],
            // so every name must already exist from the first pass.
            if (benchmarkXml != null)
            {
                m_ResultBuilder = BenchmarkUtilityFactory.CreateResultBuilder();
                m_ResultBuilder.SetBenchmarkXml(benchmarkXml);

                // Query score names
                QueryScores(m_ResultBuilder);

                // And then get the actual scores in separate pass
                foreach (string name in QueryScoreNames())
                {
                    // A name whose workloads all lack a compound value keeps its specifier list
                    // but gets no cached results.
                    QueryScores(m_ResultBuilder, name);
                }

                // Then application info
                m_AppInfoBuilder = BenchmarkUtilityFactory.CreateApplicationInfoBuilder();
                m_AppInfoBuilder.SetBenchmarkXml(benchmarkXml);
            }
        }
        #endregion

        #region probing

        public IDictionary<string, List<WorkloadSpecifier>> ScoreWorkloads
        {
            // Returns the live dictionary, not a copy, so changes made by a caller affect later
            // dumps.
            get { return m_ScoreWorkloads; }
        }

        public IApplicationInfoBuilder ApplicationInfo
        {
            get { return m_AppInfoBuilder; }
        }
        #endregion

        #region result queries
        /// <summary>
        /// Query score types
        /// </summary>
        /// <param name="resultBuilder"></param>
        private void QueryScores(IResultBuilder resultBuilder)
        {
            // query score names
            IEnumerable<string> scoreNames = resultBuilder.QueryResultNames();

            // Each name gets a fresh list, so if the builder reports the same name twice, the
            // later list replaces the earlier one instead of merging with it.
            foreach (string name in scoreNames)
            {
                // query workloads for given name

                m_ScoreWorkloads[name] = new List<WorkloadSpecifier>();

                IEnumerable<string> results = resultBuilder.QueryResultSets(name);
                foreach (string setName in results)
                {
                    IEnumerable<string> setWorkloads = resultBuilder.QueryResultSetWorkloads(name, setName);
                    foreach (string workloadName in setWorkloads)
                    {
                        IEnumerable<string> workloadQuantities = resultBuilder.QueryResultSetWorkloadQuantities(name, setName, workloadName);
                        // Each quantity adds one specifier. A workload for which the builder
                        // reports no quantities gets no entry at all and never appears in the
                        // dumps.
                        foreach (string quantityName in workloadQuantities)
                        {
                            m_ScoreWorkloads[name].Add(new WorkloadSpecifier(setName, workloadName, quantityName));
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Query subscore results of scores
        /// </summary>
        /// <param name="resultBuilder"></param>
        private void QueryScores(IResultBuilder resultBuilder, string name)
        {
            // query all workloads of this name
            foreach (WorkloadSpecifier workload in m_ScoreWorkloads[name])
            {
                // query actual results
                string unit;
                double? resultCompound;
                double? resultResidual;
                double[] workloadResults;
                resultBuilder.QueryResultSetWorkloadResults(
                    name,
                    workload.SetName, workload.WorkloadName, workload.Quantity,
                    out unit, out resultCompound,
                    out resultResidual, out workloadResults);

                // Entries without a compound value are dropped entirely. The query methods then
                // return null for them, and DumpResult prints the fixed no-result line.
                if (resultCompound.HasValue)
                {
                    // got results
                    m_WorkloadsResults[workload] = workloadResults;
                    m_WorkloadCompoundResults[workload] = resultCompound.Value;
                    m_WorkloadResiduals[workload] = resultResidual;
                    m_WorkloadUnits[workload] = unit;
                }
            }
        }

        public IEnumerable<string> QueryScoreNames()
        {
            return m_ScoreWorkloads.Keys;
        }

        /// <summary>
        /// Only the score and residual strings are used; type and unit are discarded, and null
        /// results from ResultValueConversion are passed straight through.
        /// </summary>
        public void QueryScore(string name, out long? score, out double? residual)
        {
            string scoreString;
            string typeString;
            string unitString;
            string residualString;
            // Depends on m_ResultBuilder, which exists only when the constructor received XML.
            m_ResultBuilder.QueryResult(name, out typeString, out scoreString, out unitString, out residualString);

            long? s = ResultValueConversion.ParseToLong(scoreString);
            double? r = ResultValueConversion.ParseToDouble(residualString);

            score = s;
            residual = r;
        }

        /// <summary>
        /// Query results for certain workload and quantity
        /// </summary>
        /// <param name="names"></param>
        /// <returns></returns>
        public double[] QueryWorkloadResults(WorkloadSpecifier names)
        {
            double[] results;
            // An unseen specifier makes TryGetValue return false, and this is mapped to null
            // rather than an exception.
            if (!m_WorkloadsResults.TryGetValue(names, out results))
                return null;
            return results;
        }

        /// <summary>
        /// Query compound result for certain workload and quantity
        /// </summary>
        /// <param name="names"></param>
        /// <returns></returns>
        public double? QueryWorkloadCompoundResult(WorkloadSpecifier names)
        {
            double results;
            if (!m_WorkloadCompoundResults.TryGetValue(names, out results))
                return null;
            return results;
        }

        /// <summary>
        /// Query compound value of residual for certain workload and quantity
        /// </summary>
        /// <param name="names"></param>
        /// <returns></returns>
        public double? QueryWorkloadCompoundResidual(WorkloadSpecifier names)
        {
            double? results;
            if (!m_WorkloadResiduals.TryGetValue(names, out results))
                return null;
            return results;
        }

        /// <summary>
        /// Query unit for certain workload and quantity
        /// </summary>
        /// <param name="names"></param>
        /// <returns></returns>
        public string QueryWorkloadUnit(WorkloadSpecifier names)
        {
            string results;
            if (!m_WorkloadUnits.TryGetValue(names, out results))
                return null;
            return results;
        }

        #endregion

        /// <summary>
        /// Dump formatted result lines for file output.
        /// </summary>
        /// <param name="name">Result name</param>
        /// <param name="Lines">Output lines</param>
        private void DumpResult(string name, List<string> Lines)
        {
            // Writes nothing unless the score parses. When it does, it writes a score line
            // followed by one line per workload of that name, in the order the first pass
            // collected them.
            string scoreLine = null;

            long? resultscore;
            double? resultresidual;
            QueryScore(name, out resultscore, out resultresidual);

            if (resultscore != null)
            {
                // A score of zero or less prints a fixed placeholder string instead of the number,
                // and its residual is left out.
                scoreLine = name + StringTable.Item1030() + (resultscore.Value > 0 ? resultscore.Value.ToString() : StringTable.Item1029());

                // residual
                if (resultscore.Value > 0)
                {
                    if (resultresidual != null)
                        scoreLine += StringTable.Item1031() + FormatResidual(resultresidual.Value);
                }
            }

            // score name and value
            if (scoreLine != null)
            {
                Lines.Add(scoreLine);

                // handle the event sets and workloads only for higher level scores
                foreach (WorkloadSpecifier workload in m_ScoreWorkloads[name])
                {
                    double? resultCompound = QueryWorkloadCompoundResult(workload);
                    if (resultCompound != null)
                    {
                        // The unit goes only on the compound value; the per-run values below are
                        // formatted with a null unit, so each line shows the unit once.
                        string workloadUnit = QueryWorkloadUnit(workload);

                        // dump compound result
                        scoreLine = workload.DisplayName() + StringTable.Item1031() + FormatWorkloadResult(workload, resultCompound.Value, workloadUnit);

                        // and residual
                        double? resultResidual = QueryWorkloadCompoundResidual(workload);
                        if (resultResidual != null)
                            scoreLine += StringTable.Item1031() + FormatResidual(resultResidual.Value);

                        //Check if event has multiple run runs:
                        IEnumerable<double> workloadRuns = QueryWorkloadResults(workload);
                        // Runs are listed only when there are two or more. For runs {2.0, 3.0},
                        // the line gets the opening string, both formatted values joined by
                        // Item1033, then the closing string.
                        if (workloadRuns != null && workloadRuns.Count() > 1)
                        {
                            scoreLine += StringTable.DecodeAt930Len4();
                            // Keeps a separator from going in front of the first run value.
                            bool first = true;
                            foreach (double runValue in workloadRuns)
                            {
                                scoreLine += ((first == false) ? StringTable.Item1033() : "") + FormatWorkloadResult(workload, runValue, null);
                                first = false;
                            }
                            scoreLine += StringTable.DecodeAt956Len2();
                        }

                        Lines.Add(scoreLine);
                    }
                    else
                    {
                        // no result, dump as such
                        scoreLine = workload.DisplayName() + StringTable.Item1035();
                        // A workload with no cached result still gets a line, so every listed
                        // workload shows up under its score.
                        Lines.Add(scoreLine);
                    }
                }
            }
        }

        /// <summary>
        /// Called after results have been parsed and read into this class.
        /// Extracts benchmark info and dumps it to lines. 
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> DumpBenchmarkInfo()
        {
            // Depends on m_AppInfoBuilder, which exists only when the constructor received XML.
            List<string> lines = new List<string>();

            // The finish-time line is skipped when there is no time. The other four lines are
            // always added, even when the values are null or empty.
            DateTime? finishTime = m_AppInfoBuilder.GetTimeInfo(ApplicationInfoName.BenchmarkFinishTime);
            if (finishTime != null)
                lines.Add(StringTable.Item1019() + finishTime.Value.ToString(StringTable.Item1020()));

            lines.Add(StringTable.Item1021() + m_AppInfoBuilder.GetInfo(ApplicationInfoName.ApplicationVersion));

            string defaultStr = m_AppInfoBuilder.GetInfo(ApplicationInfoName.DefaultSettings);
            // Only an exact match with Item1010 selects the first label; any other value,
            // including null, selects the second.
            lines.Add(StringTable.Item1022() + ((defaultStr == StringTable.Item1010()) ? StringTable.Item1023() : StringTable.Item1024()));

            lines.Add(StringTable.Item1025() + m_AppInfoBuilder.GetInfo(ApplicationInfoName.SystemStoragePath));

            // The secondary path comes from the user settings, while the system path above comes
            // from the info section.
            lines.Add(StringTable.Item1026()
                + m_AppInfoBuilder.GetUserSetting(ApplicationInfoName.SecondaryStoragePath));

            return lines;
        }

        /// <summary>
        /// Called after results have been parsed and read into this class.
        /// Extracts result and dumps it to lines. 
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> DumpResults()
        {
            List<string> lines = new List<string>();

            // Names are dumped in the dictionary's enumeration order.
            foreach (string name in QueryScoreNames())
            {
                DumpResult(name, lines);
            }

            return lines;
        }

        /// <summary>
        /// Dumps system info
        /// </summary>
        /// <param name="title"></param>
        /// <param name="name"></param>
        /// <param name="Lines"></param>
        private void DumpSystemInfo(string title, string name, List<string> Lines)
        {
            // The builder's value is printed as returned, with no check for null or empty.
            string info = m_AppInfoBuilder.GetInfo(name);
            Lines.Add(title + StringTable.Item1030() + info);
        }

        /// <summary>
        /// Dumps storage info
        /// </summary>
        /// <param name="Lines"></param>
        private void DumpSystemStorageInfo(List<string> Lines)
        {
            // Any exception during the walk is swallowed. Lines for drives handled before the
            // failure stay in the list; the failing drive and those after it add nothing.
            try
            {
                XElement storageInfo = m_AppInfoBuilder.GetInfoXml(ApplicationInfoName.SystemStorage);
                if (storageInfo == null)
                    return;

                // iterate through each drive
                foreach (XElement drive in storageInfo.Descendants(StringTable.StorageDriveElement()))
                {
                    // drive model and drive letters
                    string driveModel = "";
                    string driveLetters = "";

                    foreach (XElement item in drive.Elements())
                    {
                        // Only leaf elements with a matching name count; if several match, the
                        // last one wins.
                        if (!item.HasElements && item.Name == StringTable.StorageProductElement())
                            driveModel = item.Value;
                    }

                    foreach (XElement maps in drive.Elements(StringTable.StoragePartitionMapElement()))
                    {
                        foreach (XElement part in maps.Elements(StringTable.DecodeAt1464Len22()))
                        {
                            foreach (XElement volinfo in part.Elements())
                            {
                                // Each volume name is followed by a separator; trailing spaces are
                                // trimmed when the line is built.
                                if (!volinfo.HasElements && volinfo.Name == StringTable.StorageVolumeNameElement())
                                    driveLetters = driveLetters + volinfo.Value + StringTable.Item1031();
                            }
                        }
                    }

                    string resultString = StringTable.Item1099();
                    // With no volume names, the line is just the fixed prefix followed by the
                    // model.
                    if (driveLetters != "")
                        resultString += StringTable.Item1037() + driveLetters.TrimEnd(' ') + StringTable.Item1100();
                    resultString += driveModel;

                    Lines.Add(resultString);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Lines appear in a fixed order: CPU, GPU, OS, memory, then one line per storage drive.
        /// </summary>
        public IEnumerable<string> DumpSystemInfo()
        {
            List<string> Lines = new List<string>();

            // cpu
            DumpSystemInfo(StringTable.Item1040(), ApplicationInfoName.SystemCPU, Lines);

            // gpu
            DumpSystemInfo(StringTable.Item1041(), ApplicationInfoName.SystemGPU, Lines);

            // OS
            DumpSystemInfo(StringTable.Item1042(), ApplicationInfoName.SystemOS, Lines);

            // System memory
            DumpSystemInfo(StringTable.Item1043(), ApplicationInfoName.SystemMemory, Lines);

            // Storage info
            DumpSystemStorageInfo(Lines);

            return Lines;
        }

        /// <summary>
        /// Listed workloads are scaled by their factor, 1/1048576 (2^-20) or 1/1024 (2^-10), and
        /// take that entry's prefix; for example 5242880 × 1/1048576 = 5. If the scaled value, once
        /// formatted and parsed back, has a magnitude below 1E-06, the raw value is formatted
        /// instead and the prefix is dropped.
        /// </summary>
        public static string FormatWorkloadResult(WorkloadSpecifier names, double value, string unit)
        {
            string resultString = "";
            string unitPrefix = "";

            // The lookup includes the quantity, so a specifier whose quantity differs from the
            // table key falls back to the default format.
            if (customFormatAndMulti.ContainsKey(names))
            {
                FormatAndMulti fmt = customFormatAndMulti[names];
                unitPrefix = fmt.unitPrefix;
                resultString = (value * fmt.multi).ToString(fmt.format, CultureInfo.InvariantCulture);

                double? result = ResultValueConversion.ParseToDouble(resultString);
                if (result != null && Math.Abs(result.Value) < 1E-06)
                {
                    resultString = value.ToString(fmt.format, CultureInfo.InvariantCulture);
                    unitPrefix = "";
                }
            }
            else
            {
                resultString = value.ToString(defaultFormatAndMulti.format, CultureInfo.InvariantCulture);
            }

            // append unit to value
            if (unit != null && unit != "")
            {
                // The unit is appended only when it is non-empty, and a null prefix becomes empty.
                resultString += StringTable.Item1031() + ((unitPrefix != null) ? unitPrefix : "") + unit;
            }

            return resultString;
        }

        public static string FormatResidual(double residual)
        {
            // Shows the residual fraction as a percentage: 0.0123 × 100 = 1.23, formatted with
            // Item1038 and placed between Item1037 and Item1039.
            return StringTable.Item1037() + (residual * 100.0).ToString(StringTable.Item1038(), CultureInfo.InvariantCulture) + StringTable.Item1039();
        }
    };
}
