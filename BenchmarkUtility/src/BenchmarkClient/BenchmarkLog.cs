/*
 * Writes the log of one benchmark run to a file in its own folder and raises an event for each
 * entry. BeginBenchmark stores the translator, creates the folder, prunes old log folders through
 * a history file and opens the log file; EndBenchmark closes it. In between, AddRunEvent turns run
 * events into time-stamped text. Each entry goes to the file while one is open and to the event
 * subscribers in every case.
 */
using System.Collections.Generic;
using System.IO;
using Minotec.BenchmarkUtility;

namespace BenchmarkClient
{
    internal partial class BenchmarkLog : IBenchmarkLog
    {
        /// <summary>
        /// Raised for each non-empty entry, even when no log file is open.
        /// </summary>
        public event BenchmarkLogEventHandler OnBenchmarkLogEvent;

        private string directoryPath = "";
        private string basePath = "";
        private LogFileWriter currentLog;
        /// <summary>
        /// Set by BeginBenchmark, which must come before AddRunEvent.
        /// </summary>
        private IBenchmarkRunEventTranslator translator = null;
        /// <summary>
        /// Kept in basePath beside the log folders, and holds the combined folder paths.
        /// </summary>
        private const string m_LogHistoryFile = "log_history.dat";

        public void AddRunEvent(BenchmarkRunEventArgs args)
        {
            string message = translator.Translate(args);
            AddTimedEntry(message);
        }

        public void AddEntry(string msg)
        {
            if (msg != null && msg != "")
            {
                if (currentLog != null)
                {
                    currentLog.AddEntry(msg);
                }
                if (OnBenchmarkLogEvent != null)
                {
                    OnBenchmarkLogEvent(this, new BenchmarkLogEventArgs(msg));
                }
            }
        }

        public void AddTimedEntry(string msg)
        {
            if (msg != null && msg != "")
            {
                System.DateTime time = System.DateTime.Now;
                string sTime = time.ToString(StringTable.ReadSegment084());
                // The time text comes first, followed by the message.
                string sEntry = sTime + StringTable.п() + msg;
                AddEntry(sEntry);
            }
        }

        public void BeginBenchmark(string baseLogPath, string directoryName, string mainLogFileName, bool buffered, int logCountToKeep, IBenchmarkRunEventTranslator translator)
        {
            this.basePath = baseLogPath;
            this.translator = translator;
            directoryPath = System.IO.Path.Combine(basePath, directoryName);
            // The history stores this combined path.
            if (!System.IO.Directory.Exists(directoryPath)) System.IO.Directory.CreateDirectory(directoryPath);

            DeleteLogsIfTooMany(directoryPath, logCountToKeep);
            // File.CreateText replaces an existing log of that name in the folder.
            currentLog = new LogFileWriter(System.IO.Path.Combine(directoryPath, mainLogFileName), buffered);
        }
        
        public void EndBenchmark()
        {
            // Clearing the field makes a second call do nothing.
            if (currentLog != null)
            {
                currentLog.Close();
                currentLog = null;
            }
        }
        
        /// <summary>
        /// Returns the run's folder, not the log file.
        /// </summary>
        public string CurrentLogPath
        {
            get { return directoryPath; }
        }

        /// <summary>
        /// The log folders made so far are listed, oldest first, in the history file beside them.
        /// The new folder joins the list, and the oldest folders are deleted until no more than
        /// logCountToKeep earlier ones are left beside it.
        /// </summary>
        private void DeleteLogsIfTooMany(string newDirectoryPath, int logCountToKeep)
        {
            string historyPath = Path.Combine(basePath, m_LogHistoryFile);
            List<string> history = File.Exists(historyPath) ? new List<string>(File.ReadAllLines(historyPath)) : new List<string>();
            // Removing the path first moves a reused folder to the end instead of listing it
            // twice.
            history.Remove(newDirectoryPath);
            history.Add(newDirectoryPath);
            // With logCountToKeep 2, a history of a, b and c plus the new d holds four paths, more
            // than three, so a is deleted, leaving b, c and d.
            while (history.Count > logCountToKeep + 1)
            {
                try
                {
                    // On an IOException the folder stays on disk but is still dropped from the
                    // list.
                    if (Directory.Exists(history[0])) Directory.Delete(history[0], true);
                }
                catch (IOException)
                {
                }
                history.RemoveAt(0);
            }
            File.WriteAllLines(historyPath, history.ToArray());
        }
    }
}
