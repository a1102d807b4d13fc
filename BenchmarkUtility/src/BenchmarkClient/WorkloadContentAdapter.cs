/*
 * Adapts an IWorkloadContent to IWorkload so a caller can drive it without blocking. Each phase
 * method sets State, starts a background thread that runs the content call and stores a
 * WorkloadResponseCode, then returns at once. The thread sets State back to Idle, which signals
 * idleEvent and releases WaitForIdle. Callers must wait for idle before reading GetLastError or
 * starting the next phase, because nothing here stops two phases from overlapping. CleanUp ends in
 * Exit, which also counts as idle.
 */
using System;
using System.Threading;
using Minotec.BenchmarkUtility;

namespace BenchmarkClient
{
    /// <summary>
    /// The IWorkload face of a workload's content. Each phase runs on a thread of its own: the
    /// state is the phase while it runs and Idle when it has ended, and GetLastError tells the
    /// outcome as a WorkloadResponseCode. The content raising EnterWorkExtra puts the state in
    /// WorkExtra until Work returns.
    /// </summary>
    internal class WorkloadContentAdapter : IWorkload
    {
        private IWorkloadContent content;
        /// <summary>
        /// volatile because phase threads write it while other threads read it without a lock.
        /// </summary>
        private volatile WorkloadState state = WorkloadState.Idle;
        /// <summary>
        /// Starts signalled, so WaitForIdle returns true at once before any phase has run.
        /// </summary>
        private EventWaitHandle idleEvent = new EventWaitHandle(true, EventResetMode.ManualReset);
        private EventWaitHandle workExtraEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
        /// <summary>
        /// Unknown until the first phase ends; after that it holds the outcome of the latest phase
        /// that finished.
        /// </summary>
        private WorkloadResponseCode lastError = WorkloadResponseCode.Unknown;
        private string lastErrorMessage = "";

        public WorkloadContentAdapter(IWorkloadContent content)
        {
            this.content = content;
            // Runs on whichever thread raises the event, normally the Work phase thread. It clears
            // idleEvent and sets workExtraEvent until that thread sets Idle.
            this.content.EnterWorkExtra += delegate { State = WorkloadState.WorkExtra; };
        }

        public event WorkloadStateChangedHandler StateChanged;

        public WorkloadState State
        {
            get { return state; }
            private set
            {
                state = value;
                if (value == WorkloadState.Idle || value == WorkloadState.Exit)
                {
                    idleEvent.Set();
                }
                else
                {
                    idleEvent.Reset();
                }
                if (value == WorkloadState.WorkExtra)
                {
                    workExtraEvent.Set();
                }
                else
                {
                    workExtraEvent.Reset();
                }
                if (StateChanged != null)
                {
                    StateChanged(this, new WorkloadStateChangedArgs(value));
                }
            }
        }

        public bool WaitForIdle(int timeout)
        {
            // The timeout is in milliseconds, with Timeout.Infinite to block. False means the
            // phase was still running when the time ran out.
            return idleEvent.WaitOne(timeout);
        }

        public bool WaitForWorkExtra(int timeout)
        {
            return workExtraEvent.WaitOne(timeout);
        }

        public WorkloadResponseCode GetLastError()
        {
            return lastError;
        }

        public WorkloadResponseCode GetLastError(out string errorMessage)
        {
            errorMessage = lastErrorMessage;
            return lastError;
        }

        /// <summary>
        /// The settings XML goes to the content through a settings parser. Its "platform" setting
        /// picks the platform-qualified settings.
        /// </summary>
        public string Settings
        {
            set
            {
                XmlSettingsParser parser = new XmlSettingsParser();
                parser.SetXml(value);
                // The current Id is passed as the fallback. It is set before content.Settings
                // reads the parser, and it is process-wide, so every adapter in the process shares
                // it.
                GlobalSettings.Platform.Id = parser.GetValue("platform", GlobalSettings.Platform.Id);
                content.Settings(parser);
            }
        }

        public string Results
        {
            get { return content.Results(); }
        }

        public void SingleInit()
        {
            RunPhase(WorkloadState.SingleInit, WorkloadResponseCode.SingleInitError, delegate { return Outcome(content.SingleInit(), WorkloadResponseCode.SingleInitOK); });
        }

        public void Init()
        {
            RunPhase(WorkloadState.Init, WorkloadResponseCode.InitError, delegate { return Outcome(content.Init(), WorkloadResponseCode.InitOK); });
        }

        public void Work()
        {
            RunPhase(WorkloadState.Work, WorkloadResponseCode.WorkError, delegate { return Outcome(content.Work(), WorkloadResponseCode.WorkOK); });
        }

        public void Deinit()
        {
            // Any false maps to DeinitError, so this phase never reports a Cancel code.
            RunPhase(WorkloadState.Deinit, WorkloadResponseCode.DeinitError, delegate { return content.Deinit() ? WorkloadResponseCode.DeinitOK : WorkloadResponseCode.DeinitError; });
        }

        public void Finish()
        {
            // Finish and Cancel call the content on the caller's thread and leave State alone; the
            // running phase thread reports the outcome.
            content.Finish();
        }

        public void Cancel()
        {
            content.Cancel();
        }

        public void CleanUp()
        {
            content.Cleanup();
            // Exit sets idleEvent, so WaitForIdle keeps returning true after cleanup.
            State = WorkloadState.Exit;
        }

        /// <summary>
        /// The phase's OK code plus one is its Cancel code and plus two its Error code; a
        /// depleted battery has a code of its own only in Work.
        /// </summary>
        private static WorkloadResponseCode Outcome(WorkloadContentResult result, WorkloadResponseCode ok)
        {
            // Example: ok = InitOK with BatteryDepleted reaches the break and returns InitOK + 2,
            // the Init error code. An unlisted result also gives the error code.
            switch (result)
            {
                case WorkloadContentResult.OK:
                    return ok;
                case WorkloadContentResult.Cancel:
                    return ok + 1;
                case WorkloadContentResult.BatteryDepleted:
                    if (ok == WorkloadResponseCode.WorkOK)
                    {
                        return WorkloadResponseCode.WorkBatteryDepleted;
                    }
                    break;
            }
            return ok + 2;
        }

        private delegate WorkloadResponseCode Phase();

        private void RunPhase(WorkloadState phaseState, WorkloadResponseCode error, Phase phase)
        {
            // Cleared first, so a message left by an earlier failed phase is not reported for this
            // one.
            lastErrorMessage = "";
            // Set on the caller's thread before the new thread starts. Otherwise a WaitForIdle
            // right after this call could return on the Idle left by the previous phase.
            State = phaseState;
            Thread thread = new Thread(delegate()
            {
                try
                {
                    // A thrown exception becomes this phase's error code with its message. The
                    // code is stored before State goes Idle, so a caller woken by WaitForIdle
                    // reads this phase's result.
                    lastError = phase();
                }
                catch (Exception e)
                {
                    lastError = error;
                    lastErrorMessage = e.Message;
                }
                State = WorkloadState.Idle;
            });
            // Background, so a phase still running does not keep the process alive.
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
