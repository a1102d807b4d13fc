/*
 * Declares setting and reading a benchmark XML element. It also adds named values, XML fragments,
 * times, user settings, files and system info, with lookups by name; GetTimeInfo returns a
 * nullable time.
 */
namespace Minotec.BenchmarkUtility
{
	using System;
	using System.Xml.Linq;

	public interface IApplicationInfoBuilder
	{
		void SetBenchmarkXml(XElement resultXml);

		XElement GetBenchmarkXml();

		void AddInfo(string name, string value);

		void AddInfoXml(string name, string xmlString);

		void AddTimeInfo(string name, DateTime time);

		void AddUserSetting(string name, string value);

		void AddFile(string fileName, string basePath);

		void AddFile(string fileName, string basePath, string displayName);

		void AddSystemInfo(ISystemInfo systemInfo);

		string GetInfo(string name);

		XElement GetInfoXml(string name);

		DateTime? GetTimeInfo(string name);

		string GetUserSetting(string name);
	}
}
