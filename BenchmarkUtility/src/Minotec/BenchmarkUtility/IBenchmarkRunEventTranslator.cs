/*
 * Declares turning run event arguments into a string; IBenchmarkLog.BeginBenchmark takes one.
 */
namespace Minotec.BenchmarkUtility
{
	public interface IBenchmarkRunEventTranslator
	{
		string Translate(BenchmarkRunEventArgs args);
	}
}
