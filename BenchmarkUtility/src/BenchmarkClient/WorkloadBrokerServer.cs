/*
 * Serves a line-based command protocol over standard input and output on behalf of one workload.
 * Start either wraps an IWorkloadContent in an adapter or takes an IWorkload directly, subscribes
 * to its StateChanged event and then loops. In the loop, each input line is matched by prefix and
 * is either forwarded to the workload or answered at once, as with results, settings and the
 * watchdog. Phase begin and end responses are written by WorkloadStateChanged, not by the loop,
 * and that handler can run on the workload's threads, so every write goes through respond. The
 * loop ends when exitRequested or watchdogTriggered is set, and CleanUp follows.
 */
using System;
using System.IO;
using Minotec.BenchmarkUtility;

namespace BenchmarkClient
{
    partial class WorkloadBrokerServer : Minotec.BenchmarkUtility.IWorkloadBrokerServer
    {
        ///////////////////////////////////////////////////////////////////
        // Private data

        private IWorkload workload;
        /// <summary>
        /// Taken from the workload at Start and stored again after each state change is handled.
        /// </summary>
        private WorkloadState lastState = WorkloadState.Idle;
        private StreamReader reader;
        private StreamWriter writer;
        private bool exitRequested = false;
        /// <summary>
        /// Set by WatchdogProcessExited on the process's event thread. Both flags are checked only
        /// at the top of the loop, so a watchdog exit is noticed once the next input line has been
        /// read.
        /// </summary>
        private bool watchdogTriggered = false;

        ///////////////////////////////////////////////////////////////////
        // Public methods

        public WorkloadBrokerServer()
        {
        }
        public void Start( IWorkloadContent workloadContent )
        {
            // The adapter lets both overloads share one command loop.
            IWorkload workload = new WorkloadContentAdapter(workloadContent);

            Start(workload);
        }
        public void Start(IWorkload workload)
        {
            this.workload = workload;

            lastState = workload.State;

            // Phase begin and end responses come from this handler rather than from the command
            // branches below.
            this.workload.StateChanged += new WorkloadStateChangedHandler(WorkloadStateChanged);

            // UTF-8 without a byte order mark, so the peer's first line does not start with BOM
            // bytes.
            reader = new StreamReader(Console.OpenStandardInput(), new System.Text.UTF8Encoding(false));
            writer = new StreamWriter(Console.OpenStandardOutput(), new System.Text.UTF8Encoding(false));

            // Ready is written once, after both streams exist and before any command is read.
            respond(WorkloadResponseCode.Ready, StringTable.ReadSegment021());

            while ((exitRequested == false) && (watchdogTriggered == false))
            {
                string line = readLine();

                // ReadLine returns null once standard input is closed, and that ends the loop the
                // same way the first prefix does.
                if ((line == null) || line.StartsWith(StringTable.Э()))
                {
                    exitRequested = true;
                }
                else if (line.StartsWith(StringTable.ReadSegment022()))
                {
                    // Phase commands only start the work; their outcome reaches the peer later
                    // through WorkloadStateChanged.
                    this.workload.SingleInit();
                }
                else if (line.StartsWith(StringTable.ReadSegment023()))
                {
                    this.workload.Init();
                }
                else if (line.StartsWith(StringTable.ReadSegment024()))
                {
                    this.workload.Work();
                }
                else if (line.StartsWith(StringTable.ReadSegment025()))
                {
                    this.workload.Deinit();
                }
                else if (line.StartsWith(StringTable.DecodeAt34356Len12()) == true)
                {
                    respond(WorkloadResponseCode.Status, StringTable.Ύ());
                }
                else if (line.StartsWith(StringTable.ReadSegment026()))
                {
                    this.workload.Cancel();
                }
                else if (line.StartsWith(StringTable.ReadSegment027()))
                {
                    this.workload.Finish();
                }
                else if (line.StartsWith(StringTable.ReadSegment028()))
                {
                    // Results go out one line per response, between a begin response and an end
                    // response. Splitting on both CR and LF with empty entries removed drops blank
                    // lines and the empty pieces of CRLF: "a\r\n\r\nb" gives "a" and "b".
                    string result = this.workload.Results;
                    char[] separator = { '\r', '\n' };
                    string[] results = result.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    respond(WorkloadResponseCode.ResultBegin, StringTable.ReadSegment029());
                    foreach (string r in results)
                    {
                        respond(WorkloadResponseCode.ResultLine, r);
                    }
                    respond(WorkloadResponseCode.ResultEnd, StringTable.ReadSegment030());
                }
                else if (line.StartsWith(StringTable.ReadSegment031()))
                {
                    System.Text.StringBuilder builder = new System.Text.StringBuilder();

                    string l;

                    // Collects prefixed lines until the first line without the prefix or the end
                    // of input; the next read then ends the loop.
                    while (((l = readLine()) != null && l.StartsWith(StringTable.ReadSegment032()) == true))
                    {
                        // The prefix is cut off and AppendLine puts a newline after each line, so
                        // the workload gets the block as multi-line text.
                        builder.AppendLine(l.Substring(StringTable.ReadSegment032().Length));
                    }

                    // Settings are applied only when the block ends with the expected terminator.
                    // OK is sent once they are applied; settings that fail to apply are reported
                    // as an error.
                    if (l != null && l.StartsWith(StringTable.ReadSegment033()) == true)
                    {
                        try
                        {
                            this.workload.Settings = builder.ToString();
                            respond(WorkloadResponseCode.SettingsOK, StringTable.ReadSegment034());
                        }
                        catch (Exception)
                        {
                            respond(WorkloadResponseCode.SettingsError, StringTable.ReadSegment035());
                        }
                    }
                    else
                    {
                        // The line that ended the block is consumed here and is not dispatched as
                        // a command.
                        respond(WorkloadResponseCode.SettingsError, StringTable.ReadSegment035());
                    }
                }
                else if (line.StartsWith(StringTable.ReadSegment036()))
                {
                    try
                    {
                        // The text after the prefix must be a process id. A non-numeric id makes
                        // int.Parse throw and an unknown id makes GetProcessById throw, and both
                        // cases end in WatchdogFailed.
                        int processId = int.Parse(line.Substring(StringTable.ReadSegment036().Length));
                        System.Diagnostics.Process p = System.Diagnostics.Process.GetProcessById(processId);

                        if (p != null)
                        {
                            // Exited is raised only when EnableRaisingEvents is on.
                            p.EnableRaisingEvents = true;
                            p.Exited += new EventHandler(WatchdogProcessExited);

                            respond(WorkloadResponseCode.WatchdogOK, StringTable.ReadSegment037());
                        }
                        else
                        {
                            respond(WorkloadResponseCode.WatchdogFailed, StringTable.ReadSegment038());
                        }
                    }
                    catch (Exception)
                    {
                        respond(WorkloadResponseCode.WatchdogFailed, StringTable.ReadSegment038());
                    }
                }
                else 
                {
                    // A line that matches none of the prefixes gets an Unknown response, and the
                    // loop carries on.
                    respond(WorkloadResponseCode.Unknown, StringTable.ReadSegment039());
                }
            }

            // Runs whichever way the loop ended.
            this.workload.CleanUp();
        }
        /// <summary>
        /// Called on the thread that reports the watched process's exit; it only sets the flag that
        /// the loop reads.
        /// </summary>
        public void WatchdogProcessExited(Object sender, EventArgs e)
        {
            watchdogTriggered = true;
        }

        ///////////////////////////////////////////////////////////////////
        // Implementation

        public void WorkloadStateChanged(object sender, WorkloadStateChangedArgs args)
        {
            // Maps each state change to at most one response. On Idle, the outcome of the last
            // phase is taken from GetLastError; the other states each report that their phase has
            // begun.
            WorkloadState state = args.State;

            switch (state)
            {
                case WorkloadState.Idle:
                    {
                        // print info about last workload command result
                        string error = "";
                        WorkloadResponseCode last = workload.GetLastError(out error);

                        // Codes not listed here, such as the settings codes or Unknown, produce no
                        // response. For the error codes, the message is appended only when it is
                        // not empty.
                        switch (last)
                        {
                            case WorkloadResponseCode.SingleInitOK:
                                respond(WorkloadResponseCode.SingleInitOK, StringTable.ReadSegment002());
                                break;
                            case WorkloadResponseCode.SingleInitCancel:
                                respond(WorkloadResponseCode.SingleInitCancel, StringTable.ReadSegment003());
                                break;
                            case WorkloadResponseCode.SingleInitError:
                                respond(WorkloadResponseCode.SingleInitError, StringTable.ReadSegment004() + (error == "" ? "" : StringTable.ы() + error));
                                break;
                            case WorkloadResponseCode.InitOK:
                                respond(WorkloadResponseCode.InitOK, StringTable.ReadSegment005());
                                break;
                            case WorkloadResponseCode.InitCancel:
                                respond(WorkloadResponseCode.InitCancel, StringTable.ReadSegment006());
                                break;
                            case WorkloadResponseCode.InitError:
                                respond(WorkloadResponseCode.InitError, StringTable.ReadSegment007() + (error == "" ? "" : StringTable.ы() + error));
                                break;
                            case WorkloadResponseCode.WorkOK:
                                respond(WorkloadResponseCode.WorkOK, StringTable.ReadSegment008());
                                break;
                            case WorkloadResponseCode.WorkCancel:
                                respond(WorkloadResponseCode.WorkCancel, StringTable.ReadSegment009());
                                break;
                            case WorkloadResponseCode.WorkError:
                                respond(WorkloadResponseCode.WorkError, StringTable.ReadSegment010() + (error == "" ? "" : StringTable.ы() + error));
                                break;
                            case WorkloadResponseCode.WorkExtra:
                                respond(WorkloadResponseCode.WorkExtra, StringTable.ReadSegment011());
                                break;
                            case WorkloadResponseCode.WorkBatteryDepleted:
				respond(WorkloadResponseCode.WorkBatteryDepleted, StringTable.ReadSegment012());
				break;
                            case WorkloadResponseCode.DeinitOK:
                                respond(WorkloadResponseCode.DeinitOK, StringTable.ReadSegment013());
                                break;
                            case WorkloadResponseCode.DeinitError:
                                respond(WorkloadResponseCode.DeinitError, StringTable.ReadSegment014() + (error == "" ? "" : StringTable.ы() + error));
                                break;
                        }
                    }
                    break;
                case WorkloadState.Exit:
                    {
                        // ExitOK is sent without looking at the last error.
                        respond(WorkloadResponseCode.ExitOK, StringTable.ReadSegment015());
                    }
                    break;
                case WorkloadState.SingleInit:
                    respond(WorkloadResponseCode.SingleInitBegin, StringTable.ReadSegment016());
                    break;
                case WorkloadState.Init:
                    respond(WorkloadResponseCode.InitBegin, StringTable.ReadSegment017());
                    break;
                case WorkloadState.Work:
                    respond(WorkloadResponseCode.WorkBegin, StringTable.ReadSegment018());
                    break;
                case WorkloadState.WorkExtra:
                    // WorkExtra as a state is reported with the same code and text as the
                    // WorkExtra outcome.
                    respond(WorkloadResponseCode.WorkExtra, StringTable.ReadSegment011());
                    break;
                case WorkloadState.Deinit:
                    respond(WorkloadResponseCode.DeinitBegin, StringTable.ReadSegment019());
                    break;
            }

            // Stored for every state, including Settings, which has no case and writes nothing.
            lastState = args.State;
        }

        /// <summary>
        /// One response line: the code as a number, a space and the message. State changes come
        /// from the workload's own threads, so writes are serialized.
        /// </summary>
        private void respond(WorkloadResponseCode code, string message)
        {
            // Flushing after each line lets the peer see it at once rather than when the buffer
            // fills.
            lock (writer)
            {
                // The code is written as its numeric value: code 5 with message "x" goes out as "5
                // x".
                writer.WriteLine(((long)code).ToString() + " " + message);
                writer.Flush();
            }
        }

        private string readLine()
        {
            // Returns null once standard input has ended, and the loop treats that as a request to
            // stop.
            return reader.ReadLine();
        }
    }
}
