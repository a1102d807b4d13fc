using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Linq;
using System.Windows.Forms;
using System.IO;
using System.Linq;

using Minotec.BenchmarkUtility;
using BenchmarkClient;

namespace Minotec.PCMark7.PCMarkEssence
{
    /// <summary>
    /// A controller class for running benchmarks and handling results.
    /// </summary>
    public class UIController
    {
        /// <summary>
        /// How many earlier benchmark logs are kept.
        /// </summary>
        private const int logCountToKeep = 10;

        #region Properties
        /// <summary>
        /// An instance of SystemInfo.
        /// </summary>
        ISystemInfo m_SystemInfo;
        IResultPackage m_ResultPackage;
        IResultExporter m_ResultExporter;
        ResultParser m_ResultParser;

        /// <summary>
        /// Responsible of running the actual benchmark.
        /// </summary>
        IBenchmarkRun m_BenchmarkRun;

        /// <summary>
        /// An instance of SystemManager.
        /// </summary>
        WorkerController m_SystemManager;

        /// <summary>
        /// An instance of ScoreCalculator.
        /// </summary>
        private ScoreCalculator m_ScoreCalculator;

        /// <summary>
        /// An instance of ApplicationInfoBuilder
        /// </summary>
        private IApplicationInfoBuilder m_ApplicationInfo;

        BenchmarkPlanner m_BenchmarkPlanner;
        LicenseManager m_LicenseManager;
        IOnlineMessenger m_OnlineMessenger;
        SystemMonitor m_SystemMonitor;
        IBenchmarkLog m_BenchmarkLog;

        bool m_HasRunErred;
        bool m_HasRunCanceled;

        BenchmarkRunEventHandler m_Event;

        /// <summary>
        /// A public event implementing the BenchmarkRunEventHandler-interface.
        /// Forwards BenchmarkRunEvents from the BenchmarkRun.
        /// </summary>
        public event BenchmarkRunEventHandler OnBenchmarkRunEvent
        {
            add
            {
                // Lock-free add: retry until no other thread replaced m_Event between the read and
                // the swap, so a concurrent add or remove is never lost.
                BenchmarkRunEventHandler eh = m_Event;
                BenchmarkRunEventHandler eh2;
                do
                {
                    eh2 = eh;
                    BenchmarkRunEventHandler value2 = (BenchmarkRunEventHandler)Delegate.Combine(eh2, value);
                    // CompareExchange returns the value it found; if that differs from eh2 another
                    // thread changed the list, so the loop combines again onto the newer list.
                    eh = System.Threading.Interlocked.CompareExchange<BenchmarkRunEventHandler>(ref m_Event, value2, eh2);
                } while (eh != eh2);
            }
            remove
            {
                // Lock-free remove, the same retry loop as add, with Delegate.Remove in place of
                // Delegate.Combine.
                BenchmarkRunEventHandler eh = m_Event;
                BenchmarkRunEventHandler eh2;
                do
                {
                    eh2 = eh;
                    BenchmarkRunEventHandler value2 = (BenchmarkRunEventHandler)Delegate.Remove(eh2, value);
                    eh = System.Threading.Interlocked.CompareExchange<BenchmarkRunEventHandler>(ref m_Event, value2, eh2);
                } while (eh != eh2);
            }
        }
        #endregion

        public UIController()
        {
            // The application id is set first, before any factory object is created.
            Identifier.ApplicationId = StringTable.DecodeAt1386Len14();

            m_SystemInfo = BenchmarkUtilityFactory.CreateSystemInfo();

            m_ResultPackage = BenchmarkUtilityFactory.CreateResultPackage();
            m_ResultPackage.SetUrl(ServerChoice.Official, StringTable.DecodeAt7554Len70());
            m_ResultPackage.SetUrl(ServerChoice.Development, StringTable.DecodeAt6080Len92());
            m_ResultPackage.SetUrl(ServerChoice.Localhost, StringTable.DecodeAt19524Len60());

            m_OnlineMessenger = BenchmarkUtilityFactory.CreateOnlineMessenger();
            m_OnlineMessenger.SetUrl(ServerChoice.Official, StringTable.DecodeAt2470Len72());
            m_OnlineMessenger.SetUrl(ServerChoice.Development, StringTable.DecodeAt1262Len94());
            m_OnlineMessenger.SetUrl(ServerChoice.Localhost, StringTable.DecodeAt34510Len62());

            // Starts with an empty parser, so ResultParser returns it as is until the field is
            // reset to null.
            m_ResultParser = new ResultParser(null);

            m_BenchmarkRun = BenchmarkUtilityFactory.CreateBenchmarkRun();
            m_BenchmarkRun.OnBenchmarkRunEvent += BenchmarkRunEvent;

            m_ResultExporter = BenchmarkUtilityFactory.CreateResultExporter();

            m_ApplicationInfo = BenchmarkUtilityFactory.CreateApplicationInfoBuilder();

            m_ScoreCalculator = new ScoreCalculator();

            // Shares the same messenger instance, so the server set through the LicenseManager
            // property also applies to license calls.
            m_LicenseManager = new LicenseManager(m_OnlineMessenger, m_SystemInfo.GetBinaryVersion());           

            m_SystemMonitor = new SystemMonitor(m_BenchmarkRun, m_SystemInfo);

            m_BenchmarkLog = BenchmarkUtilityFactory.CreateBenchmarkLog();
        }

        /// <summary>
        /// Closes this UIController.
        /// </summary>
        public void Close()
        {
            // Temp files are cleared here, so files from ExportTemporary and the raw views are
            // removed on close.
            Options.Save();
            ClearTempFiles();

            m_SystemInfo.Deinit();
            // SystemInfo returns null after Close; this controller is not meant to be reused
            // afterwards.
            m_SystemInfo = null;
        }

        /// <summary>
        /// Gets the benchmark log.
        /// </summary>
        public IBenchmarkLog Log { get { return m_BenchmarkLog; } }

        /// <summary>
        /// Gets the benchmark run.
        /// </summary>
        public IBenchmarkRun BenchmarkRun { get { return m_BenchmarkRun; } }

        /// <summary>
        /// Gets the ISystemInfo.
        /// </summary>
        public ISystemInfo SystemInfo { get { return m_SystemInfo; } }

        /// <summary>
        /// Gets the user options.
        /// </summary>
        public Options Options { get { return Options.Default; } }

        /// <summary>
        /// Gets the IResultPackage.
        /// </summary>
        public IResultPackage ResultPackage { get { return m_ResultPackage; } }

        /// <summary>
        /// Gets the ResultParser.
        /// </summary>
        public ResultParser ResultParser
        {
            get
            {
                // The parser is built lazily from the current package XML and cached; LoadResult,
                // ClearResult and FinalizeResult reset it to null so the next read reparses.
                if (m_ResultParser == null)
                {
                    try
                    {
                        m_ResultParser = new ResultParser(XElement.Parse(m_ResultPackage.Result));
                    }
                    catch (Exception)
                    {
                        // Missing or malformed result XML gives an empty parser rather than an
                        // exception, and the empty parser is cached until the field is reset.
                        m_ResultParser = new ResultParser(null);
                    }
                }
                return m_ResultParser ?? new ResultParser(null);
            }
        }

        /// <summary>
        /// Gets the LicenseManager.
        /// </summary>
        public LicenseManager LicenseManager
        {
            get
            {
                // The messenger's server is synced from Options on every access, so a server
                // change in options applies to the next license or online call.
                m_OnlineMessenger.Server = Options.Server;
                return m_LicenseManager;
            }
        }

        /// <summary>
        /// Gets the OnlineMessenger.
        /// </summary>
        public IOnlineMessenger OnlineMessenger
        {
            get
            {
                m_OnlineMessenger.Server = Options.Server;
                return m_OnlineMessenger;
            }
        }

        /// <summary>
        /// When this is false, system manager does not run while benchmark is running even if it is enabled in settings!
        /// </summary>
        public bool EnableSystemManager
        {
            get;
            set;
        }

        = true;

        /// <summary>
        /// Starts writing a new log file.
        /// </summary>
        public void BeginBenchmark()
        {
            // Monitoring runs only when both system info and monitoring are enabled in options.
            m_SystemMonitor.IsEnabled = Options.SystemInfo && Options.SystemInfoMonitoring;
            m_SystemMonitor.Interval = Options.SystemInfoMonitoringInterval;

            // With file logging off, any log still open is ended, so a later run never appends to
            // a log from an earlier one.
            if (Options.FileLog)
            {
                m_BenchmarkLog.BeginBenchmark(PathHelper.BaseLogPath(), DateTime.Now.ToString(StringTable.DecodeAt11926Len30()), StringTable.DecodeAt33806Len52(), Options.BufferedFileLog, logCountToKeep, new BenchmarkRunEventTranslator(Options.VerboseLog));
            }
            else
            {
                m_BenchmarkLog.EndBenchmark();
            }
        }

        /// <summary>
        /// Ends the current benchmark log.
        /// </summary>
        public void EndBenchmark()
        {
            m_BenchmarkLog.EndBenchmark();
        }

        /// <summary>
        /// Runs the BenchmarkPlanner.
        /// </summary>
        /// <param name="planner">The BenchmarkPlanner.</param>
        public void Run(BenchmarkPlanner planner)
        {
            m_BenchmarkPlanner = planner;
            // The log path is handed to the planner before the run, so BeginBenchmark must be
            // called first or the planner gets whatever path the log currently holds.
            m_BenchmarkPlanner.CurrentLogPath = m_BenchmarkLog.CurrentLogPath;
            BenchmarkRun.SetBenchmarkXml(m_BenchmarkPlanner.GetDefinition());

            // Flags are cleared before Run so the results reflect only this run's events.
            m_HasRunErred = false;
            m_HasRunCanceled = false;
            BenchmarkRun.Run();
        }

        /// <summary>
        /// Forwards the run event, records errors and cancels, starts and stops the system manager and logs the event.
        /// </summary>
        public void BenchmarkRunEvent(object sender, BenchmarkRunEventArgs args)
        {
            // Subscribers see the event before the error and cancel flags are set and before it is
            // logged, so HasRunErred and HasRunCanceled may still be false inside a handler for
            // that same event.
            if (m_Event != null)
                m_Event(sender, args);

            if (args.m_Type == BenchmarkRunEventArgs.Type.Error)
            {
                m_HasRunErred = true;
            }
            if (args.m_Type == BenchmarkRunEventArgs.Type.Cancel)
            {
                m_HasRunCanceled = true;
            }

            // A new WorkerController is created for each BeginBenchmark; EnableSystemManager is
            // read only at that moment, so changing it mid-run does not stop a manager already
            // started.
            if (args.m_Type == BenchmarkRunEventArgs.Type.BeginBenchmark && EnableSystemManager)
            {
                m_SystemManager = new WorkerController();
                m_SystemManager.Start();
            }

            m_BenchmarkLog.AddRunEvent(args);

            // The manager is stopped only after the EndBenchmark event has been logged; nulling it
            // keeps a second EndBenchmark from calling Stop twice.
            if (args.m_Type == BenchmarkRunEventArgs.Type.EndBenchmark && m_SystemManager != null)
            {
                m_SystemManager.Stop();
                m_SystemManager = null;
            }
        }

        /// <summary>
        /// Gets whether the run has ended in an error.
        /// </summary>
        public bool HasRunErred { get { return m_HasRunErred; } }

        /// <summary>
        /// Gets whether the run has ended with a cancel.
        /// </summary>
        public bool HasRunCanceled { get { return m_HasRunCanceled; } }
        
        /// <summary>
        /// Loads result package from file.
        /// </summary>
        /// <param name="filename">Filename of file to load data from.</param>
        public void LoadResult(string filename)
        {
            // The cached parser is dropped first so it is rebuilt from the newly loaded package.
            m_ResultParser = null;
            m_ResultPackage.Clear();
            m_ResultPackage.Load(filename);
        }

        /// <summary>
        /// Saves result package to file.
        /// </summary>
        /// <param name="filename">Filename of file to save data to.</param>
        /// <remarks>No validation is done at this point, either pre or post save.</remarks>
        public void SaveResult(string filename)
        {
            m_ResultPackage.Save(filename);
        }

        /// <summary>
        /// Saves result package to file and return normalized filename.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns>Normalized filename of saved result</returns>
        public string SaveResultNormalized(string filename)
        {
            string normalized = PathHelper.NormalizeDefaultDirResultFileName(filename);
            m_ResultPackage.Save(normalized);
            return normalized;
        }

        /// <summary>
        /// Clears the result package.
        /// </summary>
        public void ClearResult()
        {
            m_ResultPackage.Clear();
            m_ResultParser = null;
        }

        /// <summary>
        /// Adds unique id to file name between base path and extension.
        /// </summary>
        /// <param name="filename">Input filename</param>
        /// <returns>Unique filename with unique id added in the proper place.</returns>
        public string SaveUnique(string filename)
        {
            filename = PathHelper.UniquifyFileName(filename, StringTable.DecodeAt5060Len30());
            SaveResult(filename);
            return filename;
        }

        /// <summary>
        /// Writes the xml element to a file using UTF-8 encoding.
        /// </summary>
        /// <param name="doc">The xml element to write</param>
        /// <param name="outputFileName">Filename of file to write to</param>
        private void WriteFile(XElement doc, string outputFileName)
        {
            var xws = new System.Xml.XmlWriterSettings();
            xws.Encoding = new System.Text.UTF8Encoding();
            // The writer is not in a using block, so if WriteTo throws, the file handle stays open
            // until finalization.
            var xw = System.Xml.XmlWriter.Create(outputFileName, xws);

            doc.WriteTo(xw);
            xw.Close();
        }

        /// <summary>
        /// Exports result as xml.
        /// </summary>
        /// <param name="outputFileName">Filename of file to export to</param>
        /// <param name="details">Level of detail to export, i.e. none, readable, calculations</param>
        /// <remarks>No validation is done at this point, either pre or post export.</remarks>
        public void Export(string outputFileName, ResultExporterDetailLevel details)
        {
            // Throws if the package holds no valid result XML; unlike ExportFiles the exception
            // reaches the caller.
            XElement resultXml = XElement.Parse(m_ResultPackage.Result);

            resultXml = m_ResultExporter.Export(resultXml, details);

            WriteFile(resultXml, outputFileName);
        }

        /// <summary>
        /// Exports result as xml and checks for unique filename.
        /// </summary>
        /// <param name="outputFileName">Filename of file to export to</param>
        /// <param name="details">Level of detail to export, i.e. none, readable, calculations</param>
        /// <returns>Exported filename</returns>
        /// <remarks>No validation is done at this point, either pre or post export.</remarks>
        public string ExportUnique(string outputFileName, ResultExporterDetailLevel details)
        {
            outputFileName = PathHelper.UniquifyFileName(outputFileName, StringTable.DecodeAt374Len6());
            
            Export(outputFileName, details);
            return outputFileName;
        }

        /// <summary>
        /// Exports result as xml to the temporary directory (i.e. for View).
        /// </summary>
        /// <param name="details">Level of detail to export, i.e. none, readable, calculations</param>
        /// <returns>Exported filename</returns>
        /// <remarks>No validation is done at this point, either pre or post export.</remarks>
        public string ExportTemporary(ResultExporterDetailLevel details)
        {
            // Always the same file name, so each export overwrites the previous temporary export.
            string outputFileName = Path.Combine(PathHelper.BaseTempPath(), StringTable.DecodeAt32572Len38());
            Export(outputFileName, details);
            return outputFileName;
        }

        /// <summary>
        /// Exports many results files as one xml file.
        /// </summary>
        /// <param name="resultFiles">An IEnumerable of the result filenames to export.</param>
        /// <param name="exportFile">The file to export to.</param>
        /// <param name="details">Level of detail to export, i.e. none, readable, calculations</param>
        public bool ExportFiles(IEnumerable<string> resultFiles, string exportFile, ResultExporterDetailLevel details)
        {
            try
            {
                List<XElement> results = new List<XElement>();
                Dictionary<XElement, string> labels = new Dictionary<XElement, string>();

                foreach (string resultFile in resultFiles)
                {
                    // Expand wildcard filenames
                    string dir = Path.GetDirectoryName(resultFile);
                    // A bare file name or wildcard such as "*.x" is looked up in the default save
                    // folder.
                    if (dir == "")
                    {
                        dir = Options.DefaultSavePath;
                    }

                    string pattern = Path.GetFileName(resultFile);
                    // The name part may hold wildcards, so one entry can expand to zero or many
                    // files; a missing folder throws and makes the method return false.
                    string[] files = Directory.GetFiles(dir, pattern);
                    IResultPackage tempResultPackage = BenchmarkUtilityFactory.CreateResultPackage();

                    foreach (string filename in files)
                    {
                        // One package object is reused; each Load replaces the previous file's
                        // data before it is parsed.
                        tempResultPackage.Load(filename);
                        XElement resultXml = XElement.Parse(tempResultPackage.Result);
                        results.Add(resultXml);
                        // Labels are keyed by element reference, so two files with the same
                        // contents still get separate labels.
                        labels[resultXml] = filename;
                    }
                }

                // Default directory
                string exportDir = Path.GetDirectoryName(exportFile);
                // An export name without a folder goes to the default save folder, like the
                // inputs.
                if (exportDir == "")
                {
                    exportFile = Path.Combine(Options.DefaultSavePath, Path.GetFileName(exportFile));
                }
                exportFile = PathHelper.EnsureExtension(exportFile, StringTable.DecodeAt374Len6());

                XElement resultsXml = m_ResultExporter.Export(results, labels, details);

                WriteFile(resultsXml, exportFile);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Exports result as xml and views it in the default browser.
        /// </summary>
        public bool View(ResultExporterDetailLevel details)
        {            
            string fileName = ExportTemporary(details);
            OpenFileShellExecute(fileName);
            return true;
        }

        /// <summary>
        /// Opens fileName for viewing/editing by shell by the registered shell execute command.
        /// </summary>
        /// <param name="fileName">fileName to view/edit</param>
        public void OpenFileShellExecute(string fileName)
        {
            using (Process p = new Process())
            {
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.FileName = fileName;
                p.Start();
            }
        }
        /// <summary>
        /// Views the raw xml result, mostly intended for debugging.
        /// Uses a temporary file.
        /// </summary>
        public void ViewRawResult()
        {
            // Always the same name in the temp folder, so each call overwrites the previous raw
            // view.
            string fileName = Path.Combine(PathHelper.BaseTempPath(), StringTable.DecodeAt18418Len46());

            XElement resultXml = XElement.Parse(m_ResultPackage.Result);
            WriteFile(resultXml,fileName);

            OpenFileShellExecute(fileName);
        }

        /// <summary>
        /// Views the raw xml system info.
        /// </summary>
        public void ViewRawSystemInfo()
        {
            string fileName = Path.Combine(PathHelper.BaseTempPath(), StringTable.DecodeAt31048Len54());

            File.WriteAllBytes(fileName, m_ResultPackage.SystemInfoData);

            OpenFileShellExecute(fileName);
        }

        /// <summary>
        /// Posts the current ResultPackage.
        /// </summary>
        public void Submit()
        {
            m_ResultPackage.Server = Options.Server;
            m_ResultPackage.Post();
        }

        /// <summary>
        /// Posts the given files and returns a list of the 
        /// urls where the results are stored after submitting. 
        /// </summary>
        /// <param name="resultFiles">An IEnumerable of the filenames to submit.</param>
        /// <returns>An IEnumerable of the urls of the result pages.</returns>
        public IEnumerable<string> SubmitSaved(IEnumerable<string> resultFiles)
        {
            var retVal = new List<string>();
            // The server is set once for the whole batch.
            m_ResultPackage.Server = Options.Server;

            foreach (string resultFile in resultFiles)
            {
                // Expand wildcard filenames
                string dir = Path.GetDirectoryName(resultFile);

                if (dir == "")
                {
                    dir = Options.DefaultSavePath;
                }

                string pattern = Path.GetFileName(resultFile);
                string[] files = Directory.GetFiles(dir, pattern);
                IResultPackage tempResultPackage = BenchmarkUtilityFactory.CreateResultPackage();

                foreach (string filename in files)
                {
                    // Post runs asynchronously; polling every 100 ms turns it into a blocking
                    // call, so calling this on the UI thread freezes the UI until each post ends.
                    m_ResultPackage.Post(filename);
                    while (IsPosting)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    if (!m_ResultPackage.GetPostSuccess())
                    {
                        // The first failure ends only the files for the current pattern; later
                        // patterns are still posted, so the returned URLs need not match the input
                        // order one to one.
                        break;
                    }
                    retVal.Add(m_ResultPackage.GetPostResponseUrl());
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns whether the ResultPackage is currently posting.
        /// </summary>
        public bool IsPosting { get { return m_ResultPackage.IsPosting; } }

        /// <summary>
        /// Gets whether the latest submit was successful.
        /// </summary>
        /// <returns></returns>
        public bool GetPostSuccess()
        {
            return m_ResultPackage.GetPostSuccess();
        }

        /// <summary>
        /// Gets a human readable message of the latest submit error.
        /// </summary>
        /// <returns></returns>
        public string GetPostError()
        {
            return m_ResultPackage.GetPostError();
        }

        /// <summary>
        /// Gets the url where the result can be viewed online.
        /// </summary>
        /// <returns></returns>
        public string GetPostResponseUrl()
        {
            return m_ResultPackage.GetPostResponseUrl();
        }

        /// <summary>
        /// Deletes all temporary files created by UIController instance.
        /// Used at closing.
        /// </summary>
        public void ClearTempFiles()
        {
            try
            {
                PathHelper.ClearTemp();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Finishes the result and prepares it for stransmitting and saving.
        /// </summary>
        public void FinalizeResult()
        {
            ResultFinalizer.FinalizeResult(this, m_BenchmarkPlanner, m_ResultPackage);
            // Finalizing changes the package, so the cached parser is dropped and rebuilt on the
            // next read.
            m_ResultParser = null;
        }
    }

}
