/*
 * Declares the content a workload runs: phases return WorkloadContentResult, Deinit returns a
 * bool, and EnterWorkExtra is a plain EventHandler event.
 */
namespace Minotec.BenchmarkUtility
{
	using System;

	public enum WorkloadContentResult
	{
		OK = 0,
		Cancel = 1,
		BatteryDepleted = 2,
		Error = 3
	}

	public interface IWorkloadContent
	{
		void Settings(ISettingsParser settings);

		WorkloadContentResult SingleInit();

		WorkloadContentResult Init();

		WorkloadContentResult Work();

		event EventHandler EnterWorkExtra;

		void Finish();

		bool Deinit();

		void Cancel();

		string Results();

		void Cleanup();
	}
}
