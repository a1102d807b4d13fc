/*
 * Selects a server and sets its URL; ResultPackage keeps one URL per choice.
 */
namespace Minotec.BenchmarkUtility
{
	public interface IOnlineInteractor
	{
		ServerChoice Server { get; set; }

		void SetUrl(ServerChoice server, string url);
	}
}
