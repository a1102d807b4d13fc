/*
 * Resolves and creates the folders the benchmark reads and writes: the directory of the running
 * assembly with a data folder beside it, a temp root with random per-run subfolders, and a
 * documents folder for saved results and logs. The binary, data and temp roots are computed once
 * and cached in static fields. The save and log paths are rebuilt, and created, on each call.
 * Result file names are resolved against Options.Default.DefaultSavePath, given an extension, and
 * can be made unique with numbered suffixes.
 */
using System;

using System.Reflection;
using System.IO;
using Minotec.BenchmarkUtility;


namespace Minotec.PCMark7.PCMarkEssence
{
    class PathManager
    {
        public const string ResultExtension = "pcmark-7-result";
        public const string DocumentFolderName = "PCMark 7";
        public const string LogFolderName = "Log";

        private static string m_BinaryBasePath = null;
        private static string m_DataBasePath = null;
        private static string m_SystemDriveTempPath = null;

        public static string BaseBinaryPath()
        {
            if (m_BinaryBasePath == null)
            {
                // The entry assembly is null when the process was not started from a managed
                // executable, hence the fallback to the executing assembly.
                Assembly assembly = Assembly.GetEntryAssembly();
                if (assembly == null)
                {
                    assembly = Assembly.GetExecutingAssembly();
                }
                if (assembly == null)
                {
                    throw new System.Exception("Can not locate binary path.");
                }
                m_BinaryBasePath = Path.GetDirectoryName(assembly.Location);
                m_BinaryBasePath = Path.GetFullPath(m_BinaryBasePath);
            }

            return m_BinaryBasePath;
        }
        public static string BaseDataPath()
        {
            if (m_DataBasePath == null)
            {
                // The data folder is a sibling of the binary folder. A binary path of C:\App\bin
                // gives C:\App\data once GetFullPath collapses the '..'.
                m_DataBasePath = Path.Combine(BaseBinaryPath(), "..\\data");
                m_DataBasePath = Path.GetFullPath(m_DataBasePath);
            }

            return m_DataBasePath;
        }
        public static string GetDataPath(string data)
        {
            return Path.Combine(BaseDataPath(), data);
        }

        public static string SystemDrivePath()
        {
            // Where there is no Windows folder (under Mono), the temp folder's drive stands in.
            string windowsPath = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            string systemDrive = Path.GetPathRoot(windowsPath != "" ? windowsPath : Path.GetTempPath());
            return systemDrive;
        }

        public static string SystemDriveTempPath()
        {
            if (m_SystemDriveTempPath == null)
            {
                // The temp root is cached after the first call and is not created here.
                // UniqueSubDirectory creates what is needed beneath it.
                m_SystemDriveTempPath = Path.GetTempPath();
                m_SystemDriveTempPath = Path.GetFullPath(m_SystemDriveTempPath);
                m_SystemDriveTempPath = Path.Combine(m_SystemDriveTempPath, "PCMark_7");
            }

            return m_SystemDriveTempPath;
        }
        public static string BaseTempPath()
        {
            // Each call makes a new randomly named subfolder under the temp root rather than
            // returning a cached path.
            return UniqueSubDirectory(SystemDriveTempPath());
        }

        public static string UniqueSubDirectory(string path)
        {
            // CreateDirectory also succeeds if the folder already exists, and it creates any
            // missing parents.
            path = Path.Combine(path, Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            return path;
        }

        public static string UniquifyFileName(String file, String extension)
        {
            // An empty name becomes MachineName_yyyyMMdd_HHmmss.extension in the default save
            // folder. A relative name is placed in that folder, and a rooted one is kept.
            if (file == "")
            {
                file = Path.Combine(Options.Default.DefaultSavePath, Environment.MachineName + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "." + extension);
            }
            else if (!Path.IsPathRooted(file))
            {
                file = Path.Combine(Options.Default.DefaultSavePath, file);
            }

            // ChangeExtension replaces any existing extension, so 'run.txt' with extension 'res'
            // becomes 'run.res'.
            file = EnsureExtension(file, extension);

            string path = Path.GetDirectoryName(file);
            string rootFileName = Path.GetFileNameWithoutExtension(file);
            string fileExtension = Path.GetExtension(file);
            string uniquefile = file;

            int increment;
            // The loop tries the name as is, then name_1, name_2 and so on until a name does not
            // exist. For example, with run.res and run_1.res present it returns run_2.res. The
            // counter stops below Int16.MaxValue, and the last candidate is then returned even if
            // that file exists.
            for (increment = 1; File.Exists(uniquefile) && increment < Int16.MaxValue; increment++)
            {
                uniquefile = Path.Combine(path, rootFileName + "_" + increment + fileExtension);
            }
            return uniquefile;
        }

        public static string NormalizeDefaultDirResultFileName(string file)
        {
            // The name is resolved as in UniquifyFileName, with the result extension forced, but
            // no check for an existing file is made.
            if (file == "")
            {
                file = Path.Combine(Options.Default.DefaultSavePath, Environment.MachineName + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "." + ResultExtension);
            }
            else if (!Path.IsPathRooted(file))
            {
                file = Path.Combine(Options.Default.DefaultSavePath, file);
            }

            file = EnsureExtension(file, ResultExtension);

            return file;
        }

        public static string EnsureExtension(String file, String extension)
        {
            return Path.ChangeExtension(file, extension);
        }


        /// <summary>
        /// Deletes the whole temp root recursively, including every subfolder handed out by
        /// BaseTempPath.
        /// </summary>
        public static void ClearTemp()
        {
            if (Directory.Exists(SystemDriveTempPath()))
            {
                Directory.Delete(SystemDriveTempPath(), true);
            }
        }
        public static string DefaultSavePath()
        {
            return DefaultSavePath(false);
        }
        public static string DefaultSavePath(bool withTrailingSlash)
        {
            // Personal maps to the user's documents folder, and the folder is created on every
            // call.
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DocumentFolderName);
            PathManager.EnsureDirExists(path);
            if (withTrailingSlash && !path.EndsWith("\\")) path += "\\";
            return path;
        }

        public static string BaseLogPath()
        {
            string path = Path.Combine(DefaultSavePath(), LogFolderName);
            PathManager.EnsureDirExists(path);
            return path;
        }

        public static void EnsureDirExists(string dir)
        {
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }
    }
}
