/*
 * Declares the system-info contract that DispatchedSystemInfo implements. It covers the calls
 * Init, Deinit and Collect, and getters for XML, hardware names, memory and clocks. It also has
 * Update calls per area and monitoring from BeginMonitoring to EndMonitoring with marks.
 */
namespace Minotec.BenchmarkUtility
{
	public interface ISystemInfo
	{
		void Init();

		void Deinit();

		void Collect();

		bool Collecting { get; }

		string GetXML();

		string GetStyledXML(string style);

		byte[] GetUTF8XML();

		string GetGuid();

		string GetCPUName();

		string GetCPUVendor();

		string GetGPUName();

		int GetMultiGPUCount();

		string GetOperatingSystem();

		ulong GetMemory();

		string GetStorageInfo();

		ulong GetCPUMaxClock();

		ulong GetCPUIdleClock();

		ulong GetGPUEngineClock();

		ulong GetGPUMemoryClock();

		void UpdateCPU();

		void UpdateGPU();

		void UpdateApplications();

		void UpdateProcesses();

		void BeginMonitoring(int interval);

		void PauseMonitoring(bool pause);

		void MonitoringMark(long id);

		void EndMonitoring();

		string GetXMLVersion();

		string GetBinaryVersion();
	}
}
