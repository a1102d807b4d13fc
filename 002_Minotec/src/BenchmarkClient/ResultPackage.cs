#define TRACE

namespace BenchmarkClient
{
	using Minotec.BenchmarkUtility;

	internal partial class ResultPackage : IResultPackage, IOnlineInteractor
	{
		/// <summary>
		/// GetUTF8XML runs first, so the stored data and the version that goes with it come from
		/// the same systemInfo.
		/// </summary>
		public void ReadSystemInfo(ISystemInfo systemInfo)
		{
			byte[] systemInfoData = systemInfo.GetUTF8XML();
			// The assert only reports null. The value is stored either way.
			System.Diagnostics.Trace.Assert(systemInfoData != null);
			this.SystemInfoData = systemInfoData;
			this.SystemInfoVersion = systemInfo.GetBinaryVersion();
		}
	}
}
