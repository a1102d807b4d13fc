/*
 * Declares an archive reader that adds archives, reads or extracts entries, and deletes extracted
 * files.
 */
namespace Minotec.BenchmarkUtility
{
	public interface IArchiveReader
	{
		void AddArchiveFile(string archiveName);

		byte[] ReadFileBytes(string fileName);

		string Extract(string fileName, string destinationPath);

		void ExtractAll(string destinationPath);

		void DeleteExtractedFiles();
	}
}
