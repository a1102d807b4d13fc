using BenchmarkClient;

namespace Minotec.PCMark7.PCMarkEssence
{
    /// <summary>
    /// PCMark7 specific settings names which extend benchmark utilities
    /// </summary>
    public class SettingName : Minotec.BenchmarkUtility.SettingName
    {
        /// <summary>
        /// Instances hold no state. Each setting name is a public static field filled from
        /// StringTable once, when the type initialises, and these names sit alongside those
        /// inherited from the base SettingName. Because the fields are not readonly, any code can
        /// reassign them.
        /// </summary>
        public SettingName() {}

        /// <summary>
        /// Path to system storage test folder
        /// </summary>
        public static string SystemStoragePath = StringTable.SystemStoragePathSetting();

        /// <summary>
        /// Path to secondary storage test folder
        /// </summary>
        public static string SecondaryStoragePath = StringTable.SecondaryStoragePathSetting();

        /// <summary>
        /// I/O specific settings
        /// Toggle storage marker generation off/on
        /// </summary>
        public static string EnableStorageMarker = StringTable.EnableStorageMarkerSetting();
        /// <summary>
        /// Enables Windows hardware MFTs, that are supposed to be faster than regular ones.
        /// </summary>
        public static string EnableHardwareMFTs = StringTable.EnableHardwareMFTsSetting();
        /// <summary>
        /// Storage technology selection
        /// </summary>
        public static string StorageTech = StringTable.StorageTechSetting();
        /// <summary>
        /// Defines what type of file content to generate when we have idle storage
        /// </summary>
        public static string StorageIdleCompression = StringTable.StorageIdleCompressionSetting();
        /// <summary>
        /// Defines what type of data content to generate
        /// </summary>
        public static string StorageRandomData = StringTable.StorageRandomDataSetting();
        /// <summary>
        /// Defines whether not to use random or patterned buffer for writes
        /// </summary>
        public static string StorageBuggedWriteData = StringTable.StorageBuggedWriteDataSetting();

        /// <summary>
        /// Should the measurements leave temporary files behind
        /// </summary>
        public static string LeaveTempFiles = StringTable.LeaveTempFilesSetting();
    };
};
