using System;

namespace Minotec.BenchmarkUtility
{
    /// <summary>
    /// Carries one log message to the log's OnBenchmarkLogEvent subscribers.
    /// </summary>
    public class BenchmarkLogEventArgs : EventArgs
    {
        public BenchmarkLogEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
