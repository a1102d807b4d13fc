/*
 * Declares server requests for update checks, key activation and key verification, plus benchmark
 * status reports. Each Request method returns a bool and fills out parameters such as uiMessage
 * and url.
 */
namespace Minotec.BenchmarkUtility
{
	public interface IOnlineMessenger : IOnlineInteractor
	{
		bool RequestApplicationUpdate(string benchmarkVersion, string systemInfoVersion, string locale, out bool updateAvailable, out string uiMessage, out string url, out string latestBenchmarkVersion, out string latestSystemInfoVersion);

		bool RequestActivateKey(string key, string keyType, string benchmarkVersion, string systemInfoVersion, string locale, out bool isValid, out string activationID, out int remainingActivations, out string uiMessage, out string url);

		bool RequestVerifyKey(string key, string activationID, string benchmarkVersion, string systemInfoVersion, string locale, out bool isValid, out int remainingActivations, out string uiMessage, out string url);

		/// <summary>
		/// The two status calls return nothing, unlike the requests.
		/// </summary>
		void StatusBenchmarkBegin(string benchmarkRunId, string benchmarkDefinition);

		void StatusBenchmarkComplete(string benchmarkRunId);

		bool RequestSetComplete(string benchmarkRunId, string set, out string url);
	}
}
