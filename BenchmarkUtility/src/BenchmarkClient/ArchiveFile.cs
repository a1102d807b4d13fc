/*
 * Reads a packed archive in which every byte is xored with one key. The archive holds a header
 * with an identifier and a version, an entry count, a table of name and size pairs, then all entry
 * data back to back in table order. ArchiveFile parses the header and table once in its
 * constructor and turns the running sizes into absolute offsets. It keeps the stream open so
 * entries can be read into memory or written to disk by seeking to those offsets. ArchiveReader
 * wraps one archive at a time, finds entries by name ignoring case, and remembers what it
 * extracted so it can delete those files and their emptied folders.
 */
using System;
using Minotec.BenchmarkUtility;
using System.IO;
using System.Collections.Generic;

namespace BenchmarkClient
{
    /// <summary>
    /// One table entry; once the constructor finishes, m_Position is the absolute stream offset of
    /// the entry's data.
    /// </summary>
    internal class ArchiveEntry
    {
        public string m_Filename;
        public uint m_Size;
        public long m_Position;
    }

    internal partial class ArchiveFile
    {
        FileStream m_ArchiveFile;
        /// <summary>
        /// Compared with the first value read; on a mismatch the stream is closed and the
        /// constructor throws, as it does for the version below.
        /// </summary>
        uint m_HeaderIdentifier = 1161908803;
        uint m_Version = 42;
        /// <summary>
        /// ReadBytes undoes this key on every byte it reads.
        /// </summary>
        byte m_Xor = 218;
        uint m_FileCount;
        List<ArchiveEntry> m_FileInfoList;

        public ArchiveFile(string archiveName)
        {
            // The stream stays open until Close, because ExtractFile and ReadFileBytes seek back
            // into it on every call.
            m_ArchiveFile = File.OpenRead(archiveName);
            uint headerIdentifier = ReadUInt32();
            if (headerIdentifier != m_HeaderIdentifier) { m_ArchiveFile.Close(); throw new Exception(StringTable.ReadSegment200()); }
            uint version = ReadUInt32();
            if (version != m_Version) { m_ArchiveFile.Close(); throw new Exception(StringTable.ReadSegment201()); }
            m_FileCount = ReadFileCount();
            m_FileInfoList = new List<ArchiveEntry>();
            long filePosition = 0;
            // Offsets are counted from the start of the data area at first; for example, sizes 10
            // and 20 give offsets 0 and 10.
            for (int i=0; i<m_FileCount; i++)
            {
                ArchiveEntry fileInfo = new ArchiveEntry();
                fileInfo.m_Filename = ReadNullTerminatedString();
                // Stored names may use '/', so lookups by name must use backslash separators.
                fileInfo.m_Filename = fileInfo.m_Filename.Replace('/', '\\');
                fileInfo.m_Size = ReadUInt32();
                fileInfo.m_Position = filePosition;
                filePosition += fileInfo.m_Size;
                m_FileInfoList.Add(fileInfo);
            }
            // The data area starts right after the table; if the table ends at 50, the offsets
            // above become 50 and 60.
            long offset = m_ArchiveFile.Position;
            foreach (ArchiveEntry fileInfo in m_FileInfoList)
            {
                fileInfo.m_Position += offset;
            }
        }

        public void Close()
        {
            m_ArchiveFile.Close();
        }

        public IEnumerable<ArchiveEntry> EnumFileInfos()
        {
            return m_FileInfoList;
        }

        public string ExtractFile(ArchiveEntry fileInfo, string destinationPath)
        {
            string filename = Path.Combine(destinationPath, fileInfo.m_Filename);
            // GetFullPath resolves any ".." in the entry name before the containment check.
            filename = Path.GetFullPath(filename);
            string basePath = String.IsNullOrEmpty(destinationPath) ? Directory.GetCurrentDirectory() : Path.GetFullPath(destinationPath);
            // The trailing separator stops a sibling folder sharing the prefix, such as C:\out2
            // against C:\out, from passing the StartsWith test.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            // For example, destination C:\out and entry ..\x resolve to C:\x, which does not start
            // with C:\out\, so IOException is thrown before anything is written.
            if (!filename.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("Archive entry '" + fileInfo.m_Filename + "' resolves outside the destination folder.");
            }
            // Creates any subfolders named in the entry path; File.Create then replaces an
            // existing file of that name.
            Directory.CreateDirectory(Path.GetDirectoryName(filename));
            FileStream extractedFile = File.Create(filename);
            // The stream is shared, so every extract seeks to its entry first.
            m_ArchiveFile.Position = fileInfo.m_Position;
            long leftToRead = fileInfo.m_Size;
            byte[] buffer = new byte[512000];
            try
            {
                while (leftToRead > 0)
                {
                    // Copies in chunks of at most 512000 bytes, so 1,200,000 bytes go as 512000,
                    // 512000 and 176000. A zero-size entry produces an empty file.
                    int toRead = leftToRead > 512000 ? 512000 : (int)leftToRead;
                    ReadBytes(buffer, toRead);
                    extractedFile.Write(buffer, 0, toRead);
                    leftToRead -= toRead;
                }
            }
            finally
            {
                // The output is closed even when ReadBytes throws at the end of the archive, which
                // leaves a partial file behind.
                extractedFile.Close();
            }
            return filename;
        }

        public byte[] ReadFileBytes(ArchiveEntry fileInfo)
        {
            m_ArchiveFile.Position = fileInfo.m_Position;
            long size = fileInfo.m_Size;
            // The whole entry is held in memory at once.
            byte[] buffer = new byte[size];
            ReadBytes(buffer, (int)size);
            return buffer;
        }

        /// <summary>
        /// Every byte of the archive, the header and the table included, is stored xored with
        /// m_Xor. Reads exactly count bytes into the start of buffer and throws at the end of the
        /// file.
        /// </summary>
        private void ReadBytes(byte[] buffer, int count)
        {
            int done = 0;
            while (done < count)
            {
                int read = m_ArchiveFile.Read(buffer, done, count - done);
                if (read <= 0) throw new EndOfStreamException();
                done += read;
            }
            // Decodes only the bytes just read and leaves the stream position just past them.
            for (int i = 0; i < count; i++)
            {
                buffer[i] ^= m_Xor;
            }
        }

        /// <summary>
        /// Little-endian.
        /// </summary>
        private uint ReadUInt32()
        {
            byte[] buffer = new byte[4];
            ReadBytes(buffer, 4);
            return BitConverter.ToUInt32(buffer, 0);
        }

        private uint ReadFileCount()
        {
            return ReadUInt32();
        }

        /// <summary>
        /// UTF-8 bytes up to a zero byte, which is read and dropped.
        /// </summary>
        private string ReadNullTerminatedString()
        {
            List<byte> bytes = new List<byte>();
            byte[] buffer = new byte[1];
            // Each byte is decoded before the test, so the terminator is a stored byte equal to
            // the key.
            for (ReadBytes(buffer, 1); buffer[0] != 0; ReadBytes(buffer, 1))
            {
                bytes.Add(buffer[0]);
            }
            return System.Text.Encoding.UTF8.GetString(bytes.ToArray());
        }
    }

    internal class ArchiveReader : IArchiveReader
    {
        /// <summary>
        /// Set by AddArchiveFile, which must be called before the other methods.
        /// </summary>
        ArchiveFile m_Archive;
        /// <summary>
        /// Full paths returned by ExtractFile, kept for DeleteExtractedFiles.
        /// </summary>
        List<string> m_ExtractedFiles = new List<string>();
        
        public ArchiveReader()
        {
        }
        
        public void AddArchiveFile(string archiveName)
        {
            // Closes the previous archive, so only the newest one is open.
            if (m_Archive != null) m_Archive.Close();
            m_Archive = new ArchiveFile(archiveName);
        }
        
        public byte[] ReadFileBytes(string fileName)
        {
            IEnumerable<ArchiveEntry> fileInfos = m_Archive.EnumFileInfos();
            foreach (ArchiveEntry fileInfo in fileInfos)
            {
                // The first entry whose name matches wins; table names use backslashes.
                if (String.Equals(fileName, fileInfo.m_Filename, StringComparison.InvariantCultureIgnoreCase))
                {
                    return m_Archive.ReadFileBytes(fileInfo);
                }
            }
            // No match throws, with the same message as Extract.
            throw new Exception(StringTable.ReadSegment197() + fileName + StringTable.ReadSegment198());
        }
        
        public string Extract(string fileName, string destinationPath)
        {
            IEnumerable<ArchiveEntry> fileInfos = m_Archive.EnumFileInfos();
            foreach (ArchiveEntry fileInfo in fileInfos)
            {
                if (String.Equals(fileName, fileInfo.m_Filename, StringComparison.InvariantCultureIgnoreCase))
                {
                    string filename = m_Archive.ExtractFile(fileInfo, destinationPath);
                    m_ExtractedFiles.Add(filename);
                    return filename;
                }
            }
            throw new Exception(StringTable.ReadSegment197() + fileName + StringTable.ReadSegment198());
        }
        
        public void ExtractAll(string destinationPath)
        {
            IEnumerable<ArchiveEntry> fileInfos = m_Archive.EnumFileInfos();
            foreach (ArchiveEntry fileInfo in fileInfos)
            {
                // Extracts in table order; a failure stops the loop, and files extracted before it
                // stay recorded.
                string filename = m_Archive.ExtractFile(fileInfo, destinationPath);
                m_ExtractedFiles.Add(filename);
            }
        }
        
        public void DeleteExtractedFiles()
        {
            foreach (string filename in m_ExtractedFiles)
            {
                try
                {
                    // The file's own folder is removed only when no files or subfolders remain in
                    // it; any error skips just that file.
                    File.Delete(filename);
                    string dirname = Path.GetDirectoryName(filename);
                    string[] subDirs = Directory.GetDirectories(dirname);
                    if (subDirs.Length > 0) continue;
                    string[] files = Directory.GetFiles(dirname);
                    if (files.Length > 0) continue;
                    Directory.Delete(dirname);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
