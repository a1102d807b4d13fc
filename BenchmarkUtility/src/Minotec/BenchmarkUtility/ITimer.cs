/*
 * Declares a start/stop timer with a long elapsed time and a deviation.
 */
namespace Minotec.BenchmarkUtility
{
	public interface ITimer
	{
		void Start();

		void Stop();

		long Elapsed();

		double GetDeviation();
	}
}
