/*
 * Reads a benchmark result XML through the utility library's builders and turns it into display
 * lines. The constructor first walks the score, set, workload and quantity tree into
 * ScoreWorkloads. It then fetches, for each score, every workload's compound result, residual,
 * per-iteration values and unit into four maps keyed by WorkloadSpecifier. The Dump methods read
 * those maps and the application-info builder to build text lines, and FormatWorkloadResult scales
 * known workloads through a static table. Lookups use value equality over the specifier's three
 * strings, so a table entry applies only on an exact match.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using System.Globalization;

using System.Management;
using System.Runtime.InteropServices;
using System.Xml;
using Microsoft.Win32;
using System.Security;

using Minotec.BenchmarkUtility;

namespace Minotec.PCMark7.PCMarkEssence
{
    public class ResultParser
    {
        /// <summary>
        /// Maps each score name to every workload specifier found under it, in the order the
        /// builder returned them. ScanStructure fills it once, though the field is publicly
        /// writable.
        /// </summary>
        public IDictionary<string, List<WorkloadSpecifier>> m_ScoreWorkloads = new Dictionary<string, List<WorkloadSpecifier>>();

        // User format for known workloads.
        struct Formatting
        {
            public Formatting(string format_, double multi_, string unitPrefix_)
            {
                format = format_;
                multi = multi_;
                unitPrefix = unitPrefix_;
            }
            /// <summary>
            /// format is a .NET numeric format string, multi scales the raw value before printing,
            /// and unitPrefix goes directly before the unit text, as with 'M' before a unit.
            /// </summary>
            public string format;
            public double multi;
            public string unitPrefix;
        }
        /// <summary>
        /// Used for workloads missing from the table: two decimals and no scaling. Its null prefix
        /// is never read, because the default branch leaves the prefix empty.
        /// </summary>
        static private Formatting DefaultWorkloadFormatting = new Formatting("F2", 1, null);
        /// <summary>
        /// Keys compare by value over set, workload and quantity. An entry built from one name
        /// matches only a specifier whose set and workload both equal that name and whose quantity
        /// is empty.
        /// </summary>
        static private IDictionary<WorkloadSpecifier, Formatting> WorkloadFormatting = new Dictionary<WorkloadSpecifier, Formatting>()
        {
            // Data decrypting results scaled by 1/(1024*1024)
            { new WorkloadSpecifier("Web browsing and decrypting", "Data decrypting"), new Formatting("F2", 1.0/(1024*1024), "M") },
            // Image manipulation results scaled by 1/(1024*1024)
            { new WorkloadSpecifier("Image manipulation"), new Formatting("F2", 1.0/(1024*1024), "M") },
            // Video transcoding results scaled by 1/1024
            { new WorkloadSpecifier("Video transcoding - high quality"), new Formatting("F2", 1.0/1024, "k") },
            { new WorkloadSpecifier("Video transcoding - downscaling"), new Formatting("F2", 1.0/1024, "k") },
            { new WorkloadSpecifier("Video playback and transcoding", "Video transcoding - downscaling"), new Formatting("F2", 1.0/1024, "k") },

            // Storage formatting default for Mebi bytes (better to have some unit in case storage s supposed to report MB/s)
            // Reports MiB/s in this case
            { new WorkloadSpecifier("System storage - Windows Defender"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("System storage - importing pictures"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("System storage - video editing"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("System storage - Windows Media Center"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("System storage - adding music"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("System storage - starting applications"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("System storage - gaming"), new Formatting("F2", 1.0/(1024*1024), "M") },

            { new WorkloadSpecifier("Secondary storage - Windows Defender"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("Secondary storage - importing pictures"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("Secondary storage - video editing"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("Secondary storage - Windows Media Center"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("Secondary storage - adding music"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("Secondary storage - starting applications"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("Secondary storage - gaming"), new Formatting("F2", 1.0/(1024*1024), "M") },

            // Storage formatting raw performance for Mebi bytes
            // Reports MiB/s in this case
            { new WorkloadSpecifier("System storage - Windows Defender", "System storage - Windows Defender", "raw_performance"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("System storage - importing pictures", "System storage - importing pictures", "raw_performance"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("System storage - video editing", "System storage - video editing", "raw_performance"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("System storage - Windows Media Center", "System storage - Windows Media Center", "raw_performance"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("System storage - adding music", "System storage - adding music", "raw_performance"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("System storage - starting applications", "System storage - starting applications", "raw_performance"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("System storage - gaming", "System storage - gaming", "raw_performance"), new Formatting("F2", 1.0/(1024*1024), "M") },

            { new WorkloadSpecifier("Secondary storage - Windows Defender", "Secondary storage - Windows Defender", "raw_performance"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("Secondary storage - importing pictures", "Secondary storage - importing pictures", "raw_performance"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("Secondary storage - video editing", "Secondary storage - video editing", "raw_performance"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("Secondary storage - Windows Media Center", "Secondary storage - Windows Media Center", "raw_performance"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("Secondary storage - adding music", "Secondary storage - adding music", "raw_performance"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("Secondary storage - starting applications", "Secondary storage - starting applications", "raw_performance"), new Formatting("F2", 1.0/(1024*1024), "M") },
            { new WorkloadSpecifier("Secondary storage - gaming", "Secondary storage - gaming", "raw_performance"), new Formatting("F2", 1.0/(1024*1024), "M") },
        };

        /// <summary>
        /// Identifies one result by set, workload and quantity. The struct defines no Equals or
        /// GetHashCode of its own, so it compares by the values of all three fields, which lets the
        /// static table and the parsed maps share keys.
        /// </summary>
        public struct WorkloadSpecifier
        {
            private string m_SetName;
            private string m_Quantity;
            private string m_WorkloadName;

            /// <summary>
            /// A single name fills both set and workload, and the quantity defaults to the empty
            /// string rather than null.
            /// </summary>
            public WorkloadSpecifier(string name)
            {
                m_SetName = name;
                m_WorkloadName = name;
                m_Quantity = "";
            }
            public WorkloadSpecifier(string set, string workload)
            {
                m_SetName = set;
                m_WorkloadName = workload;
                m_Quantity = "";
            }
            public WorkloadSpecifier(string set, string workload, string quantity)
            {
                m_SetName = set;
                m_WorkloadName = workload;
                m_Quantity = quantity;
            }
            public string SetName
            {
                get { return m_SetName; }
                set { m_SetName = value; }
            }
            public string WorkloadName
            {
                get { return m_WorkloadName; }
                set { m_WorkloadName = value; }
            }
            public string Quantity
            {
                get { return m_Quantity; }
                set { m_Quantity = value; }
            }
            /// <summary>
            /// Set 'Video', workload 'Decode' and quantity 'raw_performance' give 'Video / Decode
            /// (raw performance)'. A set equal to its workload prints once, and an empty quantity
            /// adds nothing.
            /// </summary>
            public string DisplayName()
            {
                string name = m_SetName == m_WorkloadName ? m_SetName : m_SetName + " / " + m_WorkloadName;
                if (m_Quantity != "")
                {
                    name += " (" + m_Quantity.Replace('_', ' ') + ")";
                }
                return name;
            }
        }
        /// <summary>
        /// These maps hold per-iteration values, the compound value, the residual and the unit for
        /// each specifier. A specifier appears in all four maps or in none, because
        /// ScanWorkloadResults writes them together.
        /// </summary>
        private IDictionary<WorkloadSpecifier, double[]> m_WorkloadResults = new Dictionary<WorkloadSpecifier, double[]>();
        private IDictionary<WorkloadSpecifier, double> m_WorkloadCompoundResults = new Dictionary<WorkloadSpecifier, double>();
        private IDictionary<WorkloadSpecifier, double?> m_WorkloadCompoundResiduals = new Dictionary<WorkloadSpecifier, double?>();
        private IDictionary<WorkloadSpecifier, string> m_WorkloadUnits = new Dictionary<WorkloadSpecifier, string>();

        private IApplicationInfoBuilder m_ApplicationInfo;
        private IResultBuilder m_ResultBuilder;

        /// <summary>
        /// With null XML nothing is scanned and both builders stay null, so only the empty
        /// ScoreWorkloads, QueryScoreNames and the static formatters are usable. Otherwise
        /// ScanStructure must run first, because ScanWorkloadResults reads the lists it builds.
        /// </summary>
        public ResultParser(XElement benchmarkXml)
        {
            if (benchmarkXml != null)
            {
                m_ResultBuilder = BenchmarkUtilityFactory.CreateResultBuilder();
                m_ResultBuilder.SetBenchmarkXml(benchmarkXml);
                ScanStructure(m_ResultBuilder);
                foreach (string score in QueryScoreNames())
                {
                    ScanWorkloadResults(m_ResultBuilder, score);
                }
                // The application-info builder reads the same XML to supply the benchmark and
                // system info lines.
                m_ApplicationInfo = BenchmarkUtilityFactory.CreateApplicationInfoBuilder();
                m_ApplicationInfo.SetBenchmarkXml(benchmarkXml);
            }
        }

        public IDictionary<string, List<WorkloadSpecifier>> ScoreWorkloads { get { return m_ScoreWorkloads; } }
        public IApplicationInfoBuilder ApplicationInfo { get { return m_ApplicationInfo; } }

        private void ScanStructure(IResultBuilder resultBuilder)
        {
            IEnumerable<string> scoreNames = resultBuilder.QueryResultNames();
            foreach (string resultName in scoreNames)
            {
                // Each score gets a fresh list, so a repeated score name keeps only the workloads
                // from its last pass.
                m_ScoreWorkloads[resultName] = new List<WorkloadSpecifier>();
                IEnumerable<string> sets = resultBuilder.QueryResultSets(resultName);
                foreach (string set in sets)
                {
                    IEnumerable<string> workloads = resultBuilder.QueryResultSetWorkloads(resultName, set);
                    foreach (string workload in workloads)
                    {
                        IEnumerable<string> quantities = resultBuilder.QueryResultSetWorkloadQuantities(resultName, set, workload);
                        foreach (string quantity in quantities)
                        {
                            // One specifier is added per quantity, so a workload reporting two
                            // quantities yields two entries that share set and workload.
                            m_ScoreWorkloads[resultName].Add(new WorkloadSpecifier(set, workload, quantity));
                        }
                    }
                }
            }
        }
        private void ScanWorkloadResults(IResultBuilder resultBuilder, String scoreName)
        {
            double? workloadResult = null;
            double? workloadResidual = null;
            double[] workloadResults = null;
            string unit = null;

            foreach (WorkloadSpecifier details in m_ScoreWorkloads[scoreName])
            {
                // The out values are overwritten on every call, so no value carries over from the
                // previous workload.
                resultBuilder.QueryResultSetWorkloadResults(scoreName, details.SetName, details.WorkloadName, details.Quantity, out unit, out workloadResult, out workloadResidual, out workloadResults);
                // Workloads with no compound result stay listed in ScoreWorkloads but get no map
                // entries. The Query methods then return null for them, and DumpScore prints N/A.
                if (workloadResult != null)
                {
                    m_WorkloadResults[details] = workloadResults;
                    m_WorkloadCompoundResults[details] = workloadResult.Value;
                    m_WorkloadCompoundResiduals[details] = workloadResidual;
                    m_WorkloadUnits[details] = unit;
                }
            }
        }
        public IEnumerable<string> QueryScoreNames()
        {
            return m_ScoreWorkloads.Keys;
        }
        public void QueryScore(string name, out long? score, out double? residual)
        {
            string scoreString;
            string scoreTolerance;
            string unit;
            string scoreExtra;
            // Only the score text and its tolerance are used; the unit and extra text are ignored.
            // The tolerance becomes the residual that FormatResidual shows as a percentage.
            m_ResultBuilder.QueryResult(name, out unit, out scoreString, out scoreExtra, out scoreTolerance);
            score = ResultValueConversion.ParseToLong(scoreString);
            residual = ResultValueConversion.ParseToDouble(scoreTolerance);
        }
        /// <summary>
        /// These lookups return null for any specifier the scan did not store, instead of throwing
        /// as the dictionary indexer would.
        /// </summary>
        public double[] QueryWorkloadResults(WorkloadSpecifier names)
        {
            double[] results;
            if (!m_WorkloadResults.TryGetValue(names, out results))
                return null;
            return results;
        }
        public double? QueryWorkloadCompoundResult(WorkloadSpecifier names)
        {
            double result;
            if (!m_WorkloadCompoundResults.TryGetValue(names, out result))
                return null;
            return result;
        }
        public double? QueryWorkloadCompoundResidual(WorkloadSpecifier names)
        {
            // A stored residual can itself be null, which a caller cannot tell apart from a
            // missing entry.
            double? result;
            if (!m_WorkloadCompoundResiduals.TryGetValue(names, out result))
                return null;
            return result;
        }
        public string QueryWorkloadUnit(WorkloadSpecifier names)
        {
            string unit;
            if (!m_WorkloadUnits.TryGetValue(names, out unit))
            {
                return null;
            }
            return unit;
        }

        /// <summary>
        /// Nothing is added, not even workload lines, when the score is null. A score of zero or
        /// below prints N/A and drops the residual. For example, score 5000 with residual 0.012
        /// prints 'name: 5000 (1.2%)'.
        /// </summary>
        private void DumpScore(string name, List<string> resultStrings)
        {
            string currentResultString = null;
            long? score;
            double? residual;
            QueryScore(name, out score, out residual);
            if (score != null)
            {
                currentResultString = name + ": " + (score > 0 ? score.ToString() : "N/A");
                if (score > 0 && residual != null)
                {
                    currentResultString += " " + FormatResidual(residual.Value);
                }
            }

            // Dump all score workload workloads
            if (currentResultString != null)
            {
                resultStrings.Add(currentResultString);
                foreach (WorkloadSpecifier workload in m_ScoreWorkloads[name])
                {
                    double? workloadResult = QueryWorkloadCompoundResult(workload);

                    if (workloadResult != null)
                    {
                        string unit = QueryWorkloadUnit(workload);
                        currentResultString = workload.DisplayName() + " " + FormatWorkloadResult(workload, workloadResult.Value, unit);
                        double? workloadResidual = QueryWorkloadCompoundResidual(workload);
                        if (workloadResidual != null)
                        {
                            currentResultString += " " + FormatResidual(workloadResidual.Value);
                        }
                        IEnumerable<double> workloadIterations = QueryWorkloadResults(workload);
                        // Iteration values are listed only when there are at least two, and they
                        // are formatted without a unit. With unit 'B/s' a scaled workload shows,
                        // for example, '3.00 MB/s (2.90, 3.10)'.
                        if (workloadIterations != null && workloadIterations.Count() > 1)
                        {
                            currentResultString += " (";
                            bool first = true;
                            foreach (double iteration in workloadIterations)
                            {
                                currentResultString += (first ? "" : ", ") + FormatWorkloadResult(workload, iteration, null);
                                first = false;
                            }
                            currentResultString += ")";
                        }

                        resultStrings.Add(currentResultString);
                    }
                    else
                    {
                        currentResultString = workload.DisplayName() + " N/A";
                        resultStrings.Add(currentResultString);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the application-info builder, so it needs non-null XML at construction.
        /// </summary>
        public IEnumerable<string> DumpBenchmarkInfo()
        {
            List<string> resultStrings = new List<string>();

            // The finish time is optional and printed in the current culture's general format. The
            // other lines are always added.
            DateTime? time = m_ApplicationInfo.GetTimeInfo(ApplicationInfoName.BenchmarkFinishTime);
            if (time != null)
                resultStrings.Add("Time: " + time.Value.ToString("G"));

            resultStrings.Add("Benchmark version: " + m_ApplicationInfo.GetInfo(ApplicationInfoName.ApplicationVersion));

            string defaultSettings = m_ApplicationInfo.GetInfo(ApplicationInfoName.DefaultSettings);
            // Only the exact string '1' counts as yes; any other value prints no.
            resultStrings.Add("Default settings: " + (defaultSettings == "1" ? "yes" : "no"));

            resultStrings.Add("System storage path: " + m_ApplicationInfo.GetInfo(ApplicationInfoName.SystemStoragePath));
            // The secondary path comes from the user settings rather than from the system info
            // that the other lines use.
            resultStrings.Add("Secondary storage path: " + m_ApplicationInfo.GetUserSetting(ApplicationInfoName.SecondaryStoragePath));

            return resultStrings;
        }

        public IEnumerable<string> DumpResults()
        {
            List<string> resultStrings = new List<string>();
            foreach (string scoreName in QueryScoreNames())
            {
                DumpScore(scoreName, resultStrings);
            }
            return resultStrings;
        }

        /// <summary>
        /// Prints whatever GetInfo returns after the label, with no check for a missing value.
        /// </summary>
        private void DumpSystemInfoItem(string displayName, string name, List<string> resultStrings)
        {
            string itemResult = m_ApplicationInfo.GetInfo(name);
            resultStrings.Add(displayName + ": " + itemResult);
        }
        private void DumpSystemInfoStorage(List<string> resultStrings)
        {
            // Any exception ends the listing silently, and drive lines already added stay in the
            // list.
            try
            {
                XElement storageRootElem = m_ApplicationInfo.GetInfoXml(ApplicationInfoName.SystemStorage);
                if (storageRootElem == null)
                    return;

                // For each Drive element anywhere under the root, the model is the last leaf child
                // named Caption. The letters are every leaf DeviceID under Partition/LogicalDisk,
                // giving, for example, 'Drive (C: D:) Model'.
                foreach (XElement driveElem in storageRootElem.Descendants("Drive"))
                {
                    string driveModel = "";
                    string driveLetters = "";
                    foreach (XElement subElem in driveElem.Elements())
                    {
                        if (!subElem.HasElements)
                        {
                            if (subElem.Name == "Caption") driveModel = subElem.Value;
                        }
                    }
                    foreach (XElement partitionElem in driveElem.Elements("Partition"))
                    {
                        foreach (XElement logicalElem in partitionElem.Elements("LogicalDisk"))
                        {
                            foreach (XElement subElem in logicalElem.Elements())
                            {
                                if (!subElem.HasElements)
                                {
                                    if (subElem.Name == "DeviceID") driveLetters += subElem.Value + " ";
                                }
                            }
                        }
                    }

                    string resultString = "Drive ";
                    // Drops the trailing space left by the loop, and omits the brackets when no
                    // letters were found.
                    if (driveLetters != "") resultString += "(" + driveLetters.TrimEnd(' ') + ") ";
                    resultString += driveModel;

                    resultStrings.Add(resultString);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Adds four fixed info lines in the order CPU, GPU, OS and memory, then one line per
        /// drive.
        /// </summary>
        public IEnumerable<string> DumpSystemInfo()
        {
            List<string> resultStrings = new List<string>();

            DumpSystemInfoItem("CPU", ApplicationInfoName.SystemCPU, resultStrings);
            DumpSystemInfoItem("GPU", ApplicationInfoName.SystemGPU, resultStrings);
            DumpSystemInfoItem("Operating system", ApplicationInfoName.SystemOS, resultStrings);
            DumpSystemInfoItem("Memory", ApplicationInfoName.SystemMemory, resultStrings);
            DumpSystemInfoStorage(resultStrings);

            return resultStrings;
        }

        /// <summary>
        /// Known workloads are scaled and given the table's prefix. For example, 3145728 with multi
        /// 1/(1024*1024) prints '3.00', and with unit 'B/s' it becomes '3.00 MB/s'. Unknown
        /// workloads print the raw value with two decimals and no prefix.
        /// </summary>
        public static string FormatWorkloadResult(WorkloadSpecifier names, double value, string unit)
        {
            string valueResult = "";
            string unitPrefix = "";

            if (WorkloadFormatting.ContainsKey(names))
            {
                Formatting format = WorkloadFormatting[names];
                unitPrefix = format.unitPrefix;
                valueResult = (value * format.multi).ToString(format.format, CultureInfo.InvariantCulture);

                // If the resulting value is zero
                double? valueCheck = ResultValueConversion.ParseToDouble(valueResult);
                // A value that rounds to zero after scaling is reprinted unscaled with no prefix,
                // so small results stay visible. For example, 1000 with multi 1/(1024*1024) prints
                // '0.00' and is replaced by '1000.00'.
                if (valueCheck != null && Math.Abs(valueCheck.Value) < 0.000001)
                {
                    // Revert to original value with default formatting
                    valueResult = value.ToString(format.format, CultureInfo.InvariantCulture);
                    unitPrefix = "";
                }
            }
            else
            {
                valueResult = value.ToString(DefaultWorkloadFormatting.format, CultureInfo.InvariantCulture);
            }

            // A null or empty unit leaves the number bare, which drops any prefix as well.
            if (unit != null && unit != "")
            {
                valueResult = valueResult + " " + (unitPrefix == null ? "" : unitPrefix) + unit;
            }
            return valueResult;
        }

        public static string FormatResidual(double residual)
        {
            // The residual is a fraction, so 0.0234 prints '(2.3%)'. The invariant culture keeps
            // '.' as the decimal separator.
            return "(" + (residual * 100).ToString("F1", CultureInfo.InvariantCulture) + "%)";
        }
    }
}
