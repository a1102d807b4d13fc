/*
 * Declares a cancellable benchmark run holding result XML and a system info object, with a Running
 * flag and OnBenchmarkRunEvent.
 */
namespace Minotec.BenchmarkUtility
{
	using System.Xml.Linq;

	public delegate void BenchmarkRunEventHandler(object sender, BenchmarkRunEventArgs args);

	public interface IBenchmarkRun
	{
		event BenchmarkRunEventHandler OnBenchmarkRunEvent;

		void SetBenchmarkXml(XElement resultXml);

		XElement GetBenchmarkXml();

		ISystemInfo SystemInfo { get; set; }

		void Run();

		bool Running { get; }

		void Cancel();
	}
}
