namespace Minotec.BenchmarkUtility
{
    /// <summary>
    /// Names of the application info entries in a result. They are also element names in the
    /// exported result, so each is a valid XML name.
    /// </summary>
    public static class ApplicationInfoName
    {
        public const string ApplicationName = "application_name";
        public const string ApplicationVersion = "application_version";
        public const string ApplicationEdition = "application_edition";
        public const string BenchmarkFinishTime = "benchmark_finish_time";
        public const string BenchmarkRunId = "benchmark_run_id";
        public const string DefaultSettings = "default_settings";
        public const string InstallId = "install_id";
        public const string ResultId = "result_id";
        public const string UpgradeKey = "upgrade_key";
        public const string SystemCPU = "system_cpu";
        public const string SystemGPU = "system_gpu";
        public const string SystemOS = "system_os";
        public const string SystemMemory = "system_memory";
        public const string SystemStorage = "system_storage";
        // The same names as the products' storage path settings.
        public const string SystemStoragePath = "system_storage_path";
        public const string SecondaryStoragePath = "secondary_storage_path";
    }
}
