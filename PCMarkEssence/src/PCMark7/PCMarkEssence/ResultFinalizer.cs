/*
 * Builds the final result for a finished benchmark run. FinalizeResult takes the run's benchmark
 * XML from the controller and passes it through a ScoreCalculator. It then hands the calculator's
 * XML to an application info builder, which FillApplicationInfo fills with product name, version
 * and edition, optional system info, finish time, run id, a fixed file list, the user's options
 * and the planner's run settings. The result package is cleared, given system info when that
 * option is on, and then receives the builder's XML as a string plus fixed product fields.
 * FillApplicationInfo runs before the builder's XML is read, so everything it adds ends up in the
 * package.
 */
using System;
using System.Linq;
using Minotec.BenchmarkUtility;

namespace Minotec.PCMark7.PCMarkEssence
{
    /// <summary>
    /// Wrapper to finalize result with post work calculations
    /// </summary>
    class ResultFinalizer
    {
        /// <summary>
        /// Finalize results
        /// </summary>
        /// <param name="controller">UIController to get results from</param>
        /// <param name="planner">Planner holding the run settings</param>
        /// <param name="resultPackage">The finalized result package</param>
        public static void FinalizeResult(UIController controller, BenchmarkPlanner planner, IResultPackage resultPackage)
        {
            // Create score calculator
            ScoreCalculator calculator = new ScoreCalculator();

            // Add results to it
            calculator.SetBenchmarkXml(controller.BenchmarkRun.GetBenchmarkXml());

            // Create application info builder and give score calculator results
            IApplicationInfoBuilder applicationInfo = BenchmarkUtilityFactory.CreateApplicationInfoBuilder();

            // Add results to it
            applicationInfo.SetBenchmarkXml(calculator.GetBenchmarkXml());

            // Fill builder with information
            FillApplicationInfo(controller, planner, applicationInfo);

            // Clear package just in case
            resultPackage.Clear();

            // Add system info if it's enabled
            if (controller.Options.SystemInfo)
                resultPackage.ReadSystemInfo(controller.SystemInfo);

            // Set result xml and product information
            resultPackage.Result = applicationInfo.GetBenchmarkXml().ToString();
            // Product fields are plain literals, and "PCMark 7" and "1.4.0" are also written in
            // FillApplicationInfo. A name or version change needs both places edited, or the
            // package fields and the XML inside it will disagree.
            resultPackage.ProductId = "24";
            resultPackage.ProductName = "PCMark 7";
            resultPackage.ProductVersion = "1.4.0";
            resultPackage.CustomVersion = "";
        }

        /// <summary>
        /// Fill application information section for results xml
        /// </summary>
        /// <param name="controller">UIController to get results from</param>
        /// <param name="planner">Planner holding the run settings</param>
        /// <param name="applicationInfo">The application info builder to fill</param>
        private static void FillApplicationInfo(UIController controller, BenchmarkPlanner planner, IApplicationInfoBuilder applicationInfo)
        {
            // Application name and version
            applicationInfo.AddInfo(ApplicationInfoName.ApplicationName, "PCMark 7");
            // Same version literal as ProductVersion in FinalizeResult; nothing in the code ties
            // the two together.
            applicationInfo.AddInfo(ApplicationInfoName.ApplicationVersion, "1.4.0");
            // The edition text is looked up in Name.EditionNames by the license manager's current
            // edition, so a new edition needs an entry in that table before results can be
            // finalized.
            applicationInfo.AddInfo(ApplicationInfoName.ApplicationEdition, Name.EditionNames[controller.LicenseManager.Edition]);

            // Add system info if requested
            if (controller.Options.SystemInfo == true)
            {
                // FinalizeResult checks the same option before calling ReadSystemInfo on the
                // package, so system info lands either in both the XML and the package or in
                // neither.
                applicationInfo.AddSystemInfo(controller.SystemInfo);
            }

            // Finish time
            applicationInfo.AddTimeInfo(ApplicationInfoName.BenchmarkFinishTime, DateTime.Now);

            // Benchmark run id
            applicationInfo.AddInfo(ApplicationInfoName.BenchmarkRunId, planner.BenchmarkRunId);

            // Files. We add all files here to be sure that nothing was modified so it's our job to keep this list updated along changes in the file set
            applicationInfo.AddFile("BenchmarkUtility.dll", PathManager.BaseBinaryPath());
            // Names are given relative to the folder passed with them, so a file in a subfolder
            // carries that subfolder in its name, as the x64 entries below do.
            applicationInfo.AddFile("CNGCrypto.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile("DX10.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile("DX10Core.dll", PathManager.BaseBinaryPath());
            applicationInfo.AddFile("Firefly.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile("FireflyCore.dll", PathManager.BaseBinaryPath());
            applicationInfo.AddFile("MFFastXCode.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile("MFPlayback.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile("PCMark7Cmd.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile("PCMark7Manager.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile("PCMark7.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile("PCMarkEssence.dll", PathManager.BaseBinaryPath());
            applicationInfo.AddFile("Sleep.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile("Sleeper.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile("StorageTracePlayback.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile("TextEditing.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile("WebBrowser.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile("WebBrowser2.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile("WICImage.exe", PathManager.BaseBinaryPath());
            // Only eleven binaries have an x64 copy listed. The PCMark7 executables,
            // PCMarkEssence.dll, Sleep, Sleeper, StorageTracePlayback and WebBrowser2 are listed
            // for the base folder only.
            applicationInfo.AddFile(@"x64\BenchmarkUtility.dll", PathManager.BaseBinaryPath());
            applicationInfo.AddFile(@"x64\CNGCrypto.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile(@"x64\DX10.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile(@"x64\DX10Core.dll", PathManager.BaseBinaryPath());
            applicationInfo.AddFile(@"x64\Firefly.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile(@"x64\FireflyCore.dll", PathManager.BaseBinaryPath());
            applicationInfo.AddFile(@"x64\MFFastXCode.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile(@"x64\MFPlayback.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile(@"x64\TextEditing.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile(@"x64\WebBrowser.exe", PathManager.BaseBinaryPath());
            applicationInfo.AddFile(@"x64\WICImage.exe", PathManager.BaseBinaryPath());
            // Workload data files are resolved against the base data path instead of the binary
            // path, and all eight sit directly in that folder.
            applicationInfo.AddFile("DX10.dat", PathManager.BaseDataPath());
            applicationInfo.AddFile("firefly.dat", PathManager.BaseDataPath());
            applicationInfo.AddFile("imagemanipulation.dat", PathManager.BaseDataPath());
            applicationInfo.AddFile("media.dat", PathManager.BaseDataPath());
            applicationInfo.AddFile("storage.dat", PathManager.BaseDataPath());
            applicationInfo.AddFile("suites.dat", PathManager.BaseDataPath());
            applicationInfo.AddFile("textediting.dat", PathManager.BaseDataPath());
            applicationInfo.AddFile("webbrowser.dat", PathManager.BaseDataPath());

            // Settings
            applicationInfo.AddUserSetting("auto_save", controller.Options.AutoSave ? "1" : "0");
            // Boolean options are flattened to the strings "1" and "0", the same form auto_save
            // uses just above.
            applicationInfo.AddUserSetting("auto_submit", controller.Options.AutoSubmit ? "1" : "0");
            // The save path is passed through unchanged from the options.
            applicationInfo.AddUserSetting("default_save_path", controller.Options.DefaultSavePath);
            // The nested conditional maps Development to "development" and Localhost to
            // "localhost". Every other ServerChoice value falls through to "official", so a new
            // choice would be reported as official unless a branch is added here.
            applicationInfo.AddUserSetting("server", controller.Options.Server == ServerChoice.Development ? "development" : controller.Options.Server == ServerChoice.Localhost ? "localhost" : "official");
            applicationInfo.AddUserSetting("systeminfo", controller.Options.SystemInfo ? "1" : "0");
            applicationInfo.AddUserSetting("systeminfo_monitoring", controller.Options.SystemInfoMonitoring ? "1" : "0");
            applicationInfo.AddUserSetting("system_manager", controller.Options.SystemManager ? "1" : "0");
            applicationInfo.AddUserSetting("verbose_log", controller.Options.VerboseLog ? "1" : "0");
            applicationInfo.AddUserSetting("file_log", controller.Options.FileLog ? "1" : "0");
            applicationInfo.AddUserSetting("workload_file_log", controller.Options.WorkloadFileLog ? "1" : "0");
            applicationInfo.AddUserSetting("buffered_file_log", controller.Options.BufferedFileLog ? "1" : "0");
            applicationInfo.AddUserSetting("result_log", controller.Options.ResultLog ? "1" : "0");

            // Folder locations are recorded with AddInfo under literal keys rather than as user
            // settings. The binary, data and temp paths come from PathManager, while the log path
            // is the planner's current one for this run.
            applicationInfo.AddInfo("base_binary_path", PathManager.BaseBinaryPath());
            applicationInfo.AddInfo("base_data_path", PathManager.BaseDataPath());
            applicationInfo.AddInfo("base_temp_path", PathManager.BaseTempPath());
            applicationInfo.AddInfo("base_log_path", planner.CurrentLogPath);
            // The system drive path is stored as info, but the secondary storage path on the next
            // line is a user setting taken from the planner. Both use SettingName constants as
            // keys instead of literals.
            applicationInfo.AddInfo(SettingName.SystemStoragePath, PathManager.SystemDrivePath());
            applicationInfo.AddUserSetting(SettingName.SecondaryStoragePath, planner.SecondaryStoragePath);
            applicationInfo.AddUserSetting("platform", planner.Platform);
            // Planner booleans use the same "1"/"0" form as the options above.
            applicationInfo.AddUserSetting("enable_dump", planner.EnableDump ? "1" : "0");
            applicationInfo.AddUserSetting(SettingName.EnableStorageMarker, planner.EnableStorageMarker ? "1" : "0");
            applicationInfo.AddUserSetting(SettingName.EnableHardwareMFTs, planner.EnableHardwareMfts ? "1" : "0");
            // Command and wrapper binaries and their arguments go in exactly as the planner holds
            // them, with no conversion.
            applicationInfo.AddUserSetting("pre_work_command_binary", planner.PreWorkCommandBinary);
            applicationInfo.AddUserSetting("pre_work_command_arguments", planner.PreWorkCommandArguments);
            applicationInfo.AddUserSetting("post_work_command_binary", planner.PostWorkCommandBinary);
            applicationInfo.AddUserSetting("post_work_command_arguments", planner.PostWorkCommandArguments);
            applicationInfo.AddUserSetting("workload_wrapper_binary", planner.WorkloadWrapperBinary);
            applicationInfo.AddUserSetting("workload_wrapper_arguments", planner.WorkloadWrapperArguments);
            applicationInfo.AddUserSetting(SettingName.StorageTech, planner.StorageTech);
            // Non-string planner values from here down to runtime are written with ToString(), so
            // each entry is that type's default text. For example, an integer repeat count of 3 is
            // stored as "3".
            applicationInfo.AddUserSetting("repeat_count", planner.RepeatCount.ToString());
            applicationInfo.AddUserSetting("debug_sleep", planner.DebugSleep.ToString());
            applicationInfo.AddUserSetting(SettingName.StorageIdleCompression, planner.StorageIdleCompression.ToString());
            applicationInfo.AddUserSetting("window_x_position", planner.WindowXPosition.ToString());
            applicationInfo.AddUserSetting("window_y_position", planner.WindowYPosition.ToString());
            applicationInfo.AddUserSetting("window_x_size", planner.WindowXSize.ToString());
            applicationInfo.AddUserSetting("window_y_size", planner.WindowYSize.ToString());
            applicationInfo.AddUserSetting("window_lock", planner.WindowLock.ToString());
            applicationInfo.AddUserSetting("pre_work_sleep", planner.PreWorkSleep.ToString());
            applicationInfo.AddUserSetting("runtime", planner.Runtime.ToString());
            // DefaultSettings is the only planner boolean stored with AddInfo rather than
            // AddUserSetting.
            applicationInfo.AddInfo(ApplicationInfoName.DefaultSettings, planner.DefaultSettings ? "1" : "0");
            // Each of the seven suite types is queried separately and written as "1" or "0", so
            // every suite appears in the XML whether it is enabled or not.
            applicationInfo.AddUserSetting("pcmark_suite", planner.IsSuiteEnabled(BenchmarkSuite.SuiteType.PCMark) ? "1" : "0");
            applicationInfo.AddUserSetting("lightweight_suite", planner.IsSuiteEnabled(BenchmarkSuite.SuiteType.Lightweight) ? "1" : "0");
            applicationInfo.AddUserSetting("productivity_suite", planner.IsSuiteEnabled(BenchmarkSuite.SuiteType.Productivity) ? "1" : "0");
            applicationInfo.AddUserSetting("entertainment_suite", planner.IsSuiteEnabled(BenchmarkSuite.SuiteType.Entertainment) ? "1" : "0");
            applicationInfo.AddUserSetting("creativity_suite", planner.IsSuiteEnabled(BenchmarkSuite.SuiteType.Creativity) ? "1" : "0");
            applicationInfo.AddUserSetting("system_storage_suite", planner.IsSuiteEnabled(BenchmarkSuite.SuiteType.SystemStorage) ? "1" : "0");
            applicationInfo.AddUserSetting("secondary_storage_suite", planner.IsSuiteEnabled(BenchmarkSuite.SuiteType.SecondaryStorage) ? "1" : "0");
        }
    }
}
