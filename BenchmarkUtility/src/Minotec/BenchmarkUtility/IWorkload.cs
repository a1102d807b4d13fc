/*
 * Declares a workload moving through the WorkloadState values and raising StateChanged. Its waits
 * take a timeout and return a bool, and error codes come with an optional message. Settings and
 * results are strings, and brokers start a workload or a workload content.
 */
namespace Minotec.BenchmarkUtility
{
	public enum WorkloadState
	{
		Idle            = 0,
		Settings        = 1,
		SingleInit      = 2,
		Init            = 3,
		Work            = 4,
		WorkExtra       = 5,
		Deinit          = 6,
		Exit            = 7,
	}

	public delegate void WorkloadStateChangedHandler(object sender, WorkloadStateChangedArgs args);

	public interface IWorkload
	{
		WorkloadState State { get; }
		event WorkloadStateChangedHandler StateChanged;

		bool WaitForIdle(int timeout);

		bool WaitForWorkExtra(int timeout);

		WorkloadResponseCode GetLastError();

		WorkloadResponseCode GetLastError(out string errorMessage);

		string Settings { set; }

		string Results { get; }

		void SingleInit();

		void Init();

		void Work();

		void Finish();

		void Deinit();

		void Cancel();

		void CleanUp();
	}

	public interface IWorkloadBrokerServer
	{
		void Start(IWorkload workload);

		void Start(IWorkloadContent workloadContent);
	}

	/// <summary>
	/// The simulator overloads take a settings string that the server's Start does not.
	/// </summary>
	public interface IWorkloadBrokerSimulator
	{
		void Start(IWorkload workload, string settings);

		void Start(IWorkloadContent workloadContent, string settings);
	}
}
