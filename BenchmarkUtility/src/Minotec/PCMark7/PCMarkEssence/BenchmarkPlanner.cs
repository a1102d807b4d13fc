/*
 * Builds one XML benchmark definition from three sources: predefined suite types switched on with
 * EnableSuite, custom suites added with AddSuite, and the run settings held in the properties
 * below. GetDefinition loads each enabled predefined suite, copies the first definition and merges
 * the rest into it, merges in the planner's own settings, then drops the sets switched off with
 * EnableSet. Merging is by key. A setting or set that appears twice must serialize identically or
 * an exception is thrown, and this also holds between the planner's settings and any same-key
 * setting in a suite file. Most setters clear m_bDefaultSettings when given a non-default value,
 * and only Clear sets it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BenchmarkClient;

namespace Minotec.PCMark7.PCMarkEssence
{
    /// <summary>
    /// Plans the benchmark by creating the configuration you can give to Benchmark class's constructor.
    /// Enables you to change all possible settings, run sets and suites.
    /// </summary>
    public class BenchmarkPlanner
    {
        #region Constants
        /// <summary>
        /// Static and writable, unlike the constants below, so changing it alters what the field
        /// initializer and Clear give m_SecondaryStoragePath. An empty value makes the
        /// SecondaryStoragePath getter fall back to the system drive.
        /// </summary>
        public static string DefaultSecondaryStoragePath = "";
        public const bool DefaultEnableDump = false;
        public const bool DefaultLeaveTempFiles = false;
        public const bool DefaultEnableStorageMarker = false;
        public const bool DefaultStorageRandomData = true;
        public const bool DefaultStorageBuggedWriteData = false;
        public const bool DefaultEnableHardwareMfts = true;
        public const string DefaultPlatform = "auto";
        public const string DefaultStorageTech = "MapTarget";
        public const int DefaultRepeatCount = 3;
        public const long DefaultDebugSleep = 0;
        public const long DefaultStorageIdleCompression = 10000;
        public const int DefaultWindowXPosition = -10;
        public const int DefaultWindowYPosition = 10;
        public const int DefaultWindowXSize = 1024;
        public const int DefaultWindowYSize = 550;
        public const bool DefaultWindowLock = true;
        public const long DefaultPreWorkSleep = 5000;
        public const long DefaultRuntime = 15000;
        public const bool DefaultVerboseLog = false;
        public const bool DefaultBufferedLog = true;
        public const bool DefaultWorkloadFileLog = false;

        #endregion
        #region Non-public members

        /// <summary>
        /// Custom suites added with AddSuite, merged after the enabled predefined ones in
        /// GetDefinition.
        /// </summary>
        List<BenchmarkSuite> m_Suites = new List<BenchmarkSuite>();
        /// <summary>
        /// Maps a set name to its enabled flag from EnableSet. RemoveDisabledSets drops only sets
        /// mapped to false, so names never mentioned stay in the definition.
        /// </summary>
        Dictionary<string, bool> m_SetEnable = new Dictionary<string, bool>();
        /// <summary>
        /// Predefined suite types given an explicit on or off flag. Only entries set to true are
        /// loaded in GetDefinition, but every entry counts in SuiteCount.
        /// </summary>
        Dictionary<BenchmarkSuite.SuiteType, bool> m_Suite_Enable = new Dictionary<BenchmarkSuite.SuiteType, bool>();

        bool m_EnableDump = false;
        bool m_LeaveTempFiles = false;
        bool m_EnableStorageMarker = false;
        bool m_EnableHardwareMfts = true;
        /// <summary>
        /// The platform and storage tech defaults come from StringTable calls, not from the
        /// DefaultPlatform and DefaultStorageTech constants. The Platform getter and the Platform
        /// and StorageTech setters compare against those same calls, so a change on one side must
        /// be mirrored on the other.
        /// </summary>
        string m_Platform = StringTable.DecodeAt22874Len8();
        string m_SecondaryStoragePath = DefaultSecondaryStoragePath;
        string m_StorageTech = StringTable.DecodeAt23814Len18();
        int m_RepeatCount = DefaultRepeatCount;
        string m_PreWorkCommandBinary = "";
        string m_PreWorkCommandArguments = "";
        string m_PostWorkCommandBinary = "";
        string m_PostWorkCommandArguments = "";
        string m_WorkloadWrapperBinary = "";
        string m_WorkloadWrapperArguments = "";
        long m_DebugSleep = 0;
        long m_StorageIdleCompression = DefaultStorageIdleCompression;
        string m_DefaultSavePath = "";
        int m_WindowXPosition = DefaultWindowXPosition;
        int m_WindowYPosition = DefaultWindowYPosition;
        int m_WindowXSize = DefaultWindowXSize;
        int m_WindowYSize = DefaultWindowYSize;
        bool m_WindowLock = DefaultWindowLock;
        long m_PreWorkSleep = DefaultPreWorkSleep;
        long m_Runtime = DefaultRuntime;

        /// <summary>
        /// True until any setting takes a non-default value, a custom suite is added, or the Custom
        /// type is switched. Setters only AND into it, so it never turns true again except through
        /// Clear. Example: RepeatCount = 5 then RepeatCount = 3 leaves it false.
        /// </summary>
        bool m_bDefaultSettings = true;
        /// <summary>
        /// Created lazily by the BenchmarkRunId getter and kept until Clear, so every definition
        /// built from this planner carries the same run ID.
        /// </summary>
        string m_BenchmarkRunId = null;
        bool m_VerboseLog = DefaultVerboseLog;
        bool m_BufferedLog = DefaultBufferedLog;
        bool m_WorkloadFileLog = DefaultWorkloadFileLog;
        string m_CurrentLogPath = "";
        string m_SystemInfoId = "";
        bool m_StorageRandomData = true;
        bool m_StorageBuggedWriteData = false;
        #endregion
        #region Public methods

        public BenchmarkPlanner()
        {
            // Clear repeats the field initializers, so both describe the starting state; keep them
            // in step when adding a field.
            Clear();
        }

        /// <summary>
        /// Restores every field to its starting state, drops all suites and set flags, forgets the
        /// run ID and sets DefaultSettings back to true.
        /// </summary>
        public void Clear()
        {
            m_Suites.Clear();
            m_SetEnable.Clear();
            m_Suite_Enable.Clear();

            m_EnableDump = false;
            m_LeaveTempFiles = false;
            m_EnableStorageMarker = DefaultEnableStorageMarker;
            m_EnableHardwareMfts = DefaultEnableHardwareMfts;
            m_Platform = StringTable.DecodeAt22874Len8();
            m_SecondaryStoragePath = DefaultSecondaryStoragePath;
            m_StorageTech = StringTable.DecodeAt23814Len18();
            m_RepeatCount = DefaultRepeatCount;
            m_PreWorkCommandBinary = "";
            m_PreWorkCommandArguments = "";
            m_PostWorkCommandBinary = "";
            m_PostWorkCommandArguments = "";
            m_WorkloadWrapperBinary = "";
            m_WorkloadWrapperArguments = "";
            m_DebugSleep = 0;
            m_StorageIdleCompression = DefaultStorageIdleCompression;
            m_DefaultSavePath = "";
            m_WindowXPosition = DefaultWindowXPosition;
            m_WindowYPosition = DefaultWindowYPosition;
            m_WindowXSize = DefaultWindowXSize;
            m_WindowYSize = DefaultWindowYSize;
            m_WindowLock = DefaultWindowLock;
            m_PreWorkSleep = DefaultPreWorkSleep;
            m_Runtime = DefaultRuntime;

            m_bDefaultSettings = true;
            m_BenchmarkRunId = null;
            m_VerboseLog = DefaultVerboseLog;
            m_BufferedLog = DefaultBufferedLog;
            m_WorkloadFileLog = DefaultWorkloadFileLog;
            m_StorageRandomData = DefaultStorageRandomData;
            m_StorageBuggedWriteData = DefaultStorageBuggedWriteData;
            m_CurrentLogPath = "";
            m_SystemInfoId = "";
        }

        public void AddSuite(BenchmarkSuite suite)
        {
            // Any custom suite means the run is no longer the default one.
            m_bDefaultSettings = false;
            m_Suites.Add(suite);
        }

        public void EnableSet(string set, bool enable)
        {
            // The last call wins for a given set name. The flag takes effect only when
            // GetDefinition runs.
            m_SetEnable[set] = enable;
        }

        public void EnableSuite(BenchmarkSuite.SuiteType suiteType, bool enable)
        {
            // Switching Custom clears the default flag even when enable is false, while predefined
            // types leave the flag alone. Enabling Custom makes GetDefinition include a suite
            // whose definition is an empty suite element.
            if (suiteType == BenchmarkSuite.SuiteType.Custom)
                m_bDefaultSettings = false;

            m_Suite_Enable[suiteType] = enable;
        }

        public bool IsSuiteEnabled(BenchmarkSuite.SuiteType suiteType)
        {
            // Types never passed to EnableSuite count as disabled.
            if (this.m_Suite_Enable.ContainsKey(suiteType))
                return m_Suite_Enable[suiteType];
            else
                return false;
        }

        public int SuiteCount
        {
            get
            {
                // Counts the added custom suites plus every predefined type passed to EnableSuite,
                // including those passed with false. Example: two AddSuite calls and
                // EnableSuite(PCMark, false) give 3.
                return m_Suites.Count + m_Suite_Enable.Count;
            }
        }

        public XElement GetDefinition()
        {
            // Order matters for merging: the first suite in this list becomes the base copy that
            // the others merge into.
            List<BenchmarkSuite> suites = new List<BenchmarkSuite>();

            // collect the predifined suites
            foreach (BenchmarkSuite.SuiteType type in m_Suite_Enable.Keys)
            {
                // Each enabled type creates a new BenchmarkSuite, which loads its definition when
                // CreateMergedSuite reads it. The order follows the dictionary's key enumeration.
                if (m_Suite_Enable[type])
                    suites.Add(new BenchmarkSuite(type));
            }

            suites.AddRange(m_Suites);

            XElement benchmarkDefinition = CreateMergedSuite(suites);

            // Settings are merged after the suites, so a planner setting whose key a suite already
            // defines must match it exactly, or CheckSettingsAreSame throws.
            AddSettings(benchmarkDefinition);
            // Disabled sets are removed last, after all merging, so a disabled set is dropped even
            // when several suites contributed it.
            RemoveDisabledSets(benchmarkDefinition);

            return benchmarkDefinition;
        }

        public bool EnableDump
        {
            get { return m_EnableDump; }
            set
            {
                m_EnableDump = value;
                // Only a true value clears the default flag; setting false afterwards does not
                // restore it.
                m_bDefaultSettings &= !m_EnableDump;
            }
        }

        public bool LeaveTempFiles
        {
            get { return m_LeaveTempFiles; }
            set
            {
                m_LeaveTempFiles = value;
                m_bDefaultSettings &= !m_LeaveTempFiles;
            }
        }

        public bool EnableStorageMarker
        {
            get { return m_EnableStorageMarker; }
            set
            {
                m_EnableStorageMarker = value;
                m_bDefaultSettings &= !m_EnableStorageMarker;
            }
        }

        public bool EnableHardwareMfts
        {
            get { return m_EnableHardwareMfts; }
            set
            {
                m_EnableHardwareMfts = value;
                // The default here is true, so the flag is cleared when the value becomes false.
                m_bDefaultSettings &= m_EnableHardwareMfts;
            }
        }

        public string Platform
        {
            get
            {
                // When the stored value equals the default marker, the platform is detected at
                // read time; any other value is returned as set.
                if (m_Platform != StringTable.DecodeAt22874Len8())
                    return m_Platform;
                else
                    return PlatformInfo.GetPlatformName();
            }
            set
            {
                m_Platform = value;
                // Compares against the marker, not the detected name. Assigning back the value the
                // getter returned (the detected platform) therefore still clears the default flag.
                m_bDefaultSettings &= (m_Platform == StringTable.DecodeAt22874Len8());
            }
        }

        public string SecondaryStoragePath
        {
            get 
            {
                // Null or empty falls back to the system drive, so AddSettings always writes a
                // path for this key.
                if (m_SecondaryStoragePath == null || m_SecondaryStoragePath == "")
                    return PathHelper.SystemDrivePath();
                else
                    return m_SecondaryStoragePath;
            }
            set
            {
                // Unlike most setters, this one leaves DefaultSettings unchanged.
                m_SecondaryStoragePath = value;
            }
        }

        public string StorageTech
        {
            get { return m_StorageTech; }
            set
            {
                m_StorageTech = value;
                m_bDefaultSettings &= (m_StorageTech == StringTable.DecodeAt23814Len18());
            }
        }

        public int RepeatCount
        {
            get { return m_RepeatCount; }
            set
            {
                m_RepeatCount = value;
                // Compares against the constant. Any other count, including 0 or a negative one,
                // is stored unchecked and clears the default flag.
                m_bDefaultSettings &= (m_RepeatCount == DefaultRepeatCount);
            }
        }
        public string PreWorkCommandBinary
        {
            get { return m_PreWorkCommandBinary; }
            set {
                m_PreWorkCommandBinary = value;
                // Any non-empty string clears the default flag; the same rule holds for the five
                // command and wrapper properties that follow.
                m_bDefaultSettings &= (m_PreWorkCommandBinary == "");
            }
        }
        public string PreWorkCommandArguments
        {
            get { return m_PreWorkCommandArguments; }
            set {
                m_PreWorkCommandArguments = value; 
                m_bDefaultSettings &= (m_PreWorkCommandArguments == "");
            }
        }
        public string PostWorkCommandBinary
        {
            get { return m_PostWorkCommandBinary; }
            set {
                m_PostWorkCommandBinary = value;
                m_bDefaultSettings &= (m_PostWorkCommandBinary == "");
            }
        }
        public string PostWorkCommandArguments
        {
            get { return m_PostWorkCommandArguments; }
            set {
                m_PostWorkCommandArguments = value;
                m_bDefaultSettings &= (m_PostWorkCommandArguments == "");
            }
        }
        public string WorkloadWrapperBinary
        {
            get { return m_WorkloadWrapperBinary; }
            set {
                m_WorkloadWrapperBinary = value;
                m_bDefaultSettings &= (m_WorkloadWrapperBinary == "");
            }
        }
        public string WorkloadWrapperArguments
        {
            get { return m_WorkloadWrapperArguments; }
            set {
                m_WorkloadWrapperArguments = value;
                m_bDefaultSettings &= (m_WorkloadWrapperArguments == "");
            }
        }
        public long DebugSleep
        {
            get { return m_DebugSleep; }
            set
            {
                m_DebugSleep = value;
                m_bDefaultSettings &= (m_DebugSleep == 0);
            }
        }

        public long StorageIdleCompression
        {
            get { return m_StorageIdleCompression; }
            set
            {
                m_StorageIdleCompression = value;
                m_bDefaultSettings &= (m_StorageIdleCompression == DefaultStorageIdleCompression);
            }
        }

        public string DefaultSavePath
        {
            get { return m_DefaultSavePath; }
            set
            {
                m_DefaultSavePath = value;
                // The directory is created at assignment time, before any run. This value does not
                // affect DefaultSettings.
                PathHelper.EnsureDirExists(m_DefaultSavePath);
            }
        }

        public int WindowXPosition
        {
            get { return m_WindowXPosition; }
            set
            {
                m_WindowXPosition = value;
                m_bDefaultSettings &= (m_WindowXPosition == DefaultWindowXPosition);
            }
        }

        public int WindowYPosition
        {
            get { return m_WindowYPosition; }
            set
            {
                m_WindowYPosition = value;
                m_bDefaultSettings &= (m_WindowYPosition == DefaultWindowYPosition);
            }
        }

        public int WindowXSize
        {
            get { return m_WindowXSize; }
            set
            {
                m_WindowXSize = value;
                m_bDefaultSettings &= (m_WindowXSize == DefaultWindowXSize);
            }
        }

        public int WindowYSize
        {
            get { return m_WindowYSize; }
            set
            {
                m_WindowYSize = value;
                m_bDefaultSettings &= (m_WindowYSize == DefaultWindowYSize);
            }
        }

        public bool WindowLock
        {
            get { return m_WindowLock; }
            set
            {
                m_WindowLock = value;
                m_bDefaultSettings &= (m_WindowLock == DefaultWindowLock);
            }
        }

        public long PreWorkSleep
        {
            get { return m_PreWorkSleep; }
            set
            {
                m_PreWorkSleep = value;
                m_bDefaultSettings &= (m_PreWorkSleep == DefaultPreWorkSleep);
            }
        }

        public long Runtime
        {
            get { return m_Runtime; }
            set
            {
                m_Runtime = value;
                m_bDefaultSettings &= (m_Runtime == DefaultRuntime);
            }
        }

        public bool DefaultSettings
        {
            get { return m_bDefaultSettings; }
        }

        public string BenchmarkRunId
        {
            get
            {
                // The first read fixes the ID. AddSettings reads it, so the ID exists no later
                // than the first GetDefinition call.
                if (m_BenchmarkRunId == null)
                {
                    m_BenchmarkRunId = Minotec.BenchmarkUtility.Identifier.RandomId;
                }
                return m_BenchmarkRunId;
            }
        }

        public bool VerboseLog
        {
            get { return m_VerboseLog; }
            // This property and the other log, path and ID properties below are stored as given
            // and never touch DefaultSettings.
            set { m_VerboseLog = value; }
        }

        public bool BufferedLog
        {
            get { return m_BufferedLog; }
            set { m_BufferedLog = value; }
        }

        public bool WorkloadFileLog
        {
            get { return m_WorkloadFileLog; }
            set { m_WorkloadFileLog = value; }
        }

        public string CurrentLogPath
        {
            get { return m_CurrentLogPath; }
            set { m_CurrentLogPath = value; }
        }

        public string SystemInfoId
        {
            get { return m_SystemInfoId; }
            set { m_SystemInfoId = value; }
        }

        public bool StorageRandomData
        {
            get { return m_StorageRandomData; }
            set
            {
                m_StorageRandomData = value;
                // The default is true, so only turning it off clears the default flag.
                m_bDefaultSettings &= m_StorageRandomData;
            }
        }

        public bool StorageBuggedWriteData
        {
            get
            { return m_StorageBuggedWriteData; }
            set
            {
                m_StorageBuggedWriteData = value;
                m_bDefaultSettings &= !m_StorageBuggedWriteData;
            }

        }

        #endregion

        #region Non-public methods
        /// <summary>
        /// Each suite's Definition is read once here; for a predefined type that triggers a fresh
        /// load from the archive or the data directory.
        /// </summary>
        XElement CreateMergedSuite(IEnumerable<BenchmarkSuite> suites)
        {
            List<XElement> definitions = new List<XElement>();
            foreach (BenchmarkSuite s in suites)
                definitions.Add(s.Definition);

            XElement benchmarkDefinition;

            // If there is no definitions, then we just create an empty suite.
            if (definitions.Count == 0)
            {
                // With no suites, the result is a bare suite element holding empty settings and
                // sets containers. RemoveDisabledSets reads the sets container without a null
                // check, so it must exist.
                benchmarkDefinition = new XElement(StringTable.SuiteTag());
                benchmarkDefinition.Add(new XElement(StringTable.DecodeAt2620Len16()));
                benchmarkDefinition.Add(new XElement(StringTable.DecodeAt16448Len8()));
            }
            else
            {
                // Deep copy of the first definition, so merging and later set removal never change
                // the suite object's own element.
                benchmarkDefinition = new XElement(definitions[0]);
                if (definitions.Count > 1)
                {
                    // The base is removed from the list so it is not merged into its own copy.
                    definitions.RemoveAt(0);
                    foreach (XElement d in definitions)
                    {
                        MergeNode(benchmarkDefinition, d);
                        // For each source, settings are merged before sets. A conflict in either
                        // throws and stops the whole build.
                        MergeUserSettings(benchmarkDefinition, d);
                    }
                }
            }
            return benchmarkDefinition;
        }

        /// <summary>
        /// Adds each setting from the source's settings container to the target's, creating the
        /// target container when it is missing. Settings are matched by the text of their key
        /// child. A new key is appended (LINQ to XML adds a copy when the element already has a
        /// parent), and an existing key must serialize identically. Every setting on both sides
        /// needs that key child, because its Value is read without a null check.
        /// </summary>
        void MergeNode(XElement mergeTarget, XElement mergeSource)
        {
            if (mergeTarget.Element(StringTable.DecodeAt2620Len16()) == null)
            {
                XElement settings = new XElement(StringTable.DecodeAt2620Len16());
                mergeTarget.Add(settings);
            }

            // Merge settings
            if (mergeSource.Element(StringTable.DecodeAt2620Len16()) != null)
            {
                foreach (XElement sourceSetting in mergeSource.Element(StringTable.DecodeAt2620Len16()).Elements())
                {
                    // Only the first match is compared; duplicates of a key already in the target
                    // are kept as they are.
                    IEnumerable<XElement> find = mergeTarget.Element(StringTable.DecodeAt2620Len16()).Elements().
                          Where(s => s.Element(StringTable.DecodeAt10690Len8()).Value == sourceSetting.Element(StringTable.DecodeAt10690Len8()).Value);
                    if (find.FirstOrDefault() != null)
                    {
                        XElement found = find.FirstOrDefault();

                        // If it exists AND is same then do nothing, else throw exception since
                        // we have two suites that have conflicting setting.
                        CheckSettingsAreSame(found, sourceSetting);
                    }
                    else
                    {
                        mergeTarget.Element(StringTable.DecodeAt2620Len16()).Add(sourceSetting);
                    }
                }
            }
        }

        /// <summary>
        /// The same merge as MergeNode, applied to the sets container. Sets are matched by the same
        /// key child, and a set repeated across suites must be identical. Example: two suites
        /// listing one set with equal content keep a single copy, while differing content throws.
        /// </summary>
        void MergeUserSettings(XElement mergeTarget, XElement mergeSource)
        {
            if (mergeTarget.Element(StringTable.DecodeAt16448Len8()) == null)
            {
                XElement sets = new XElement(StringTable.DecodeAt16448Len8());
                mergeTarget.Add(sets);
            }

            // Merge settings
            XElement target = mergeTarget.Element(StringTable.DecodeAt16448Len8());
            if (mergeSource.Element(StringTable.DecodeAt16448Len8()) != null)
            {
                foreach (XElement sourceSet in mergeSource.Element(StringTable.DecodeAt16448Len8()).Elements())
                {
                    string setName = sourceSet.Element(StringTable.DecodeAt10690Len8()).Value;
                    IEnumerable<XElement> find = target.Elements().
                          Where(s => s.Element(StringTable.DecodeAt10690Len8()).Value == setName);
                    if (find.FirstOrDefault() != null)
                    {
                        XElement found = find.FirstOrDefault();

                        // If it exists AND is same then do nothing, else throw exception since
                        // we have two suites that have conflicting setting.
                        CheckSettingsAreSame(found, sourceSet);
                    }
                    else
                    {
                        target.Add(sourceSet);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one setting element with a key child and a value child. The value is wrapped in
        /// CDATA so its text is written as is rather than entity-escaped.
        /// </summary>
        XElement CreateSetting(string key, string value)
        {
            XElement setNode = new XElement(StringTable.DecodeAt2620Len14());
            XElement keyElement = new XElement(StringTable.DecodeAt10690Len8());
            keyElement.Value = key;
            setNode.Add(keyElement);
            XElement valueElement = new XElement(StringTable.DecodeAt22696Len10(), new XCData(value));
            setNode.Add(valueElement);

            return setNode;
        }

        void CreateSetting(XElement parent, string key, string value)
        {
            XElement setting = CreateSetting(key, value);
            parent.Add(setting);
        }

        /// <summary>
        /// Collects the planner's run settings into a settings container and merges it like another
        /// suite, so a key already in the definition is not added twice. Values come through the
        /// property getters: the platform is resolved, the secondary path falls back to the system
        /// drive, and the run ID is created here if not yet done. Booleans become one of two
        /// StringTable texts, and numbers use ToString; for example, RepeatCount 3 gives "3".
        /// </summary>
        void AddSettings(XElement benchmarkDefinition)
        {
            XElement settings = new XElement(StringTable.DecodeAt2620Len16());

            CreateSetting(settings, StringTable.DecodeAt11670Len32(), PathHelper.BaseBinaryPath());
            CreateSetting(settings, StringTable.DecodeAt21402Len28(), PathHelper.BaseDataPath());
            CreateSetting(settings, StringTable.DecodeAt29878Len28(), PathHelper.BaseTempPath());
            CreateSetting(settings, StringTable.DecodeAt24176Len26(), CurrentLogPath);
            CreateSetting(settings, StringTable.DecodeAt4250Len34(), DefaultSavePath);
            CreateSetting(settings, SettingName.SystemStoragePath, PathHelper.SystemDrivePath());
            CreateSetting(settings, SettingName.SecondaryStoragePath, SecondaryStoragePath);
            CreateSetting(settings, StringTable.DecodeAt23140Len16(), Platform);
            CreateSetting(settings, StringTable.DecodeAt3128Len22(), EnableDump ? StringTable.TrueText() : StringTable.DecodeAt100Len2());
            CreateSetting(settings, SettingName.LeaveTempFiles, LeaveTempFiles ? StringTable.TrueText() : StringTable.DecodeAt100Len2());
            CreateSetting(settings, SettingName.EnableStorageMarker, EnableStorageMarker ? StringTable.TrueText() : StringTable.DecodeAt100Len2());
            CreateSetting(settings, SettingName.StorageRandomData, StorageRandomData ? StringTable.TrueText() : StringTable.DecodeAt100Len2());
            CreateSetting(settings, SettingName.StorageBuggedWriteData, StorageBuggedWriteData ? StringTable.TrueText() : StringTable.DecodeAt100Len2());
            CreateSetting(settings, SettingName.EnableHardwareMFTs, EnableHardwareMfts ? StringTable.TrueText() : StringTable.DecodeAt100Len2());
            CreateSetting(settings, StringTable.DecodeAt18088Len46(), PreWorkCommandBinary);
            CreateSetting(settings, StringTable.DecodeAt17036Len52(), PreWorkCommandArguments);
            CreateSetting(settings, StringTable.DecodeAt14962Len48(), PostWorkCommandBinary);
            CreateSetting(settings, StringTable.DecodeAt14164Len54(), PostWorkCommandArguments);
            CreateSetting(settings, StringTable.DecodeAt16036Len46(), WorkloadWrapperBinary);
            CreateSetting(settings, StringTable.DecodeAt13686Len52(), WorkloadWrapperArguments);
            CreateSetting(settings, SettingName.StorageTech, StorageTech);
            CreateSetting(settings, StringTable.DecodeAt25352Len24(), RepeatCount.ToString());
            CreateSetting(settings, StringTable.DecodeAt12388Len22(), DebugSleep.ToString());
            CreateSetting(settings, SettingName.StorageIdleCompression, StorageIdleCompression.ToString());
            CreateSetting(settings, StringTable.DecodeAt2366Len34(), WindowXPosition.ToString());
            CreateSetting(settings, StringTable.DecodeAt1696Len34(), WindowYPosition.ToString());
            CreateSetting(settings, StringTable.DecodeAt21450Len26(), WindowXSize.ToString());
            CreateSetting(settings, StringTable.DecodeAt332Len26(), WindowYSize.ToString());
            CreateSetting(settings, StringTable.DecodeAt35256Len22(), WindowLock ? StringTable.TrueText() : StringTable.DecodeAt100Len2());
            CreateSetting(settings, StringTable.DecodeAt18844Len28(), PreWorkSleep.ToString());
            CreateSetting(settings, StringTable.DecodeAt26212Len14(), Runtime.ToString());
            CreateSetting(settings, StringTable.DecodeAt15790Len32(), BenchmarkRunId);
            CreateSetting(settings, StringTable.DecodeAt8056Len26(), SystemInfoId);
            // The install ID is not a planner setting; it is read from Identifier each time a
            // definition is built.
            CreateSetting(settings, StringTable.DecodeAt960Len20(), Minotec.BenchmarkUtility.Identifier.InstallId);
            CreateSetting(settings, StringTable.DecodeAt24890Len22(), VerboseLog ? StringTable.TrueText() : StringTable.DecodeAt100Len2());
            CreateSetting(settings, StringTable.DecodeAt34824Len24(), BufferedLog ? StringTable.TrueText() : StringTable.DecodeAt100Len2());
            CreateSetting(settings, StringTable.DecodeAt34400Len34(), WorkloadFileLog ? StringTable.TrueText() : StringTable.DecodeAt100Len2());

            XElement addSettings = new XElement(StringTable.SuiteTag());
            addSettings.Add(settings);
            // Wrapping the settings in a suite element gives MergeNode the same shape as a suite
            // definition. A suite file that sets one of these keys to a different value makes this
            // merge throw.
            MergeNode(benchmarkDefinition, addSettings);
        }

        void CheckSettingsAreSame(XElement a, XElement b)
        {
            // Compares the full serialized XML text, so any difference in content, attributes or
            // child order counts as a conflict. The message names only the element, not its key.
            if (a.ToString() != b.ToString())
            {
                throw new Exception(StringTable.DecodeAt34050Len16() + a.Name + StringTable.DecodeAt33700Len34());
            }
        }

        void RemoveDisabledSets(XElement definitions)
        {
            // The children are copied to a list first because removing nodes while enumerating
            // Elements() would disturb the live enumeration. The sets container must exist: the
            // empty-suite and multi-suite paths add it, while a single suite depends on its own
            // definition having one.
            List<XElement> list = new List<XElement>(definitions.Element(StringTable.DecodeAt16448Len8()).Elements());
            foreach (XElement setNode in list)
            {
                string set = setNode.Element(StringTable.DecodeAt10690Len8()).Value;
                // Only sets explicitly switched off are removed; unknown names and enabled sets
                // stay.
                if (m_SetEnable.ContainsKey(set) && m_SetEnable[set] == false)
                {
                    setNode.Remove();
                }
            }
        }


        #endregion
    }
}
