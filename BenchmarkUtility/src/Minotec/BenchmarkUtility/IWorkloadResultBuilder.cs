/*
 * Declares building a workload's result XML. It covers primary results with an optional quantity,
 * secondary values per quantity, quantity descriptions and checksums. Logging overloads drop
 * verbose, quantity, unit and time in turn.
 */
namespace Minotec.BenchmarkUtility
{
	using System.Xml.Linq;

	public interface IWorkloadResultBuilder
	{
		void Clear();

		void SetResults(XElement results);

		XElement GetResults();

		string GetXMLString();

		void AddPrimaryResult(string unit, double value);

		void AddPrimaryResult(string quantity, string unit, double value);

		void AddPrimaryResult(string unit, long value);

		void AddPrimaryResult(string quantity, string unit, long value);

		void AddSecondaryResultValue(string quantity, string unit, double value);

		void AddSecondaryResultValue(string quantity, string unit, long value);

		void AddQuantity(string shortName, string description);

		void AddChecksum(string checksum);

		/// <summary>
		/// VerboseLog is a settable flag; the longest Log overload takes an explicit verbose bool,
		/// and LogVerbose mirrors the shorter Log overloads.
		/// </summary>
		bool VerboseLog { get; set; }

		void Log(bool verbose, string quantity, string unit, long time, object value);

		void Log(string quantity, string unit, long time, object value);

		void Log(string unit, long time, object value);

		void Log(long time, object message);

		void Log(object message);

		void LogVerbose(string quantity, string unit, long time, object value);

		void LogVerbose(string unit, long time, object value);

		void LogVerbose(long time, object message);

		void LogVerbose(object message);
	}
}
