/*
 * Declares a benchmark log opened by BeginBenchmark and closed by EndBenchmark. It takes plain,
 * timed and run-event entries, raises OnBenchmarkLogEvent, and BeginBenchmark receives a run-event
 * translator.
 */
namespace Minotec.BenchmarkUtility
{
	public delegate void BenchmarkLogEventHandler(object sender, BenchmarkLogEventArgs args);

	public interface IBenchmarkLog
	{
		void BeginBenchmark(string baseLogPath, string directoryName, string mainLogFileName, bool buffered, int logCountToKeep, IBenchmarkRunEventTranslator translator);

		void EndBenchmark();

		string CurrentLogPath { get; }

		void AddEntry(string msg);

		void AddRunEvent(BenchmarkRunEventArgs args);

		void AddTimedEntry(string msg);

		event BenchmarkLogEventHandler OnBenchmarkLogEvent;
	}
}
