/*
 * Declares battery readings; Update returns a bool, and charge comes as float and int.
 */
namespace Minotec.BenchmarkUtility
{
	public interface IBatteryStatus
	{
		bool Update();

		bool Readable { get; }

		bool Discharging { get; }

		float EstimatedRealChargeRemaining { get; }

		int EstimatedIntChargeRemaining { get; }

		int EstimatedMinutesRemaining { get; }
	}
}
