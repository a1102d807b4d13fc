/*
 * Declares a result package holding product fields, the result XML text and the system info bytes
 * with their versions. It is saved to or loaded from a file and posted to the server chosen
 * through IOnlineInteractor. ResultPackage posts in the background, and IsPosting tracks the
 * upload.
 */
namespace Minotec.BenchmarkUtility
{
	using System.Xml.Linq;

	public interface IResultPackage : IOnlineInteractor
	{
		void Clear();

		string Result { get; set; }

		string ResultVersion { get; set; }

		XElement SystemInfoXml { get; }

		byte[] SystemInfoData { get; set; }

		string SystemInfoVersion { get; set; }

		string ProductId { get; set; }

		string ProductName { get; set; }

		string ProductVersion { get; set; }

		string CustomVersion { get; set; }

		void ReadSystemInfo(ISystemInfo systemInfo);

		void Post();

		void Post(string filename);

		bool IsPosting { get; }

		bool GetPostSuccess();

		string GetPostError();

		string GetPostResponseUrl();

		void Save(string filename);

		void Load(string filename);

		string FileName { get; }
	}
}
