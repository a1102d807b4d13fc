/*
 * Builds one combined XML benchmark definition from the suites a caller picks, plus a block of run
 * settings. Callers enable built-in suite types and add custom suites, toggle sets, and set
 * properties; GetDefinition then merges every chosen suite's definition, adds the planner's
 * settings as `setting` elements, and removes the sets switched off. Each property setter for a
 * tuned value also updates one shared flag, `m_DefaultSettings`. That flag stays true only while
 * every tracked value is at its default and no custom suite is involved. Clear resets all of this
 * state, including that flag and the lazily created run id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Minotec.BenchmarkUtility;

namespace Minotec.PCMark7.PCMarkEssence
{
    public class BenchmarkPlanner
    {
        /// <summary>
        /// Static and not readonly, so an assignment here changes the value that every later Clear
        /// copies into any instance.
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
        public const long DefaultStorageIdleCompression = 10000L;
        public const int DefaultWindowXPosition = -10;
        public const int DefaultWindowYPosition = 10;
        public const int DefaultWindowXSize = 1024;
        public const int DefaultWindowYSize = 550;
        public const bool DefaultWindowLock = true;
        public const long DefaultPreWorkSleep = 5000L;
        public const long DefaultRuntime = 15000L;
        public const bool DefaultVerboseLog = false;
        public const bool DefaultBufferedLog = true;
        public const bool DefaultWorkloadFileLog = false;

        /// <summary>
        /// Custom suites added through AddSuite; GetDefinition includes every one of them without
        /// checking any enable flag.
        /// </summary>
        private List<BenchmarkSuite> m_Suites = new List<BenchmarkSuite>();
        /// <summary>
        /// Set names mapped to on/off. Only an explicit false removes a set; sets with no entry
        /// stay in the definition.
        /// </summary>
        private Dictionary<string, bool> m_EnabledSets = new Dictionary<string, bool>();
        /// <summary>
        /// Built-in suite types mapped to on/off. GetDefinition builds a suite only for entries
        /// that are true, so a type never passed to EnableSuite is left out.
        /// </summary>
        private Dictionary<BenchmarkSuite.SuiteType, bool> m_EnabledSuites = new Dictionary<BenchmarkSuite.SuiteType, bool>();

        private bool m_EnableDump = false;
        private bool m_LeaveTempFiles = false;
        private bool m_EnableStorageMarker = false;
        private bool m_EnableHardwareMfts = true;
        private long m_DebugSleep = 0;
        /// <summary>
        /// Null means not generated yet; the BenchmarkRunId getter fills it on first read.
        /// </summary>
        private string m_BenchmarkRunId = null;
        private bool m_VerboseLog = false;
        private bool m_WorkloadFileLog = false;

        private string m_Platform = DefaultPlatform;

        private string m_SecondaryStoragePath = DefaultSecondaryStoragePath;

        private string m_StorageTech = DefaultStorageTech;
        private int m_RepeatCount = DefaultRepeatCount;
        private string m_PreWorkCommandBinary = "";
        private string m_PreWorkCommandArguments = "";
        private string m_PostWorkCommandBinary = "";
        private string m_PostWorkCommandArguments = "";
        private string m_WorkloadWrapperBinary = "";
        private string m_WorkloadWrapperArguments = "";
        private long m_StorageIdleCompression = DefaultStorageIdleCompression;
        private string m_DefaultSavePath = "";

        private int m_WindowXPosition = DefaultWindowXPosition;
        private int m_WindowYPosition = DefaultWindowYPosition;
        private int m_WindowXSize = DefaultWindowXSize;
        private int m_WindowYSize = DefaultWindowYSize;
        private bool m_WindowLock = DefaultWindowLock;
        private bool m_StorageRandomData = DefaultStorageRandomData;
        private bool m_StorageBuggedWriteData = DefaultStorageBuggedWriteData;
        
        private long m_PreWorkSleep = DefaultPreWorkSleep;
        private long m_Runtime = DefaultRuntime;

        /// <summary>
        /// Latches to false. A setter ANDs in whether its new value equals the default, so a later
        /// return to the default cannot bring it back. Only Clear sets it true again.
        /// </summary>
        private bool m_DefaultSettings = true;
        private bool m_BufferedLog = DefaultBufferedLog;
        private string m_CurrentLogPath = "";
        private string m_SystemInfoId = "";


        /// <summary>
        /// Clear fills every field, so the field initialisers and the defaults that Clear applies
        /// cannot drift apart.
        /// </summary>
        public BenchmarkPlanner()
        {
            Clear();
        }

        /// <summary>
        /// Clearing `m_BenchmarkRunId` to null means the next read of BenchmarkRunId creates a new
        /// id.
        /// </summary>
        public void Clear()
        {
            m_Suites.Clear();
            m_EnabledSets.Clear();
            m_EnabledSuites.Clear();

            m_EnableDump = DefaultEnableDump;
            m_LeaveTempFiles = DefaultLeaveTempFiles;
            m_EnableStorageMarker = DefaultEnableStorageMarker;
            m_EnableHardwareMfts = DefaultEnableHardwareMfts;
            m_Platform = DefaultPlatform;

            m_SecondaryStoragePath = DefaultSecondaryStoragePath;

            m_StorageTech = DefaultStorageTech;
            m_RepeatCount = DefaultRepeatCount;
            m_PreWorkCommandBinary = "";
            m_PreWorkCommandArguments = "";
            m_PostWorkCommandBinary = "";
            m_PostWorkCommandArguments = "";
            m_DebugSleep = 0;
            m_WorkloadWrapperBinary = "";
            m_WorkloadWrapperArguments = "";
            m_StorageIdleCompression = DefaultStorageIdleCompression;
            m_DefaultSavePath = "";
            m_WindowXPosition = DefaultWindowXPosition;
            m_WindowYPosition = DefaultWindowYPosition;
            m_WindowXSize = DefaultWindowXSize;
            m_WindowYSize = DefaultWindowYSize;
            m_WindowLock = DefaultWindowLock;
            m_PreWorkSleep = DefaultPreWorkSleep;
            m_Runtime = DefaultRuntime;
            m_DefaultSettings = true;
            m_BenchmarkRunId = null;
            m_VerboseLog = DefaultVerboseLog;
            m_BufferedLog = DefaultBufferedLog;
            m_WorkloadFileLog = DefaultWorkloadFileLog;
            m_CurrentLogPath = "";
            m_SystemInfoId = "";

            m_StorageRandomData = DefaultStorageRandomData;
            m_StorageBuggedWriteData = DefaultStorageBuggedWriteData;
        }

        /// <summary>
        /// Adding any custom suite marks the settings non-default, whatever that suite contains.
        /// </summary>
        public void AddSuite(BenchmarkSuite suite)
        {
            m_DefaultSettings = false;
            m_Suites.Add(suite);
        }


        /// <summary>
        /// A later call for the same set name overwrites the earlier value.
        /// </summary>
        public void EnableSet(string set , bool enable)
        {
            m_EnabledSets[set] = enable;
        }

        /// <summary>
        /// Only the Custom type affects the default flag, and it does so even when enable is false.
        /// Other types leave the flag as it is.
        /// </summary>
        public void EnableSuite(BenchmarkSuite.SuiteType suiteType, bool enable)
        {
            if (suiteType == BenchmarkSuite.SuiteType.Custom)
            {
                // Touching the custom suite marks the settings non-default
                m_DefaultSettings = false;
            }

            m_EnabledSuites[suiteType] = enable;
        }

        /// <summary>
        /// Returns false for a type with no entry, the same as one explicitly disabled.
        /// </summary>
        public bool IsSuiteEnabled(BenchmarkSuite.SuiteType suiteType)
        {
            if (m_EnabledSuites.ContainsKey(suiteType))
            {
                return m_EnabledSuites[suiteType];
            }

            return false;
        }

        /// <summary>
        /// Adds the number of custom suites to the number of suite types that have an entry. An
        /// entry counts whether it is enabled or disabled, so two types set with EnableSuite(type,
        /// false) add 2.
        /// </summary>
        public int SuiteCount
        {
            get
            {
                return m_Suites.Count + m_EnabledSuites.Count;
            }
        }

        /// <summary>
        /// Order matters. Suites are merged first, then the planner's settings are merged into that
        /// result, so a suite setting with the same name must match exactly or the merge throws.
        /// Sets are removed last, and that step needs a `sets` element in the merged definition.
        /// </summary>
        public XElement GetDefinition()
        {
            // Even the core suites will have to turned on explicitly to avoid accidental definitions
            List<BenchmarkSuite> enabledSuites = new List<BenchmarkSuite>();
            // Each enabled type gets a fresh BenchmarkSuite built from the type alone.
            foreach (BenchmarkSuite.SuiteType suiteType in m_EnabledSuites.Keys)
            {
                if (m_EnabledSuites[suiteType])
                {
                    enabledSuites.Add(new BenchmarkSuite(suiteType));
                }
            }

            // Custom suites are always enabled
            enabledSuites.AddRange(m_Suites);

            // When no suite is enabled and none were added, this returns a minimal `benchmark`
            // element with empty `settings` and `sets`, so the later steps still find both
            // elements.
            XElement definition = CombineDefinitions(enabledSuites);
            // Appends every planner setting, including paths, window geometry, ids and log flags,
            // as a `setting` element.
            FillSettings(definition);
            RemoveDisabledSets(definition);

            return definition;
        }


        // Planner settings

        public bool EnableDump
        {
            get { return m_EnableDump; }
            set 
            {
                m_EnableDump = value;
                // Example: with the default of false, setting true makes the flag false. Setting
                // false again keeps it false, because `&=` can only clear the flag.
                m_DefaultSettings &= m_EnableDump == DefaultEnableDump;
            }
        }

        public bool LeaveTempFiles
        {
            get { return m_LeaveTempFiles; }
            set 
            {
                m_LeaveTempFiles = value;
                m_DefaultSettings &= m_LeaveTempFiles == DefaultLeaveTempFiles;
            }
        }

        public bool EnableStorageMarker
        {
            get { return m_EnableStorageMarker; }
            set
            {
                m_EnableStorageMarker = value;
                m_DefaultSettings &= m_EnableStorageMarker == DefaultEnableStorageMarker;
            }
        }

        public bool EnableHardwareMfts
        {
            get { return m_EnableHardwareMfts; }
            set 
            {
                m_EnableHardwareMfts = value;
                m_DefaultSettings &= m_EnableHardwareMfts == DefaultEnableHardwareMfts;
            }
        }

        public string Platform
        {
            get 
            {
                // The literal "auto" is resolved on every read through PlatformInfo, so the
                // definition carries a concrete platform name. The setter compares the raw value
                // with "auto", so assigning "auto" keeps the default flag.
                if (m_Platform == DefaultPlatform)
                {
                    return PlatformInfo.GetPlatformName();
                }

                return m_Platform; 
            }
            set 
            {
                m_Platform = value; 
                m_DefaultSettings &= m_Platform == DefaultPlatform;
            }
        }

        public string SecondaryStoragePath
        {
            get
            {
                // Null or empty falls back to the system drive path. The setter never touches the
                // default flag, so this path does not count as a tuned setting.
                if (m_SecondaryStoragePath == null || m_SecondaryStoragePath == "")
                {
                    return PathManager.SystemDrivePath();
                }

                return m_SecondaryStoragePath;
            }

            set
            {
                m_SecondaryStoragePath = value;
            }
        }

        public string StorageTech
        {
            get
            {
                return m_StorageTech;
            }
            set
            {
                m_StorageTech = value;
                m_DefaultSettings &= m_StorageTech == DefaultStorageTech;
            }
        }

        public int RepeatCount
        {
            get { return m_RepeatCount; }
            set 
            {
                m_RepeatCount = value;
                m_DefaultSettings &= m_RepeatCount == DefaultRepeatCount;
            }
        }

        public string PreWorkCommandBinary
        {
            get { return m_PreWorkCommandBinary; }
            set 
            {
                m_PreWorkCommandBinary = value;
                // If this has been called for anything but empty string, we are not using default settings
                m_DefaultSettings &= m_PreWorkCommandBinary == "";
            }
        }

        public string PreWorkCommandArguments
        {
            get { return m_PreWorkCommandArguments; }
            set 
            {
                m_PreWorkCommandArguments = value;
                m_DefaultSettings &= m_PreWorkCommandArguments == "";
            }
        }

        public string PostWorkCommandBinary
        {
            get { return m_PostWorkCommandBinary; }
            set 
            {
                m_PostWorkCommandBinary = value;
                m_DefaultSettings &= m_PostWorkCommandBinary == "";
            }
        }

        public string PostWorkCommandArguments
        {
            get { return m_PostWorkCommandArguments; }
            set 
            {
                m_PostWorkCommandArguments = value;
                m_DefaultSettings &= m_PostWorkCommandArguments == "";
            }
        }

        public string WorkloadWrapperBinary
        {
            get { return m_WorkloadWrapperBinary; }
            set
            {
                m_WorkloadWrapperBinary = value;

                m_DefaultSettings &= m_WorkloadWrapperBinary == "";
            }
        }

        public string WorkloadWrapperArguments
        {
            get { return m_WorkloadWrapperArguments; }
            set 
            {
                m_WorkloadWrapperArguments = value;
                m_DefaultSettings &= m_WorkloadWrapperArguments == "";
            }
        }

        public long DebugSleep
        {
            get { return m_DebugSleep; }
            set 
            {
                m_DebugSleep = value;
                m_DefaultSettings &= m_DebugSleep == DefaultDebugSleep;
            }
        }

        public long StorageIdleCompression
        {
            get { return m_StorageIdleCompression; }
            set 
            {
                m_StorageIdleCompression = value;
                m_DefaultSettings &= m_StorageIdleCompression == DefaultStorageIdleCompression;
            }
        }

        public string DefaultSavePath
        {
            get { return m_DefaultSavePath; }
            set 
            {
                m_DefaultSavePath = value;
                // Assigning the path also creates the directory through PathManager, so a setter
                // call has a side effect on the file system. This setting does not affect the
                // default flag.
                PathManager.EnsureDirExists(m_DefaultSavePath);
            }
        }

        public int WindowXPosition
        {
            get { return m_WindowXPosition; }
            set
            {
                m_WindowXPosition = value;
                m_DefaultSettings &= m_WindowXPosition == DefaultWindowXPosition;
            }
        }

        public int WindowYPosition
        {
            get { return m_WindowYPosition; }
            set
            {
                m_WindowYPosition = value;
                m_DefaultSettings &= m_WindowYPosition == DefaultWindowYPosition;
            }
        }

        public int WindowXSize
        {
            get { return m_WindowXSize; }
            set
            {
                m_WindowXSize = value;
                m_DefaultSettings &= m_WindowXSize == DefaultWindowXSize;
            }
        }

        public int WindowYSize
        {
            get { return m_WindowYSize; }
            set
            {
                m_WindowYSize = value;
                m_DefaultSettings &= m_WindowYSize == DefaultWindowYSize;
            }
        }

        public bool WindowLock
        {
            get { return m_WindowLock; }
            set
            {
                m_WindowLock = value;
                m_DefaultSettings &= m_WindowLock == DefaultWindowLock;
            }
        }

        public long PreWorkSleep
        {
            get { return m_PreWorkSleep; }
            set
            {
                m_PreWorkSleep = value;
                m_DefaultSettings &= m_PreWorkSleep == DefaultPreWorkSleep;
            }
        }

        public long Runtime
        {
            get { return m_Runtime; }
            set
            {
                m_Runtime = value;
                m_DefaultSettings &= m_Runtime == DefaultRuntime;
            }
        }

        public bool DefaultSettings
        {
            get { return m_DefaultSettings; }
        }

        public string BenchmarkRunId
        {
            get
            {
                // Generated once and cached, so every GetDefinition call made before Clear carries
                // the same `benchmark_run_id`.
                if (m_BenchmarkRunId == null)
                {
                    m_BenchmarkRunId = Identifier.RandomId;
                }

                return m_BenchmarkRunId;
            }
        }

        public bool VerboseLog
        {
            get { return m_VerboseLog; }
            // The four log and identity properties below are plain storage and never affect the
            // default flag.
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
                m_DefaultSettings &= m_StorageRandomData == DefaultStorageRandomData;
            }
        }

        public bool StorageBuggedWriteData
        {
            get { return m_StorageBuggedWriteData; }
            set
            {
                m_StorageBuggedWriteData = value;
                m_DefaultSettings &= m_StorageBuggedWriteData == DefaultStorageBuggedWriteData;
            }
        }

        /// <summary>
        /// Returns a new element built from the suites in order. The first definition is copied
        /// deep, so later merges never change the suite's own Definition. Every later definition
        /// has its settings, then its sets, merged into that copy.
        /// </summary>
        private XElement CombineDefinitions(IEnumerable<BenchmarkSuite> suites)
        {
            // Combine all defs to one big main super death star
            List<XElement> definitions = new List<XElement>();
            foreach (BenchmarkSuite suite in suites)
            {
                definitions.Add(suite.Definition);
            }


            XElement resultDef;

            // Take the first definition
            if (definitions.Count == 0)
            {
                // Create dummy definition if we ended up with nuttin'
                resultDef = new XElement("benchmark");
                resultDef.Add(new XElement("settings"));
                resultDef.Add(new XElement("sets"));
            }
            else
            {
                // The copy keeps everything from the first definition, including any children
                // other than `settings` and `sets`. Those other children are not taken from later
                // definitions.
                resultDef = new XElement(definitions[0]);
                if (definitions.Count > 1)
                {
                    // Removing the first entry stops it being merged into its own copy. Merging it
                    // again would only compare each element with itself.
                    definitions.RemoveAt(0);

                    foreach (XElement d in definitions)
                    {
                        CombineSettings(resultDef, d);
                        CombineSets(resultDef, d);
                    }
                }
            }


            return resultDef;
        }

        /// <summary>
        /// Merges `setting` elements by the text of their `name` child, and the one already in the
        /// target wins. An incoming setting whose name is new is appended. One whose name already
        /// exists must have identical XML text, or EnsureIsEqual throws. Creates an empty
        /// `settings` element in the target when it has none.
        /// </summary>
        private void CombineSettings(XElement targetDefinition , XElement sourceDefinition)
        {
            XElement settings = targetDefinition.Element("settings");

            // Take the first settings in
            if (settings == null)
            {
                settings = new XElement("settings");
                targetDefinition.Add(settings);
            }


            // Copy rest of the settings and take the ones not specified yet
            if (sourceDefinition.Element("settings") != null)
            {
                // Assumption is that there is now duplicated settings and all settings keep identical values. We just take the first one we find
                foreach (XElement sourceSetting in sourceDefinition.Element("settings").Elements())
                {
                    // Searches only the target's `settings` as it stands. Each element must have a
                    // `name` child, or reading `.Value` throws.
                    var wantedSettings = settings.Elements().Where(s => s.Element("name").Value == sourceSetting.Element("name").Value);
                    if (wantedSettings.FirstOrDefault() != null)
                    {
                        // We have settings with the same name. Anyway it is possible that both, old and new, setting have different values.
                        XElement oldSetting = wantedSettings.FirstOrDefault();
                        // Example: two suites that both set `repeat_count` to the same value pass.
                        // If the values differ, the whole GetDefinition call fails.
                        EnsureIsEqual(oldSetting, sourceSetting);
                    }
                    else
                    {
                        settings.Add(sourceSetting);
                    }
                }
            }
        }

        /// <summary>
        /// Same merge rule as CombineSettings, applied to the `sets` children. A set name already
        /// in the target must come with XML identical to the incoming set, or the merge throws; a
        /// new set name is appended.
        /// </summary>
        private void CombineSets(XElement targetDefinition, XElement sourceDefinition)
        {
            // Get destination sets
            XElement sets = targetDefinition.Element("sets");

            if (sets == null)
            {
                sets = new XElement("sets");
                targetDefinition.Add(sets);
            }


            // Copy rest of the sets 
            if (sourceDefinition.Element("sets") != null)
            {
                // Assumption is that there are no sets with same name. We just take the first one
                foreach (XElement wantedSet in sourceDefinition.Element("sets").Elements())
                {
                    string setName = wantedSet.Element("name").Value;
                   
                    // Matches on `name` only, so two different sets that share a name always end
                    // up in EnsureIsEqual.
                    var settingsWithTheSameName = sets.Elements().Where(s => s.Element("name").Value == setName);
                    if (settingsWithTheSameName.FirstOrDefault() != null)
                    {
                        // We have settings with the same name. Anyway it is possible that both, old and new, setting have different values.
                        XElement oldSetting = settingsWithTheSameName.FirstOrDefault();
                        EnsureIsEqual(oldSetting, wantedSet);
                    }
                    else
                    {
                        sets.Add(wantedSet);
                    }
                }
            }
        }

        /// <summary>
        /// Builds
        /// `&lt;setting&gt;&lt;name&gt;n&lt;/name&gt;&lt;value&gt;v&lt;/value&gt;&lt;/setting&gt;`
        /// with the value held in a CDATA section.
        /// </summary>
        private XElement NewSetting(string name_, string value_)
        {
            XElement setting = new XElement("setting");
            XElement name = new XElement("name");
            name.Value = name_;
            setting.Add(name);
            // CDATA lets paths and command arguments carry characters such as `<` or `&` as
            // written in the text. A null value_ here goes straight into the XCData constructor.
            XElement value = new XElement("value", new XCData(value_));
            setting.Add(value);

            return setting;
        }

        private void AddSetting(XElement settings, string name_, string value_)
        {
            XElement setting = NewSetting(name_, value_);
            settings.Add(setting);
            return;
        }

        /// <summary>
        /// Values are sent as strings. Booleans become "1" or "0", and numbers use ToString().
        /// </summary>
        private void FillSettings(XElement definition)
        {
            // Create new settings
            XElement settings = new XElement("settings");

            // These base paths come from PathManager on each call, not from planner state. Log and
            // save paths come from this instance.
            AddSetting(settings, "base_binary_path", PathManager.BaseBinaryPath());
            AddSetting(settings, "base_data_path", PathManager.BaseDataPath());
            AddSetting(settings, "base_temp_path", PathManager.BaseTempPath());
            AddSetting(settings, "base_log_path", this.CurrentLogPath);
            AddSetting(settings, "default_save_path", this.DefaultSavePath);
            AddSetting(settings, SettingName.SystemStoragePath, PathManager.SystemDrivePath());
            // The getter runs here, so an empty path is written out as the system drive path.
            AddSetting(settings, SettingName.SecondaryStoragePath, this.SecondaryStoragePath);


            // The getter runs here, so "auto" is written out as the platform name from
            // PlatformInfo.
            AddSetting(settings, "platform", this.Platform);
            AddSetting(settings, "enable_dump", this.EnableDump ? "1" : "0");
            AddSetting(settings, SettingName.LeaveTempFiles, this.LeaveTempFiles ? "1" : "0");
            AddSetting(settings, SettingName.EnableStorageMarker, this.EnableStorageMarker ? "1" : "0");
            AddSetting(settings, SettingName.StorageRandomData, this.StorageRandomData ? "1" : "0");
            AddSetting(settings, SettingName.StorageBuggedWriteData, this.StorageBuggedWriteData ? "1" : "0");
            AddSetting(settings, SettingName.EnableHardwareMFTs, this.EnableHardwareMfts ? "1" : "0");
            AddSetting(settings, "pre_work_command_binary", this.PreWorkCommandBinary);
            AddSetting(settings, "pre_work_command_arguments", this.PreWorkCommandArguments);
            AddSetting(settings, "post_work_command_binary", this.PostWorkCommandBinary);
            AddSetting(settings, "post_work_command_arguments", this.PostWorkCommandArguments);
            AddSetting(settings, "workload_wrapper_binary", this.WorkloadWrapperBinary);
            AddSetting(settings, "workload_wrapper_arguments", this.WorkloadWrapperArguments);
            AddSetting(settings, SettingName.StorageTech, this.StorageTech);
            AddSetting(settings, "repeat_count", this.RepeatCount.ToString());
            AddSetting(settings, "debug_sleep", this.DebugSleep.ToString());
            AddSetting(settings, SettingName.StorageIdleCompression, this.StorageIdleCompression.ToString());
            AddSetting(settings, "window_x_position", this.WindowXPosition.ToString());
            AddSetting(settings, "window_y_position", this.WindowYPosition.ToString());
            AddSetting(settings, "window_x_size", this.WindowXSize.ToString());
            AddSetting(settings, "window_y_size", this.WindowYSize.ToString());
            AddSetting(settings, "window_lock", this.WindowLock ? "1" : "0");
            AddSetting(settings, "pre_work_sleep", this.PreWorkSleep.ToString());
            AddSetting(settings, "runtime", this.Runtime.ToString());
            // The first GetDefinition call creates the run id as a side effect; later calls reuse
            // it.
            AddSetting(settings, "benchmark_run_id", this.BenchmarkRunId);
            AddSetting(settings, "systeminfo_id", this.SystemInfoId);
            AddSetting(settings, "install_id", Identifier.InstallId);
            AddSetting(settings, "verbose_log", this.VerboseLog ? "1" : "0");
            AddSetting(settings, "buffered_log", this.BufferedLog ? "1" : "0");
            AddSetting(settings, "workload_file_log", this.WorkloadFileLog ? "1" : "0");
            
            // Wrap to parent element to prevent de-xmlifying failure in LibEssence. String with a root "setting" element will be de-xmlified as CORRECT definition.

            XElement outsideSettings = new XElement("benchmark");
            // CombineSettings reads `settings` as a child of its source element, so the new
            // settings need this parent to be found.
            outsideSettings.Add(settings);

            // "Flatten" the new settings to the definition
            this.CombineSettings(definition, outsideSettings);
        }

        /// <summary>
        /// Compares the whole serialised element: name, value, any attributes, and the text layout
        /// ToString produces. Any difference throws a plain Exception naming the element.
        /// </summary>
        private void EnsureIsEqual(XElement e1, XElement e2)
		{
            if (e1.ToString() != e2.ToString())
            {
                throw new Exception("Element " + e1.Name + " value conflicts.");
            }
	    }

        private void RemoveDisabledSets(XElement definition)
        {
            // The sets are copied into a list first, so each Remove detaches an element without
            // changing the sequence being looped over.
            List<XElement> allSets = new List<XElement>(definition.Element("sets").Elements());

            foreach (XElement xSet in allSets)
            {
                string setName = xSet.Element("name").Value;
                // Sets with no entry in the map stay. Only a set with an explicit false entry is
                // removed.
                if (this.m_EnabledSets.ContainsKey(setName))
                {
                    if (!this.m_EnabledSets[setName])
                    {
                        // Remove disabled sets
                        xSet.Remove();
                    }
                }
            }
        }

    } // BenchmarkPlanner


} // namespace Minotec.PCMark7.PCMarkEssence
