/*
 * Gathers file paths, then hashes each file's bytes with SHA-256 when CalculateChecksums runs;
 * GetChecksums returns the live dictionary that call fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Minotec.BenchmarkUtility;

namespace BenchmarkClient
{
    /// <summary>
    /// SHA-256 of each file's bytes, as lowercase hex, keyed by the file name as it was added.
    /// </summary>
    internal class FileChecksumCalculator : IFileChecksumCalculator
    {
        private List<string> m_Files = new List<string>();
        private Dictionary<string, string> m_Checksums = new Dictionary<string, string>();

        public void AddFile(string fileName)
        {
            m_Files.Add(fileName);
        }

        public void AddFiles(IEnumerable<string> fileNames)
        {
            m_Files.AddRange(fileNames);
        }

        public void CalculateChecksums()
        {
            // Cleared, not replaced, so a dictionary returned earlier by GetChecksums is refilled
            // too; a path added twice keeps one entry.
            m_Checksums.Clear();
            using (SHA256 sha = SHA256.Create())
            {
                foreach (string fileName in m_Files)
                {
                    // A file that cannot be opened throws out of the loop, leaving only the
                    // checksums of earlier files.
                    using (FileStream file = File.OpenRead(fileName))
                    {
                        m_Checksums[fileName] = BitConverter.ToString(sha.ComputeHash(file)).Replace("-", "").ToLowerInvariant();
                    }
                }
            }
        }

        public Dictionary<string, string> GetChecksums()
        {
            return m_Checksums;
        }
    }
}
