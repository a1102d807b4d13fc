/*
 * Adds benchmark-specific keys for storage and temp-file settings, plus two enable flags, to the
 * shared setting names by inheritance, so both sets can be reached through one class name.
 */
using Minotec.BenchmarkUtility;

namespace Minotec.PCMark7.PCMarkEssence
{
	public class SettingName : Minotec.BenchmarkUtility.SettingName
	{
        /// <summary>
        /// These are plain static fields, not constants, so an assignment anywhere changes the key
        /// for every reader.
        /// </summary>
        public static string SystemStoragePath = "system_storage_path";
        public static string SecondaryStoragePath = "secondary_storage_path";

        public static string EnableStorageMarker = "enable_storage_marker";
        public static string EnableHardwareMFTs = "enable_hardware_mfts";

        public static string StorageTech = "storage_tech";
        public static string StorageIdleCompression = "storage_idle_compression";
        public static string StorageRandomData = "storage_random_data";
        public static string StorageBuggedWriteData = "storage_bugged_write_data";

        public static string LeaveTempFiles = "leave_temp_files";
    }
}
