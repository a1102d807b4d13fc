/*
 * Runs a workload as a child process and drives it through a line protocol: commands go to the
 * child's standard input, and each line of its output is parsed by readResponse into a response
 * code. A phase method sets State to its phase and queues its command on the thread pool.
 * SendCommand forwards the command only while State still matches, and the child's closing
 * response sets State back to Idle and records lastError and lastErrorMessage. The State setter
 * keeps IdleEvent and WorkExtraEvent in step and raises StateChanged. Settings must be assigned
 * before SingleInit, because the child's program path and arguments come from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Minotec.BenchmarkUtility;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;

namespace BenchmarkClient
{
    partial class WorkloadController : Minotec.BenchmarkUtility.IWorkload
    {
        /// <summary>
        /// Pairs a command with the state it belongs to, so both can be passed as the single
        /// thread-pool state object.
        /// </summary>
        private class CommandMessage
        {
            public WorkloadState m_state;
            public string m_command;
            public CommandMessage(WorkloadState state, string command)
            {
                m_state = state;
                m_command = command;
            }
        }

        /////////////////////////////////////////////////////////////////

        private const int SEM_FAILCRITICALERRORS = 1;
        private const int SEM_NOGPFAULTERRORBOX = 2;

        /////////////////////////////////////////////////////////////////
        // Private Data

        private int resultTimeout = 60000;
        /// <summary>
        /// Marked volatile because the output-reading and exit threads write it as well as callers
        /// do.
        /// </summary>
        private volatile WorkloadState state = WorkloadState.Idle;

        /// <summary>
        /// Manual reset and initially set, since the controller starts Idle. It stays set while
        /// State is Idle or Exit, so WaitForIdle returns at once in those states.
        /// </summary>
        public EventWaitHandle IdleEvent = new EventWaitHandle(true, EventResetMode.ManualReset);
        public EventWaitHandle WorkExtraEvent = new EventWaitHandle(false, EventResetMode.ManualReset);

        /// <summary>
        /// Auto reset: each Set releases one wait.
        /// </summary>
        public EventWaitHandle ResultEvent = new EventWaitHandle(false, EventResetMode.AutoReset);

        private bool processStarted = false;

        private WorkloadStateChangedHandler stateChangedHandler;

        /// <summary>
        /// Set after each parsed response line and reset by both GetLastError overloads.
        /// </summary>
        private EventWaitHandle responseEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
        private WorkloadResponseCode lastError = WorkloadResponseCode.Unknown;
        private volatile string lastErrorMessage = "";

        /// <summary>
        /// One process per controller. It is also the lock that orders command writes against Kill.
        /// </summary>
        private Process process = new Process();

        private XmlSettingsParser settingsParser = new XmlSettingsParser();

        private string results = "";

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern int SetErrorMode(int uMode);

        /////////////////////////////////////////////////////////////////
        // Class construction and destruction

        internal WorkloadController()
        {
            
        }

        ~WorkloadController()
        {
            CleanUp();
        }
        public void CleanUp()
        {
            // Only a started child that is still running is stopped. An Exit command is queued,
            // and the child has one second to reach Idle or Exit before it is killed.
            if (processStarted)
            {
                if (!process.HasExited)
                {
                    System.Threading.ThreadPool.QueueUserWorkItem(SendCommand, new CommandMessage(WorkloadState.Exit, StringTable.Э()));
                    if (!WaitForIdle(1000))
                    {
                        lock (process)
                        {
                            process.Kill();
                        }
                    }
                }
            }
        }

        // class members

        public WorkloadState State
        {
            get
            {
                return state;
            }
            set
            {
                // Once State is Exit, a new value is dropped and StateChanged is not raised,
                // though both events are still refreshed. Before that, every assignment raises
                // StateChanged, even one that repeats the current state.
                bool changed = false;

                // we are never exiting/returning back from exit status
                if (state != WorkloadState.Exit)
                {
                    state = value;

                    changed = true;
                }

                // Exit counts as idle too, so waiters are released when the child is gone.
                if((state == WorkloadState.Idle) || (state == WorkloadState.Exit))
                {
                    IdleEvent.Set();
                }
                else
                {
                    IdleEvent.Reset();
                }

                if (state == WorkloadState.WorkExtra)
                {
                    WorkExtraEvent.Set();
                }
                else
                {
                    WorkExtraEvent.Reset();
                }

                if (changed && (stateChangedHandler != null))
                {
                    // Handlers run on the assigning thread, which is often the child's output or
                    // exit thread.
                    stateChangedHandler(this, new WorkloadStateChangedArgs(state));
                }
            }
        }

        public event WorkloadStateChangedHandler StateChanged
        {
            // Lock-free add: Combine builds a new delegate, and CompareExchange stores it only if
            // no other thread replaced the field in the meantime. Otherwise the loop retries with
            // the newer value.
            add
            {
                WorkloadStateChangedHandler initialHandler2;
                WorkloadStateChangedHandler initialHandler = stateChangedHandler;

                do
                {
                    initialHandler2 = initialHandler;
                    WorkloadStateChangedHandler newHandler = (WorkloadStateChangedHandler)System.Delegate.Combine(initialHandler2, value);
                    initialHandler = System.Threading.Interlocked.CompareExchange<WorkloadStateChangedHandler>(ref stateChangedHandler, newHandler, initialHandler2);
                } while (initialHandler != initialHandler2);
            }
            // Uses the same retry loop as add, with Remove.
            remove
            {
                WorkloadStateChangedHandler initialHandler2;
                WorkloadStateChangedHandler initialHandler = stateChangedHandler;

                do
                {
                    initialHandler2 = initialHandler;
                    WorkloadStateChangedHandler newHandler = (WorkloadStateChangedHandler)System.Delegate.Remove(initialHandler2, value);
                    initialHandler = System.Threading.Interlocked.CompareExchange<WorkloadStateChangedHandler>(ref stateChangedHandler, newHandler, initialHandler2);
                } while (initialHandler != initialHandler2);
            }
        }

        public bool WaitForIdle(int timeout)
        {
            return IdleEvent.WaitOne(timeout);
        }
        public bool WaitForWorkExtra(int timeout)
        {
            return WorkExtraEvent.WaitOne(timeout);
        }

        public WorkloadResponseCode GetLastError()
        {
            // Reset so that the next Set marks a response that arrived after this read.
            responseEvent.Reset();
            return lastError;
        }
        public WorkloadResponseCode GetLastError(out string errorMessage)
        {
            responseEvent.Reset();
            errorMessage = lastErrorMessage;
            return lastError;
        }

        // symmetrical set/get

        public string Settings
        {
            set
            {
                // XElement.Parse throws on malformed XML, and long.Parse throws on a non-numeric
                // timeout. The timeout keeps its current value when the setting is missing, and
                // cached results are cleared.
                settingsParser.SetXml(value);
                resultTimeout = (int)settingsParser.GetLongValue(StringTable.ReadSegment052(), resultTimeout);
                results = "";
            }
        }
        public string Results
        {
            get
            {
                // An empty cache asks the child for results and waits up to five seconds for
                // ResultEvent, which ResultEnd, ResultFail or child exit sets. Whatever is cached
                // then is returned, or an empty string if nothing arrived.
                if (results == "")
                {
                    // Queued as an Idle-state command, so SendCommand forwards it whatever phase
                    // is running.
                    SendCommandThreaded(WorkloadState.Idle, StringTable.ReadSegment028());
                    ResultEvent.WaitOne(5000);
                }
                return results;
            }
        }

        // commands

        public void SendCommandThreaded(WorkloadState state, string command)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(SendCommand, new CommandMessage(state, command));
        }
        public void SendCommand(object pars_)
        {
            CommandMessage pars = (CommandMessage)pars_;

            if (State == WorkloadState.Exit)
            {
                // ignore
                return;
            }

            switch (pars.m_state)
            {
                // Idle and Exit commands pass in any state. A phase command passes only while
                // State still equals its phase, so one that runs after its phase has ended is
                // dropped. WorkExtra commands are never sent.
                case WorkloadState.Idle:
                case WorkloadState.Exit:
                    sendCommand(pars.m_command);
                    break;
                case WorkloadState.SingleInit:
                case WorkloadState.Init:
		case WorkloadState.Work:
		case WorkloadState.Deinit:
                    if (State == pars.m_state)
                    {
                        sendCommand(pars.m_command);
                    }
                    break;
                case WorkloadState.Settings:
                    if (State == pars.m_state)
                    {
                        // The settings go out as an opening line, then one line per non-blank line
                        // of the settings XML text, then a closing line, each built from the
                        // command and a fixed suffix.
                        sendCommand(pars.m_command + StringTable.ReadSegment048());
                        char[] separator = { '\r', '\n' };
                        string[] sets = settingsParser.ToString().Split(separator, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string line in sets)
                        {
                            sendCommand(pars.m_command + StringTable.ReadSegment049() + line);
                        }
                        sendCommand(pars.m_command + StringTable.ReadSegment050());
                    }
                    break;
                case WorkloadState.WorkExtra:
                    break;
            }
        }
        public void SingleInit()
        {
            // Cleared so that Results fetches fresh results from this run.
            results = "";

            if (startWorkload())
            {
                // Sent at once, before the settings, with this process's id after the same prefix
                // that WorkloadBrokerServer parses as a process id to watch.
                sendCommand(StringTable.ReadSegment036() + Process.GetCurrentProcess().Id);
                State = WorkloadState.Settings;

                // State must already be Settings here, or SendCommand drops this command. The loop
                // below ends when the child's SettingsOK or SettingsError sets Idle, or when
                // process exit sets Exit.
                SendCommandThreaded(WorkloadState.Settings, StringTable.DecodeAt2620Len16());

                // do not timeout
                while (!WaitForIdle(100)) ;

                WorkloadResponseCode result = GetLastError();
                // Only SettingsOK goes on to single init; otherwise lastError keeps whatever code
                // ended the wait.
                if (WorkloadResponseCode.SettingsOK == result)
                {
                    State = WorkloadState.SingleInit;

                    SendCommandThreaded(WorkloadState.SingleInit, StringTable.ReadSegment022());
                }
            }
            else
            {
                lastError = WorkloadResponseCode.SingleInitError;
                lastErrorMessage = StringTable.ReadSegment047();
                // Exit is final: no later State assignment or command takes effect.
                State = WorkloadState.Exit;
            }
        }
        public void Init()
        {
            // State is set first so the queued command passes SendCommand's state check and
            // IdleEvent is reset before the child answers.
            State = WorkloadState.Init;

            SendCommandThreaded(WorkloadState.Init, StringTable.ReadSegment023());
        }
        public void Work()
        {
            State = WorkloadState.Work;

            SendCommandThreaded(WorkloadState.Work, StringTable.ReadSegment024());
        }
        public void Deinit()
        {
            State = WorkloadState.Deinit;

            SendCommandThreaded(WorkloadState.Deinit, StringTable.ReadSegment025());
        }
        public void Cancel()
        {
            // Cancel and Finish leave State unchanged here; the child's response changes it.
            SendCommandThreaded(WorkloadState.Idle, StringTable.ReadSegment026());
        }
        public void Finish()
        {
            SendCommandThreaded(WorkloadState.Idle, StringTable.ReadSegment027());
        }
        public void Exit()
        {
            SendCommandThreaded(WorkloadState.Exit, StringTable.Э());
        }

        /////////////////////////////////////////////////////////////////
        // Implementation

        private System.Text.StringBuilder resultLines;

        /// <summary>
        /// Starts the workload program that the "binary" setting names, with the "arguments"
        /// setting, through the wrapper program when the settings name one. Its standard input
        /// takes the commands and each line of its standard output is one response.
        /// </summary>
        private bool startWorkload()
        {
            string binary = settingsParser.GetBinFilePath("binary");
            string arguments = settingsParser.GetValue("arguments");
            string wrapper = settingsParser.GetValue("workload_wrapper_binary");

            ProcessStartInfo info = process.StartInfo;
            info.FileName = binary;
            info.Arguments = arguments;
            if (wrapper != "")
            {
                info.FileName = wrapper;
                // With a wrapper, the binary becomes an argument: wrapper arguments "-a", binary
                // "w.exe" and arguments "-n 2" give -a "w.exe" -n 2.
                info.Arguments = settingsParser.GetValue("workload_wrapper_arguments") + " \"" + binary + "\" " + arguments;
            }
            // The working directory is the binary's folder even when a wrapper is run; GetFullPath
            // first resolves a relative binary against the current directory.
            info.WorkingDirectory = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(binary));
            info.CreateNoWindow = true;
            // Redirection requires UseShellExecute to be off.
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.StandardOutputEncoding = new System.Text.UTF8Encoding(false);
            process.EnableRaisingEvents = true;
            process.OutputDataReceived += new DataReceivedEventHandler(readResponse);
            process.Exited += new EventHandler(processExited);

            // A crashing workload must not stop the run with an error dialog.
            SetErrorMode(SEM_FAILCRITICALERRORS | SEM_NOGPFAULTERRORBOX);
            try
            {
                // Start throws when the program cannot be run; the message is kept and false is
                // returned.
                processStarted = process.Start();
            }
            catch (Exception e)
            {
                lastErrorMessage = e.Message;
                return false;
            }
            // AutoFlush makes each command reach the child at once, and BeginOutputReadLine starts
            // asynchronous reading that calls readResponse for each line.
            process.StandardInput.AutoFlush = true;
            process.BeginOutputReadLine();
            return processStarted;
        }

        private void sendCommand(string command)
        {
            // Writes are dropped when the child never started or has exited.
            lock (process)
            {
                if (processStarted && !process.HasExited)
                {
                    process.StandardInput.WriteLine(command);
                }
            }
        }

        /// <summary>
        /// A response line is the response code as a number, a space and a message.
        /// </summary>
        private void readResponse(object sender, DataReceivedEventArgs e)
        {
            // Null marks the end of the child's output.
            if (e.Data == null)
            {
                return;
            }
            int space = e.Data.IndexOf(' ');
            long number;
            // The code is the text before the first space, or the whole line if there is none: "7
            // done" gives code 7 and message "done", and "7" gives an empty message. Lines without
            // a leading number are ignored and do not set responseEvent.
            if (!long.TryParse(space < 0 ? e.Data : e.Data.Substring(0, space), out number))
            {
                return;
            }
            WorkloadResponseCode code = (WorkloadResponseCode)number;
            string message = space < 0 ? "" : e.Data.Substring(space + 1);

            switch (code)
            {
                // A new ResultBegin starts a fresh block; a ResultLine outside a block is ignored.
                case WorkloadResponseCode.ResultBegin:
                    resultLines = new System.Text.StringBuilder();
                    break;
                case WorkloadResponseCode.ResultLine:
                    if (resultLines != null)
                    {
                        resultLines.AppendLine(message);
                    }
                    break;
                case WorkloadResponseCode.ResultEnd:
                    // The block is stored and one Results wait is released.
                    results = resultLines != null ? resultLines.ToString() : "";
                    resultLines = null;
                    ResultEvent.Set();
                    break;
                case WorkloadResponseCode.ResultFail:
                    // Releases the wait and keeps the cached results.
                    ResultEvent.Set();
                    break;
                case WorkloadResponseCode.WorkExtra:
                    lastError = code;
                    // The phase keeps running: WorkExtraEvent becomes set and IdleEvent stays
                    // reset.
                    State = WorkloadState.WorkExtra;
                    break;
                case WorkloadResponseCode.ExitOK:
                    lastError = code;
                    State = WorkloadState.Exit;
                    break;
                case WorkloadResponseCode.SettingsOK:
                case WorkloadResponseCode.SettingsError:
                case WorkloadResponseCode.SingleInitOK:
                case WorkloadResponseCode.SingleInitCancel:
                case WorkloadResponseCode.SingleInitError:
                case WorkloadResponseCode.InitOK:
                case WorkloadResponseCode.InitCancel:
                case WorkloadResponseCode.InitError:
                case WorkloadResponseCode.WorkOK:
                case WorkloadResponseCode.WorkCancel:
                case WorkloadResponseCode.WorkError:
                case WorkloadResponseCode.WorkBatteryDepleted:
                case WorkloadResponseCode.DeinitOK:
                case WorkloadResponseCode.DeinitError:
                    // The phase has ended, with this outcome.
                    lastError = code;
                    lastErrorMessage = message;
                    State = WorkloadState.Idle;
                    break;
            }
            responseEvent.Set();
        }

        private void processExited(object sender, EventArgs e)
        {
            // Runs on an event thread when the child ends. Exit is final, and ResultEvent is set
            // so a pending Results wait ends early.
            lastError = WorkloadResponseCode.ProcessExited;
            State = WorkloadState.Exit;
            ResultEvent.Set();
        }
    }
}
