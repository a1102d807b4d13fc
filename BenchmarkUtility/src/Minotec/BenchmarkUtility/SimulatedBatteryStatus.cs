/*
 * Simulates a battery that drains linearly from a starting charge, exposed through the
 * IBatteryStatus properties. The charge is a fraction from 0 to 1, computed on each Update from
 * the charge and time of the last reset and a drain per minute. The int overloads take
 * percentages.
 */
using Minotec.BenchmarkUtility;
using System;

namespace Minotec.BenchmarkUtility
{
    public class SimulatedBatteryStatus : IBatteryStatus
    {
        /// <summary>
        /// The defaults are a full charge draining 1% per minute.
        /// </summary>
        private float initialCharge = 1;
        private DateTime initialChargeTimestamp = DateTime.Now;
        private float chargeSpentPerMinute = 0.01f;

        public SimulatedBatteryStatus()
        {
            Update();
        }

        /// <summary>
        /// Percentages: (80, 5) becomes a charge of 0.8 draining 0.05 per minute.
        /// </summary>
        public SimulatedBatteryStatus(int initialCharge, int chargeSpentPerMinute) :
            this(initialCharge / 100.0f, chargeSpentPerMinute / 100.0f) {}

        public SimulatedBatteryStatus(float initialCharge, float chargeSpentPerMinute)
        {
            this.initialCharge = initialCharge;
            this.chargeSpentPerMinute = chargeSpentPerMinute;
            this.Update();
        }

        public bool Update()
        {
            var currentTime = DateTime.Now;
            
            var timeSinceLastUpdate = currentTime.Subtract(this.initialChargeTimestamp);
            
            var minutesSinceLastUpdate = (float)timeSinceLastUpdate.TotalMinutes;
            // Clamped to 0..1. For example, 0.8 draining 0.05 per minute after 4 minutes gives
            // 0.6, which makes 60 percent and 12 minutes remaining.
            var charge = Math.Max(0, Math.Min(initialCharge - minutesSinceLastUpdate * chargeSpentPerMinute, 1.0f));

            this.EstimatedRealChargeRemaining = charge;
            this.EstimatedIntChargeRemaining = (int) (100.0f * charge);
            this.EstimatedMinutesRemaining = (int) (charge / chargeSpentPerMinute);

            // A zero or negative drain counts as not discharging.
            this.Discharging = this.chargeSpentPerMinute > 0;

            return true;
        }

        public void SetCharge(float to)
        {
            this.initialCharge = to;
            // Resets the starting point, so the drain continues from the new charge.
            this.initialChargeTimestamp = DateTime.Now;
            this.Update(); 
        }

        public void SetCharge(int to)
        {
            this.SetCharge(to / 100.0f);
        }

        public void SetChargeSpentPerMinute(int to)
        {
            this.SetChargeSpentPerMinute(to / 100.0f);
        }

        public void SetChargeSpentPerMinute(float to)
        {
            // Updating first captures the charge reached under the old rate, so a new rate only
            // affects the time from now on.
            this.Update();

            this.initialCharge = this.EstimatedRealChargeRemaining;
            this.initialChargeTimestamp = DateTime.Now;
            this.chargeSpentPerMinute = to;
            this.Update();
        }

        /// <summary>
        /// Always true for the simulation.
        /// </summary>
        public bool Readable { get { return true; } }
        public bool Discharging { get; private set; }
        public float EstimatedRealChargeRemaining { get; private set; }
        public int EstimatedIntChargeRemaining { get; private set; }
        public int EstimatedMinutesRemaining { get; private set; }
        public int EstimatedRunTime { get; private set; }

    }
}
