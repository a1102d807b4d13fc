/*
 * Declares adding files, a CalculateChecksums step and a string-to-string dictionary of checksums.
 */
namespace Minotec.BenchmarkUtility
{
	using System.Collections.Generic;

	public interface IFileChecksumCalculator
	{
		void AddFile(string fileName);

		void AddFiles(IEnumerable<string> fileNames);

		void CalculateChecksums();

		Dictionary<string, string> GetChecksums();
	}
}
