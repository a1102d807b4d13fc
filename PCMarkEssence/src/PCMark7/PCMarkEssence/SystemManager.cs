/*
 * Drives a helper process through line commands on its standard input. Start launches the helper
 * with this process's ID as argument and sends 'stop'. Stop sends 'restore' then 'exit' and
 * disposes the process, and CleanUp sends only 'exit' if the helper is still running. Each command
 * then waits up to 30 seconds for any line on the helper's standard output.
 */
using System;

using System.Threading;
using System.Diagnostics;

namespace Minotec.PCMark7.PCMarkEssence
{
    class SystemManager
    {
        public EventWaitHandle IdleEvent = new EventWaitHandle(true, EventResetMode.ManualReset);
        public EventWaitHandle WorkExtraEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
        public EventWaitHandle ResultEvent = new EventWaitHandle(false, EventResetMode.AutoReset);

        /// <summary>
        /// Any stdout line sets this event, and it resets automatically, so each line releases one
        /// waiting WriteCommand.
        /// </summary>
        private EventWaitHandle ResponseEvent = new EventWaitHandle(false, EventResetMode.AutoReset);

        private bool m_ProcessSpawned = false;
        private Process m_Process = new Process();

        public SystemManager()
        {
        }

        public void Start()
        {
            InitProcess();
            WriteCommand("stop");
        }

        public void Stop()
        {
            WriteCommand("restore");
            WriteCommand("exit");
            m_Process.Dispose();
        }

        public void CleanUp()
        {
            if (!m_Process.HasExited)
            {
                WriteCommand("exit");
            }
        }


        private void OnExit(object sender, System.EventArgs e)
        {
        }

        private void OnReadStdout(object sendingProcess, DataReceivedEventArgs outLine)
        {
            ResponseEvent.Set();
        }

        private void OnReadError(object sendingProcess, DataReceivedEventArgs outLine)
        {
        }

        private void WriteCommand(string command)
        {
            // The lock keeps commands from different threads from interleaving in the pipe, and
            // the wait happens outside it. A command to an exited process is not written.
            lock (m_Process)
            {
                if (!m_Process.HasExited)
                {
                    m_Process.StandardInput.WriteLine(command);
                    m_Process.StandardInput.Flush();
                }
            }
            ResponseEvent.WaitOne(30*1000);
        }


        private void InitProcess()
        {
            // Spawning only once keeps a second Start from relaunching the helper.
            if (m_ProcessSpawned)
            {
                return;
            }

            ProcessStartInfo info = m_Process.StartInfo;
            info.CreateNoWindow = true;
            info.FileName = "PCMark7Manager.exe";
            info.Arguments = Process.GetCurrentProcess().Id.ToString();
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;

            // The handlers are attached before Start. The Begin...ReadLine calls after Start are
            // what make OutputDataReceived fire at all.
            m_Process.OutputDataReceived += new DataReceivedEventHandler(OnReadStdout);
            m_Process.ErrorDataReceived += new DataReceivedEventHandler(OnReadError);
            m_Process.Exited += new EventHandler(OnExit);
            m_Process.EnableRaisingEvents = true;

            if (m_Process.Start())
            {
                m_ProcessSpawned = true;
                m_Process.BeginOutputReadLine();
                m_Process.BeginErrorReadLine();
            }
        }
    }
}
