/*
 * Reads the battery state from SystemInformation.PowerStatus in Windows Forms into properties; the
 * constructor reads it once and Update refreshes it.
 */
using Minotec.BenchmarkUtility;
using System.Windows.Forms;

namespace Minotec.BenchmarkUtility
{
    public class BatteryStatus : IBatteryStatus
    {
        public BatteryStatus()
        {
            Update();
        }

        public bool Update()
        {
            PowerStatus ps = SystemInformation.PowerStatus;
            // Readable requires a present battery of known state and a known power line.
            this.Readable = ps.BatteryChargeStatus != BatteryChargeStatus.NoSystemBattery && ps.BatteryChargeStatus != BatteryChargeStatus.Unknown && ps.PowerLineStatus != PowerLineStatus.Unknown;
            this.Discharging = this.Readable && ps.PowerLineStatus == PowerLineStatus.Offline;
            // BatteryLifePercent runs from 0 to 1, so 0.75 becomes 75.0 here and 75 below.
            this.EstimatedRealChargeRemaining = 100.0f * ps.BatteryLifePercent;
            this.EstimatedIntChargeRemaining = (int) this.EstimatedRealChargeRemaining;
            if(ps.BatteryLifeRemaining >= 0)
            {
                // The value is in seconds, or -1 when unknown; 5400 seconds gives 90 minutes.
                this.EstimatedMinutesRemaining = ps.BatteryLifeRemaining / 60;
            }
            else
            {
                this.EstimatedMinutesRemaining = -1;
            }
            return this.Readable;
        }

        public bool Readable { get; private set; }
        public bool Discharging { get; private set; }
        public float EstimatedRealChargeRemaining { get; private set; }
        public int EstimatedIntChargeRemaining { get; private set; }
        public int EstimatedMinutesRemaining { get; private set; }
    }
}
