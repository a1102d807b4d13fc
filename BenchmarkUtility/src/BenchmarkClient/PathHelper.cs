using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Minotec.PCMark7.PCMarkEssence;

namespace BenchmarkClient
{
    /// <summary>
    /// Utility class for various pipeline stage paths
    /// </summary>
    class PathHelper
    {
        public static string BaseBinaryPath()
        {
            // The path is worked out on the first call and cached in a static field. Later calls
            // return that first result.
            if(baseBinPath == null)
            {
                Assembly appEntryAssembly = Assembly.GetEntryAssembly();
                // The entry assembly can be null, for example under an unmanaged host, so fall
                // back to the assembly running this code.
                if (appEntryAssembly == null)
                    appEntryAssembly = Assembly.GetExecutingAssembly();
                if (appEntryAssembly == null)
                    throw new System.Exception(StringTable.Item985());

                baseBinPath = Path.GetDirectoryName(appEntryAssembly.Location);
                baseBinPath = Path.GetFullPath(baseBinPath);
            }

            return baseBinPath;
        }

        public static string BaseDataPath()
        {
            if (baseDataPath == null)
            {
                baseDataPath = Path.Combine(BaseBinaryPath(), StringTable.Item986());
                baseDataPath = Path.GetFullPath(baseDataPath);
            }
            return baseDataPath;
        }


        public static string GetDataPath(string data)
        {
            // If data is already rooted, Path.Combine returns data unchanged and ignores the data
            // folder.
            return Path.Combine(BaseDataPath(), data);
        }

        public static string SystemDrivePath()
        {
            // Returns only the root of the Windows folder, such as "C:\".
            string systemDrive = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.Windows));
            return systemDrive;
        }

        public static string SystemDriveTempPath()
        {
            if (sysDrivePath == null)
            {
                sysDrivePath = Path.GetTempPath();
                sysDrivePath = Path.GetFullPath(sysDrivePath);
                // The subfolder name is appended after normalising, and the folder itself is not
                // created here.
                sysDrivePath = Path.Combine(sysDrivePath, StringTable.Item1080());
            }

            return sysDrivePath;
        }

        public static string BaseTempPath()
        {
            return UniqueSubDirectory(SystemDriveTempPath());
        }

        public static string UniqueSubDirectory(string path)
        {
            // GetRandomFileName gives a random 8.3-style name. CreateDirectory does nothing if
            // that folder already exists.
            path = Path.Combine(path, Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Ensures that file path is unique by adding numbers to it's name if file with that name already exists.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string UniquifyFileName(string file, string extension)
        {
            // Only the empty string selects the generated default name; null is not treated as
            // empty.
            if (file == "")
            {
                // no original file given, use default result path / name

                file = Path.Combine(
                    Options.Default.DefaultSavePath,
                    Environment.MachineName + StringTable.Item1082() + System.DateTime.Now.ToString(StringTable.DecodeAt11926Len30()) + StringTable.Item1084() + extension);
            }
            else if (!Path.IsPathRooted(file))
            {
                // relative path is given, place it under default save path
                file = Path.Combine(Options.Default.DefaultSavePath, file);
            }

            // ChangeExtension replaces any extension the caller typed, so "a.txt" with extension
            // "x" becomes "a.x". From here on, ext always matches the requested extension.
            file = EnsureExtension(file, extension);                

            string directory = Path.GetDirectoryName(file);
            string name = Path.GetFileNameWithoutExtension(file);
            string ext = Path.GetExtension(file);

            string resultname = file;
            // The loop stops at c = 32767. If the base name and every suffixed name up to 32766
            // already exist, the last candidate is returned even though it exists. A candidate is
            // built as name + Item1082 separator + c + ext, so "run.ext" becomes "run<sep>1.ext",
            // then "run<sep>2.ext". Nothing is created here, so the name is only free at the
            // moment it is checked.
            for (int c = 1; File.Exists(resultname) && c < 32767; c++)
            {
                resultname = Path.Combine(directory, name + StringTable.Item1082() + c + ext);                    
            }

            return resultname;
        }

        /// <summary>
        /// Normalize path for default directory correct extension
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string NormalizeDefaultDirResultFileName(string file)
        {
            if (file == "")
            {
                // no original file given, use default result path / name

                file = Path.Combine(
                    Options.Default.DefaultSavePath,
                    Environment.MachineName + StringTable.Item1082() + System.DateTime.Now.ToString(StringTable.DecodeAt11926Len30()) + StringTable.DecodeAt5058Len32());
            }
            else if (!Path.IsPathRooted(file))
            {
                // relative path is given, place it under default save path
                file = Path.Combine(
                    Options.Default.DefaultSavePath,
                    file);
            }

            // The result extension is always forced, whatever extension the caller gave.
            file = EnsureExtension(file, StringTable.DecodeAt5060Len30());

            return file;
        }

        public static string EnsureExtension(string file, string extension)
        {
            // make sure we have an extension always
            file = Path.ChangeExtension(file, extension);

            return file;
        }

        public static void ClearTemp()
        {
            // kill temp 
            if (Directory.Exists(PathHelper.SystemDriveTempPath()))
            {
                // Deletes the whole temp root recursively, including every random subdirectory
                // handed out by BaseTempPath. It throws if a file inside is still in use.
                Directory.Delete(PathHelper.SystemDriveTempPath(), true);
            }
        }

        public static string DefaultSavePath()
        {
            return DefaultSavePath(false);
        }

        public static string DefaultSavePath(bool withTrailingSlash)
        {
            // get documents folder and ensure PCMark 7 folder exists
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), StringTable.Item1101());
            // Creates the documents subfolder on every call if it is missing, so callers can write
            // there straight away.
            EnsureDirExists(path);

            // if path did not end with traling slash, make it so
            if(withTrailingSlash && !path.EndsWith(StringTable.Item1102()))
                path += StringTable.Item1102();

            return path;
        }

        public static string BaseLogPath()
        {
            // get log folder name under document folder and ensure it exists
            string logPath = Path.Combine(DefaultSavePath(false), StringTable.Item1103());
            // The log folder sits under the documents folder created by DefaultSavePath, and it is
            // created here too.
            EnsureDirExists(logPath);

            return logPath;
        }

        public static void EnsureDirExists(string dir)
        {
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
        }

        public const string ResultExtension = "pcmark-7-result";
        public const string DocumentFolderName = "PCMark 7";
        public const string LogFolderName = "Log";

        private static string baseBinPath;
        private static string baseDataPath;
        private static string sysDrivePath;
    };
};
