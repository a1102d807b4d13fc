/*
 * Typed access to the client's user-scoped settings, reached through one shared instance, Default.
 * Each property reads or writes the base class indexer under a key equal to its own name, casting
 * the stored object back to bool, int or string. The DefaultSettingValue attribute gives the text
 * used when no stored value exists. Options wraps every property here and listens to the
 * PropertyChanged event that the base class raises on each write.
 */
namespace Minotec.PCMark7.PCMarkEssence.Properties {
    
    
    /// <summary>
    /// Sealed and internal, so only code in this assembly can reach these settings.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so the base class serialises access from several
        /// threads; the wrapper is built once, during type initialisation.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Default True. The getter and setter of each property use the same key string, and that
        /// string must match a setting defined on this class, or the indexer fails at run time.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SystemInfo {
            get {
                return ((bool)(this["SystemInfo"]));
            }
            set {
                this["SystemInfo"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SystemManager {
            get {
                return ((bool)(this["SystemManager"]));
            }
            set {
                this["SystemManager"] = value;
            }
        }

        /// <summary>
        /// Default True here, but Options.Reset overrides it for the four editions it lists, so
        /// after a reset this default only survives for other edition values.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AutoSubmit {
            get {
                return ((bool)(this["AutoSubmit"]));
            }
            set {
                this["AutoSubmit"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoSave {
            get {
                return ((bool)(this["AutoSave"]));
            }
            set {
                this["AutoSave"] = value;
            }
        }

        /// <summary>
        /// Default is the empty string, which Options.DefaultSavePath treats as a request for the
        /// PathHelper default path.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultSavePath {
            get {
                return ((string)(this["DefaultSavePath"]));
            }
            set {
                this["DefaultSavePath"] = value;
            }
        }

        /// <summary>
        /// Default 0; Options casts this int to ServerChoice without checking it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Server {
            get {
                return ((int)(this["Server"]));
            }
            set {
                this["Server"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Online {
            get {
                return ((bool)(this["Online"]));
            }
            set {
                this["Online"] = value;
            }
        }

        /// <summary>
        /// Default False, so monitoring is off until it is turned on.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SystemInfoMonitoring {
            get {
                return ((bool)(this["SystemInfoMonitoring"]));
            }
            set {
                this["SystemInfoMonitoring"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpdateCheckDebugging {
            get {
                return ((bool)(this["UpdateCheckDebugging"]));
            }
            set {
                this["UpdateCheckDebugging"] = value;
            }
        }

        /// <summary>
        /// Default False. Together with the defaults for FileLog (True), WorkloadFileLog (False),
        /// BufferedFileLog (True) and ResultLog (True), this makes Options.MaximumLog read false
        /// when every log setting is at its default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool VerboseLog {
            get {
                return ((bool)(this["VerboseLog"]));
            }
            set {
                this["VerboseLog"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FileLog {
            get {
                return ((bool)(this["FileLog"]));
            }
            set {
                this["FileLog"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool WorkloadFileLog {
            get {
                return ((bool)(this["WorkloadFileLog"]));
            }
            set {
                this["WorkloadFileLog"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool BufferedFileLog {
            get {
                return ((bool)(this["BufferedFileLog"]));
            }
            set {
                this["BufferedFileLog"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ResultLog {
            get {
                return ((bool)(this["ResultLog"]));
            }
            set {
                this["ResultLog"] = value;
            }
        }

        /// <summary>
        /// Default 1000. Neither this class nor Options enforces a lower or upper bound, so zero or
        /// a negative value is stored as given.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int SystemInfoMonitoringInterval {
            get {
                return ((int)(this["SystemInfoMonitoringInterval"]));
            }
            set {
                this["SystemInfoMonitoringInterval"] = value;
            }
        }
    }
}
