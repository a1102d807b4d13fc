/*
 * Coordinates one benchmark session for a user interface: the constructor builds the utility
 * services, a planned benchmark is run, run events are tracked, and the single result package is
 * then saved, exported, viewed or submitted. Run events enter through BenchmarkRunEvent, which
 * forwards them to subscribers, sets the error and cancel flags, starts and stops a system manager
 * around the benchmark, and writes them to the run log. A parsed view of the result package is
 * cached and dropped whenever the package is loaded, cleared or finalized. BeginBenchmark prepares
 * monitoring and the log before Run reads the log path, FinalizeResult uses the planner that Run
 * stored, and Close ends the session.
 */
using Minotec.BenchmarkUtility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace Minotec.PCMark7.PCMarkEssence
{
    public class UIController
    {
        /// <summary>
        /// Passed to the benchmark log on each file-logged BeginBenchmark as the number of run logs
        /// to keep.
        /// </summary>
        private const int m_LogCountToKeep = 10;

        private ISystemInfo m_SystemInfo;
        private IResultPackage m_ResultPackage;
        private IResultExporter m_ResultExporter;
        private ResultParser m_ResultParser;
        /// <summary>
        /// Its events are routed to BenchmarkRunEvent by the handler attached in the constructor.
        /// </summary>
        private IBenchmarkRun m_BenchmarkRun;
        /// <summary>
        /// Non-null only between a BeginBenchmark and an EndBenchmark run event, and only while
        /// EnableSystemManager is true.
        /// </summary>
        private SystemManager m_SystemManager;
        private ScoreCalculator m_ScoreCalculator;
        private IApplicationInfoBuilder m_ApplicationInfo;
        /// <summary>
        /// Stored by Run so that FinalizeResult can hand the same planner to the result finalizer;
        /// it is null until Run is first called.
        /// </summary>
        private BenchmarkPlanner m_Planner;
        private LicenseManager m_LicenseManager;
        private IOnlineMessenger m_OnlineMessenger;
        private bool m_EnableSystemManager = true;
        private SystemMonitor m_SystemMonitor;
        private IBenchmarkLog m_BenchmarkLog;
        /// <summary>
        /// Both flags are cleared at the start of each Run and set by BenchmarkRunEvent, so they
        /// describe the latest run only.
        /// </summary>
        private bool m_HasRunErred;
        private bool m_HasRunCanceled;

        /// <summary>
        /// Setup before performing benchmark
        /// </summary>
        public UIController()
        {
            Identifier.ApplicationId = "PCMark7";

            m_SystemInfo = BenchmarkUtilityFactory.CreateSystemInfo();
            
            m_ResultPackage = BenchmarkUtilityFactory.CreateResultPackage();
            m_ResultPackage.SetUrl(ServerChoice.Official, "http://www.results-server.example/receiver/pcm7");
            m_ResultPackage.SetUrl(ServerChoice.Development, "http://dev.results-server.example/receiver/pcm7");
            m_ResultPackage.SetUrl(ServerChoice.Localhost, "http://localhost/receiver/pcm7");

            m_OnlineMessenger = BenchmarkUtilityFactory.CreateOnlineMessenger();
            m_OnlineMessenger.SetUrl(ServerChoice.Official, "http://www.results-server.example/messaging/pcm7");
            m_OnlineMessenger.SetUrl(ServerChoice.Development, "http://dev.results-server.example/messaging/pcm7");
            m_OnlineMessenger.SetUrl(ServerChoice.Localhost, "http://localhost/messaging/pcm7");

            // Starts as an empty parser rather than null, so the lazy parse in the ResultParser
            // getter only happens after LoadResult, ClearResult or FinalizeResult has dropped the
            // cache.
            m_ResultParser = new ResultParser(null);

            m_BenchmarkRun = BenchmarkUtilityFactory.CreateBenchmarkRun();
            m_BenchmarkRun.OnBenchmarkRunEvent += new BenchmarkRunEventHandler(BenchmarkRunEvent);

            m_ResultExporter = BenchmarkUtilityFactory.CreateResultExporter();
            m_ApplicationInfo = BenchmarkUtilityFactory.CreateApplicationInfoBuilder();

            m_ScoreCalculator = new ScoreCalculator();

            // The license manager shares the online messenger instance, which is why both the
            // LicenseManager and OnlineMessenger getters set the messenger's server.
            m_LicenseManager = new LicenseManager(m_OnlineMessenger, m_SystemInfo.GetBinaryVersion());

            // The monitor is given the run so it can follow it; BeginBenchmark later sets whether
            // it is enabled and its interval.
            m_SystemMonitor = new SystemMonitor(m_BenchmarkRun, m_SystemInfo);

            m_BenchmarkLog = BenchmarkUtilityFactory.CreateBenchmarkLog();
            
        }

        public void Close()
        {
            // Options are saved first and temp files cleared next; ClearTempFiles swallows its own
            // errors, so system info is still deinitialised. After this, SystemInfo returns null.
            Options.Save();
            ClearTempFiles();
            m_SystemInfo.Deinit();
            m_SystemInfo = null;
        }

        public IBenchmarkLog Log
        {
            get
            {
                return m_BenchmarkLog;
            }
        }


        public IBenchmarkRun BenchmarkRun
        {
            get
            {
                return m_BenchmarkRun;
            }
        }

        public ISystemInfo SystemInfo
        {
            get
            {
                return m_SystemInfo;
            }
        }

        public Options Options
        {
            get
            {
                return Minotec.PCMark7.PCMarkEssence.Options.Default;
            }
        }

        public IResultPackage ResultPackage
        {
            get
            {
                return m_ResultPackage;
            }
        }

        public ResultParser ResultParser
        {
            get
            {
                // Parses the package's result text on first access after the cache was dropped; if
                // the text is missing or not valid XML, the parse throws and an empty parser is
                // cached instead, so callers get a parser rather than an exception.
                if (m_ResultParser == null)
                {
                    try
                    {
                        m_ResultParser = new ResultParser(XElement.Parse(m_ResultPackage.Result));
                    }
                    catch (Exception)
                    {
                        m_ResultParser = new ResultParser(null);
                    }
                }

                return m_ResultParser ?? new ResultParser(null);
            }
        }

        public LicenseManager LicenseManager
        {
            get
            {
                // The server choice is copied from Options on every read, so a changed option
                // takes effect the next time the property is used.
                m_OnlineMessenger.Server = Options.Server;
                return m_LicenseManager;
            }
        }

        public IOnlineMessenger OnlineMessenger
        {
            get
            {
                m_OnlineMessenger.Server = Options.Server;
                return m_OnlineMessenger;
            }
        }

        public bool EnableSystemManager
        {
            get
            {
                return m_EnableSystemManager;
            }
            set
            {
                m_EnableSystemManager = value;
            }
        }

        public void BeginBenchmark()
        {
            // Monitoring needs both options: system info collection and monitoring itself.
            m_SystemMonitor.IsEnabled = Options.SystemInfo && Options.SystemInfoMonitoring;
            m_SystemMonitor.Interval = Options.SystemInfoMonitoringInterval;
            // The run collects the system info only when the option asks for it.
            m_BenchmarkRun.SystemInfo = Options.SystemInfo ? m_SystemInfo : null;

            // With file logging, a new log is started under the base log path, tagged with the
            // current local time formatted as year, month, day, underscore, hour, minute, second;
            // otherwise EndBenchmark is called so no file log is begun for this run.
            if (Options.FileLog)
            {
                var currentTime = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                m_BenchmarkLog.BeginBenchmark(PathManager.BaseLogPath(), currentTime, "PCMark_7_benchmark_run.log", Options.BufferedFileLog, m_LogCountToKeep, new BenchmarkRunEventTranslator(Options.VerboseLog));
            }
            else
            {
                m_BenchmarkLog.EndBenchmark();
            }
        }

        public void EndBenchmark()
        {
            m_BenchmarkLog.EndBenchmark();
        }

        public void Run(BenchmarkPlanner planner)
        {
            m_Planner = planner;
            // The log path is copied from the benchmark log before the definition is built, so
            // BeginBenchmark should have set up the log first.
            m_Planner.CurrentLogPath = m_BenchmarkLog.CurrentLogPath;
            BenchmarkRun.SetBenchmarkXml(m_Planner.GetDefinition());
            // Flags are reset before the run starts so that events raised by this run are the only
            // ones that set them.
            m_HasRunErred = false;
            m_HasRunCanceled = false;
            BenchmarkRun.Run();
        }

        public event BenchmarkRunEventHandler OnBenchmarkRunEvent;

        public void BenchmarkRunEvent(object sender, BenchmarkRunEventArgs args)
        {
            // Subscribers are notified first, before any state here changes for this event.
            if (OnBenchmarkRunEvent != null)
            {
                OnBenchmarkRunEvent(sender, args);
            }

            if (args.m_Type == BenchmarkRunEventArgs.Type.Error)
            {
                m_HasRunErred = true;
            }
            if (args.m_Type == BenchmarkRunEventArgs.Type.Cancel)
            {
                m_HasRunCanceled = true;
            }

            // The system manager is created per run on BeginBenchmark and released on
            // EndBenchmark; with EnableSystemManager false the field stays null and the
            // EndBenchmark branch does nothing.
            if (args.m_Type == BenchmarkRunEventArgs.Type.BeginBenchmark)
            {
                if (m_EnableSystemManager)
                {
                    m_SystemManager = new SystemManager();
                    m_SystemManager.Start();
                }
            }

            // Subscribers are notified and the error and cancel flags set before the event is
            // logged, so a handler reading HasRunErred during an Error event already sees true.
            m_BenchmarkLog.AddRunEvent(args);

            if (args.m_Type == BenchmarkRunEventArgs.Type.EndBenchmark)
            {
                if (m_SystemManager != null)
                {
                    m_SystemManager.Stop();
                    m_SystemManager = null;
                }
            }
        }

        public bool HasRunErred
        {
            get { return m_HasRunErred; }
        }

        public bool HasRunCanceled
        {
            get { return m_HasRunCanceled; }
        }

        /// <summary>
        /// Loads result file from given filename.
        /// </summary>
        public void LoadResult(string filename)
        {
            // clear cached value
            m_ResultParser = null;

            // Clearing before loading keeps data from the previous result out of the package; the
            // parser cache was dropped above so the next ResultParser read parses the loaded file.
            m_ResultPackage.Clear();
            m_ResultPackage.Load(filename);
        }

        /// <summary>
        /// Save result to given filename.
        /// </summary>
        public void SaveResult(string filename)
        {
            m_ResultPackage.Save(filename);
        }

        /// <summary>
        /// Save result to normalized default location with given file name, returns full name of the file saved
        /// </summary>
        public string SaveResultNormalized(string filename)
        {
            string saveFileName = PathManager.NormalizeDefaultDirResultFileName(filename);
            m_ResultPackage.Save(saveFileName);
            return saveFileName;
        }

        /// <summary>
        /// Clears result data from memory.
        /// </summary>
        public void ClearResult()
        {
            m_ResultPackage.Clear();
            m_ResultParser = null;
        }

        public string SaveUnique(string filename)
        {
            // Appends the result extension and changes the name as needed so an existing file is
            // not overwritten; the final name is returned to the caller.
            filename = PathManager.UniquifyFileName(filename, PathManager.ResultExtension);
            SaveResult(filename);
            return filename;
        }

        private void WriteOutXml(XElement xml, string outputFileName)
        {
            var settings = new XmlWriterSettings();
            // The parameterless UTF8Encoding writes no byte order mark.
            settings.Encoding = new UTF8Encoding();
            var xmlWriter = XmlWriter.Create(outputFileName, settings);
            xml.WriteTo(xmlWriter);
            xmlWriter.Close();
        }

        /// <summary>
        /// Exports current result to given file.
        /// </summary>
        public void Export(string outputFileName, ResultExporterDetailLevel details)
        {
            // Throws when the current result is not valid XML; unlike the ResultParser getter,
            // Export does not fall back.
            var rawResult = XElement.Parse(m_ResultPackage.Result);
            var finalResult = m_ResultExporter.Export(rawResult, details);

            WriteOutXml(finalResult, outputFileName);
        }

        public string ExportUnique(string outputFileName, ResultExporterDetailLevel details)
        {
            // Same as SaveUnique but with the xml extension.
            outputFileName = PathManager.UniquifyFileName(outputFileName, "xml");
            Export(outputFileName, details);
            return outputFileName;
        }

        public string ExportTemporary(ResultExporterDetailLevel details)
        {
            // Always the same file name in the temp directory, so each temporary export replaces
            // the previous one.
            string outputFileName = Path.Combine(PathManager.BaseTempPath(), "PCMark_7_result.xml");
            Export(outputFileName, details);
            return outputFileName;
        }

        /// <summary>
        /// Exports sequence of result files to single result file.
        /// resultFiles is group of files to export, exportFile is result file including path
        /// </summary>
        public bool ExportFiles(IEnumerable<string> resultFiles, string exportFile, ResultExporterDetailLevel details)
        {
            try
            {
                var resultPackages = new List<XElement>();
                var fileSources = new Dictionary<XElement, string>();

                foreach (var file in resultFiles)
                {
                    // Each entry is split into a directory and a file name pattern; a bare name
                    // such as "a.xml" has an empty directory and is looked up in the default save
                    // path. Because the name goes to Directory.GetFiles as a search pattern,
                    // wildcards can match several files, and a pattern matching nothing adds
                    // nothing.
                    string path = Path.GetDirectoryName(file);
                    if (path == "")
                    {
                        path = Options.DefaultSavePath;
                    }
                    string fileName = Path.GetFileName(file);
                    string[] files = Directory.GetFiles(path, fileName);
                    // One package is created per entry and reused for every file that entry
                    // matches, each Load replacing the previous content before it is parsed.
                    IResultPackage result = BenchmarkUtilityFactory.CreateResultPackage();

                    foreach (var matchingFile in files)
                    {
                        result.Load(matchingFile);

                        var resultXml = XElement.Parse(result.Result);
                        resultPackages.Add(resultXml);
                        // The dictionary is keyed by the parsed element itself, so each loaded
                        // result maps to the path it came from even when two files hold identical
                        // XML.
                        fileSources[resultXml] = matchingFile;
                    }
                }

                // if the export file doesn't have a path, use the default path
                var exportFilePath = Path.GetDirectoryName(exportFile);
                if (exportFilePath == "")
                {
                    exportFile = Path.Combine(Options.DefaultSavePath, Path.GetFileName(exportFile));
                }

                // The export file always gets an xml extension, after a bare name was placed in
                // the default save path.
                exportFile = PathManager.EnsureExtension(exportFile, "xml");

                var finalResult = m_ResultExporter.Export(resultPackages, fileSources, details);
                WriteOutXml(finalResult, exportFile);
                // Any failure while finding, loading, parsing, exporting or writing makes the
                // method return false instead of throwing.
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public bool View(ResultExporterDetailLevel details)
        {
            // Errors in the export propagate, so the method returns true whenever it returns at
            // all.
            string tempfile = ExportTemporary(details);
            OpenFileShellExecute(tempfile);

            return true;
        }

        public void OpenFileShellExecute(string fileName)
        {
            using (var browserProcess = new System.Diagnostics.Process())
            {
                // Shell execute makes the operating system open the file with the application
                // associated with its type; disposing the Process object afterwards does not end
                // the opened application.
                browserProcess.StartInfo.UseShellExecute = true;
                browserProcess.StartInfo.FileName = fileName;
                browserProcess.Start();
            }
        }

        public void ViewRawResult()
        {
            string outputFileName = Path.Combine(PathManager.BaseTempPath(), "PCMark_7_raw_result.xml");
            // Writes the package's result XML without running the exporter, to a fixed temp file
            // name.
            var rawResult = XElement.Parse(m_ResultPackage.Result);

            WriteOutXml(rawResult, outputFileName);
            OpenFileShellExecute(outputFileName);
        }

        public void ViewRawSystemInfo()
        {
            string outputFileName = Path.Combine(PathManager.BaseTempPath(), "PCMark_7_raw_systeminfo.xml");
            // The system info bytes are written unchanged, whatever their format.
            File.WriteAllBytes(outputFileName, m_ResultPackage.SystemInfoData);
            OpenFileShellExecute(outputFileName);
        }

        public void Submit()
        {
            // The server is taken from Options right before posting, so the current option
            // applies.
            m_ResultPackage.Server = Options.Server;
            m_ResultPackage.Post();
        }

        public IEnumerable<string> SubmitSaved(IEnumerable<string> resultFiles)
        {
            var urlsList = new List<string>();
            m_ResultPackage.Server = Options.Server;

            foreach (var file in resultFiles)
            {
                string path = Path.GetDirectoryName(file);
                if (path == "")
                {
                    path = Options.DefaultSavePath;
                }
                string fileName = Path.GetFileName(file);
                string[] files = Directory.GetFiles(path, fileName);
                IResultPackage result = BenchmarkUtilityFactory.CreateResultPackage();
                // Files are posted one at a time: the loop blocks the calling thread, polling
                // every 100 ms until the post finishes, then checks its outcome.
                foreach (var matchingFile in files)
                {
                    m_ResultPackage.Post(matchingFile);

                    while (IsPosting)
                    {
                        Thread.Sleep(100);
                    }

                    // A failed post stops only the files matched by the current entry; later
                    // entries are still posted. The returned list holds the response URLs of
                    // successful posts in posting order.
                    if (!m_ResultPackage.GetPostSuccess())
                    {
                        break;
                    }
                    else
                    {
                        urlsList.Add(m_ResultPackage.GetPostResponseUrl());
                    }
                }
            }

            return urlsList;
        }

        public bool IsPosting
        {
            get
            {
                return m_ResultPackage.IsPosting;
            }
        }

        public bool GetPostSuccess()
        {
            return m_ResultPackage.GetPostSuccess();
        }

        public string GetPostError()
        {
            return m_ResultPackage.GetPostError();
        }

        public string GetPostResponseUrl()
        {
            return m_ResultPackage.GetPostResponseUrl();
        }

        public void ClearTempFiles()
        {
            try
            {
                // Errors from clearing temp files are ignored so Close can still continue.
                PathManager.ClearTemp();
            }
            catch (Exception)
            {
            }
        }

        public void FinalizeResult()
        {
            // Uses the planner from the latest Run, which is null if Run was never called; the
            // parser cache is dropped afterwards so the next ResultParser read reflects the
            // finalized result.
            ResultFinalizer.FinalizeResult(this, m_Planner, m_ResultPackage);
            m_ResultParser = null;
        }
    }
}
