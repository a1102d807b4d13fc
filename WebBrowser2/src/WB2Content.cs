/*
 * Runs a browser page-load benchmark. Settings must supply the parser before Init, which places
 * the window, extracts the page archive into a unique temp directory, creates one browser tab per
 * page and loads them all once. Work then reloads every tab in rounds and logs the running
 * pages-per-second rate until another thread calls Finish or Cancel, or a load times out, or a
 * locked window moves. Results reports the last rate, Deinit removes the extracted source
 * directory unless leave_temp_files is set, and Cleanup closes the window on the UI thread.
 */
using System;
using System.Linq;
using Minotec.BenchmarkUtility;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.IO;

namespace WebBrowser2
{
    class WB2Content : IWorkloadContent
    {
        /// <summary>
        /// Volatile because Finish and Cancel set these from another thread while Work's loop reads
        /// them.
        /// </summary>
        private volatile bool m_Cancel = false;
        private volatile bool m_Finish = false;
        private IWorkloadResultBuilder m_ResultBuilder;
        private MainWindow m_Window;
        private ISettingsParser m_SettingsParser;
        private bool m_LeaveFiles = false;

        private IArchiveReader m_ArchiveReader;

        private string[] m_Pages;
        private string m_SourceDirectory = "";

        private ITimer m_Timer;

        /// <summary>
        /// Latest cumulative rate, overwritten every round and reported by Results.
        /// </summary>
        private double m_Result = 0.0;

        /// <summary>
        /// Compared with Elapsed to raise EnterWorkExtra once; with the default 0 it fires after
        /// the first round with a positive elapsed time.
        /// </summary>
        private long m_Runtime;

        public WB2Content(MainWindow window)
        {
            m_ResultBuilder = BenchmarkUtilityFactory.CreateWorkloadResultBuilder();
            m_Window = window;
            m_Timer = BenchmarkUtilityFactory.CreateTimer();
        }

        public void Settings(ISettingsParser settings)
        {
            m_SettingsParser = settings;
        }

        public WorkloadContentResult SingleInit()
        {
            return WorkloadContentResult.OK;
        }

        public WorkloadContentResult Init()
        {
            // Cleared so that an earlier Finish or Cancel does not end the next Work run straight
            // away.
            m_Cancel = false;
            m_Finish = false;

            // window metrics
            double window_x_size = m_SettingsParser.GetLongValue("window_x_size", 1024);
            double window_y_size = m_SettingsParser.GetLongValue("window_y_size", 550);
            double window_x_position = m_SettingsParser.GetLongValue("window_x_position", 0);
            // negative position is measured from the right edge of the primary screen
            if (window_x_position < 0)
            {
                // For example, screen width 1920, size 1024 and setting -10 give 1920 - 10 - 1024
                // = 886, which leaves the right edge 10 px from the screen edge.
                window_x_position = SystemParameters.PrimaryScreenWidth + window_x_position - window_x_size;
            }
            double window_y_position = m_SettingsParser.GetLongValue("window_y_position", 0);
            // negative position is measured from the bottom edge of the primary screen
            if (window_y_position < 0)
            {
                // For example, screen height 1080, size 550 and setting -20 give 510.
                window_y_position = SystemParameters.PrimaryScreenHeight + window_y_position - window_y_size;
            }

            // window title
            string window_title = m_SettingsParser.GetValue("window_title", "");

            // window lock
            bool window_lock = m_SettingsParser.GetBoolValue("window_lock", true);

            m_Window.PrepareWindow(window_x_position, window_y_position, window_x_size, window_y_size, window_title, window_lock);

            string datafilename = m_SettingsParser.GetDataFilePath("archive");
            m_LeaveFiles = m_SettingsParser.GetBoolValue("leave_temp_files", false);

            // Checks
            if (datafilename == "")
            {
                // Returns before any archive is read or any tab is created.
                return WorkloadContentResult.Error;
            }

            m_ArchiveReader = BenchmarkUtilityFactory.CreateArchiveReader();
            m_ArchiveReader.AddArchiveFile(datafilename);
            // Source directory that contains the pages to be loaded
            m_SourceDirectory = m_SettingsParser.GetArchiveFilePath("source");
            // The archive is extracted into a unique temp directory, and the source path inside
            // the archive is joined onto it so that it points at the extracted copy.
            string uniqueTempDir = m_SettingsParser.GetUniqueTempFilePath("");
            m_SourceDirectory = Path.Combine(uniqueTempDir, m_SourceDirectory);
            m_ArchiveReader.ExtractAll(uniqueTempDir);

            m_Runtime = m_SettingsParser.GetLongValue("runtime", 0);

            string pagestring = m_SettingsParser.GetValue("pages");
            char[] separator = { ';' };
            // For example, "a.html;;b.html" gives two entries, because empty parts are dropped.
            m_Pages = pagestring.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < m_Pages.Count(); i++)
            {
                m_Pages[i] = Path.Combine(m_SourceDirectory, m_Pages[i]);
            }
            // Creates the tabs and does one untimed load first; that load's result is ignored.
            m_Window.CreateTabs(m_Pages.Count());
            m_Window.NavigateTabs(m_Pages);

            return WorkloadContentResult.OK;
        }

        /// <summary>
        /// Each round reloads all tabs and blocks until they finish or 60 s pass; Cancel wins over
        /// error in the return value.
        /// </summary>
        public WorkloadContentResult Work()
        {
            bool ok = true;
            m_Timer.Start();

            long framecounter = 0;
            long totalpagecounter = 0;
            bool eventraised = false;

            while (!m_Finish && !m_Cancel)
            {
                framecounter++;

                // Load pages
                bool loaded = m_Window.NavigateTabs(m_Pages);

                // Score formula: useful tasks / second
                long elapsed = m_Timer.Elapsed();

                // Finish or Cancel may arrive during the wait, and a round stopped this way is not
                // counted.
                if (m_Finish || m_Cancel)
                {
                    break;
                }

                if (!loaded)
                {
                    m_ResultBuilder.Log("Error: pages not loaded");
                    ok = false;
                    break;
                }

                if (m_Window.HasMoved())
                {
                    m_ResultBuilder.Log("Error: window moved");
                    ok = false;
                    break;
                }

                totalpagecounter += m_Pages.Count();
                // Average since Start, with Elapsed treated as milliseconds: 3 pages after 4
                // rounds is 12 pages, and at 6000 ms that gives 2.0 pages/s.
                m_Result = totalpagecounter / (elapsed / 1000.0);

                m_ResultBuilder.Log("pages/s", elapsed, m_Result);

                // Fire "warmup over" event
                if (!eventraised && elapsed > m_Runtime)
                {
                    EnterWorkExtra(this, new EventArgs());
                    eventraised = true;
                }
            }

            if (m_Cancel)
            {
                return WorkloadContentResult.Cancel;
            }

            if (ok)
            {
                return WorkloadContentResult.OK;
            }
            else
            {
                return WorkloadContentResult.Error;
            }
        }

        delegate void SimpleDelegate();

        public event EventHandler EnterWorkExtra;

        public void Finish()
        {
            m_Finish = true;
        }

        /// <summary>
        /// Deletes only the extracted source subdirectory and its contents, not the whole unique
        /// temp directory.
        /// </summary>
        public bool Deinit()
        {
            if (!m_LeaveFiles)
            {
                Directory.Delete(m_SourceDirectory, true);
            }
            return true;
        }

        public void Cancel()
        {
            m_Cancel = true;
        }

        /// <summary>
        /// Adds the last computed rate as the primary result before building the XML.
        /// </summary>
        public string Results()
        {
            m_ResultBuilder.AddPrimaryResult("pages/s", m_Result);
            return m_ResultBuilder.GetXMLString();
        }

        public void Cleanup()
        {
            // Close has to run on the UI thread, and Invoke blocks until it has.
            m_Window.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (SimpleDelegate)delegate()
            {
                m_Window.Close();
            });
        }
    }
}
