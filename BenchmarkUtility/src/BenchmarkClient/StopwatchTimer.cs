/*
 * Measures one interval with a Stopwatch and also records UTC wall-clock ticks at the same Start
 * and Stop calls, so the two clocks can be compared. Start resets the Stopwatch, so each Start
 * begins a new interval.
 */
using System;
using Minotec.BenchmarkUtility;
using System.Diagnostics;

namespace BenchmarkClient
{
    class StopwatchTimer : Minotec.BenchmarkUtility.ITimer
    {
        ///////////////////////////////////////////////////////////////////
        // Private data

        private System.Diagnostics.Stopwatch stopwatch;
        private long startTicks;
        private long stopTicks;

        ///////////////////////////////////////////////////////////////////
        // Public methods

        public StopwatchTimer()
        {
            stopwatch = new System.Diagnostics.Stopwatch();
        }
        public void Start()
        {
            stopwatch.Reset();
            stopwatch.Start();
            startTicks = DateTime.UtcNow.Ticks;
        }
        public void Stop()
        {
            stopwatch.Stop();
            stopTicks = DateTime.UtcNow.Ticks;
        }
        public long Elapsed()
        {
            // Multiplying before dividing by Frequency keeps milliseconds in integer math:
            // 5,000,000 ticks at 10,000,000 per second gives 500.
            return 1000 * stopwatch.ElapsedTicks / Stopwatch.Frequency;
        }
        public double GetDeviation()
        {
            return ((stopTicks - startTicks) / Elapsed());
        }
    }
}
