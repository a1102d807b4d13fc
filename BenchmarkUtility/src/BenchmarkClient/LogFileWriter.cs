/*
 * Writes log lines to a text file, either at once or all together at Close; null and empty
 * messages are dropped.
 */
using System.Collections.Generic;
using System.IO;

namespace BenchmarkClient
{
    internal class LogFileWriter
    {
        /// <summary>
        /// Used only when buffered, and held in memory until Close.
        /// </summary>
        private List<string> m_Entries;
        private StreamWriter m_Stream;
        private bool m_Buffered;

        public LogFileWriter(string fileName, bool buffered)
        {
            m_Entries = new List<string>();
            m_Buffered = buffered;
            // Creates the file, or overwrites an existing one.
            m_Stream = File.CreateText(fileName);
        }

        public void AddEntry(string msg)
        {
            if (msg != null && msg != "")
            {
                if (m_Buffered)
                {
                    m_Entries.Add(msg);
                }
                else
                {
                    m_Stream.WriteLine(msg);
                    // Flushing each line keeps the file current while the run goes on.
                    m_Stream.Flush();
                }
            }
        }

        public void Close()
        {
            if (m_Buffered)
            {
                // Buffered entries reach the disk only here.
                foreach (string entry in m_Entries)
                {
                    m_Stream.WriteLine(entry);
                }
            }
            m_Stream.Close();
        }
    }
}
