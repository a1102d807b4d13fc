/*
 * Declares lookups by name into an XML settings element. Values come back as strings, several
 * values, longs, doubles or bools, each with an overload taking a default. It also returns file
 * paths for data, archive, bin and temp files.
 */
namespace Minotec.BenchmarkUtility
{
	using System.Collections.Generic;
	using System.Xml.Linq;

	public interface ISettingsParser
	{
		string GetValue(string name);

		string GetValue(string name, string defaultvalue);

		IEnumerable<string> GetValues(string name);

		long GetLongValue(string name);

		long GetLongValue(string name, long defaultvalue);

		double GetDoubleValue(string name);

		double GetDoubleValue(string name, double defaultvalue);

		bool GetBoolValue(string name);

		bool GetBoolValue(string name, bool defaultvalue);

		string GetDataFilePath(string name);

		string GetArchiveFilePath(string name);

		string GetBinFilePath(string name);

		string GetTempFilePath(string name);

		string GetUniqueTempFilePath(string name);

		XElement Settings { get; set; }

		void SetXml(string xml);

		string ToString();

		string ToNormalizedString();
	}
}
