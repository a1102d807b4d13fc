/*
 * Provides one shared object that forwards every option to the application's generated settings,
 * Properties.Settings.Default. The values live only in those settings; this class stores none of
 * its own. Its constructor subscribes to the settings' PropertyChanged event and raises it again
 * with itself as sender. Changes to derived options are also announced: Server also raises
 * ServerInt, and each of the five log switches also raises MaximumLog. Changes stay in memory
 * until Save is called, and Reset restores the defaults and then sets AutoSubmit by license
 * edition.
 */
#define DISABLE_PCMARKESSENCE_WARNINGS

using System.ComponentModel;
using Minotec.BenchmarkUtility;

namespace Minotec.PCMark7.PCMarkEssence
{
    public class Options : INotifyPropertyChanged
    {
        #region Singleton {
        /// <summary>
        /// Created by the static initializer before first use, so the settings subscription exists
        /// before any caller can read Default. The handler is never removed, so the instance lives
        /// as long as the settings object.
        /// </summary>
        private static Options defaultInstance = new Options();

        /// <summary>
        /// Private so that Default is the only instance and the settings event is forwarded exactly
        /// once.
        /// </summary>
        private Options() {
            Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.PropertyChanged += 
                new PropertyChangedEventHandler(SettingsPropertyChangedEventHandler);
        }

        public static Options Default
        {
            get
            {
                return defaultInstance;
            }
        }
        #endregion Singleton }

        #region General tab options {
        /// <summary>
        /// Reads and writes go straight to the generated settings. Setting a value raises the
        /// settings' PropertyChanged, which reaches this object's subscribers through
        /// SettingsPropertyChangedEventHandler.
        /// </summary>
        public bool SystemInfo
        {
            get
            {
                return global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.SystemInfo;
            }
            set
            {
                global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.SystemInfo = value;
            }
        }

        public bool SystemInfoMonitoring
        {
            get
            {
                return global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.SystemInfoMonitoring;
            }
            set
            {
                global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.SystemInfoMonitoring = value;
            }
        }

        /// <summary>
        /// Stored as given. This property does not check the range, so zero or negative numbers are
        /// passed through unchanged.
        /// </summary>
        public int SystemInfoMonitoringInterval
        {
            get
            {
                return global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.SystemInfoMonitoringInterval;
            }
            set
            {
                global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.SystemInfoMonitoringInterval = value;
            }
        }

        public bool SystemManager
        {
            get
            {
                return global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.SystemManager;
            }
            set
            {
                global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.SystemManager = value;
            }
        }

        public bool AutoSubmit
        {
            get
            {
                return global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.AutoSubmit;
            }
            set
            {
                global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.AutoSubmit = value;
            }
        }

        public bool AutoSave
        {
            get
            {
                return global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.AutoSave;
            }
            set
            {
                global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.AutoSave = value;
            }
        }

        /// <summary>
        /// An empty stored value means "use PathManager.DefaultSavePath()". The directory is
        /// created if missing on every read, so a read can touch the disk.
        /// </summary>
        public string DefaultSavePath
        {
            get
            {
                string path = global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.DefaultSavePath != "" ?
                              global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.DefaultSavePath :
                              PathManager.DefaultSavePath();
                PathManager.EnsureDirExists(path);
                return path;
            }
            // The value is stored first and its directory is created afterwards. Storing "" makes
            // later reads fall back to the default path.
            set
            {
                global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.DefaultSavePath = value;
                PathManager.EnsureDirExists(value);
            }
        }

        /// <summary>
        /// Stores the default path explicitly, so the stored value is no longer empty, and the
        /// directory is ensured by the setter.
        /// </summary>
        public void ResetDefaultSavePath()
        {
            DefaultSavePath = PathManager.DefaultSavePath();
        }
        #endregion }




        #region Advanced tab options {
        /// <summary>
        /// Casts the stored int to ServerChoice. Any int casts without error, even one that matches
        /// no named member.
        /// </summary>
        public ServerChoice Server
        {
            get
            {
                return (ServerChoice)global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.Server;
            }
            set
            {
                global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.Server = (int)value;
            }
        }

        /// <summary>
        /// The same stored int as Server. The change handler raises both names, so bindings to
        /// either one refresh.
        /// </summary>
        public int ServerInt
        {
            get
            {
                return global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.Server;
            }
            set
            {
                global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.Server = value;
            }
        }

        public bool Online
        {
            get
            {
                return global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.Online;
            }
            set
            {
                global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.Online = value;
            }
        }

        public bool UpdateCheckDebugging
        {
            get
            {
                return global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.UpdateCheckDebugging;
            }
            set
            {
                global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.UpdateCheckDebugging = value;
            }
        }

        public bool VerboseLog
        {
            get
            {
                return global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.VerboseLog;
            }
            set
            {
                global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.VerboseLog = value;
            }
        }

        public bool FileLog
        {
            get
            {
                return global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.FileLog;
            }
            set
            {
                global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.FileLog = value;
            }
        }

        public bool WorkloadFileLog
        {
            get
            {
                return global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.WorkloadFileLog;
            }
            set
            {
                global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.WorkloadFileLog = value;
            }
        }

        public bool BufferedFileLog
        {
            get
            {
                return global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.BufferedFileLog;
            }
            set
            {
                global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.BufferedFileLog = value;
            }
        }

        public bool ResultLog
        {
            get
            {
                return global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.ResultLog;
            }
            set
            {
                global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.ResultLog = value;
            }
        }

        /// <summary>
        /// Reads true only when ResultLog, VerboseLog, WorkloadFileLog and FileLog are true and
        /// BufferedFileLog is false. Assigning true sets all five that way. Assigning false still
        /// leaves ResultLog and FileLog on, but turns VerboseLog and WorkloadFileLog off and
        /// BufferedFileLog on, so the getter then reads false. Each of the five assignments raises
        /// its own change, so MaximumLog may be announced up to five times.
        /// </summary>
        public bool MaximumLog
        {
            get
            {
                return ResultLog && VerboseLog && !BufferedFileLog && WorkloadFileLog && FileLog;
            }
            set
            {
                ResultLog = true;
                VerboseLog = value;
                BufferedFileLog = !value;
                WorkloadFileLog = value;
                FileLog = true;
            }
        }
        #endregion Advanced tab }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Does nothing when no handler is attached. The sender is always this object, not the
        /// settings object.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Translates the setting name into the option names that depend on it. Setting names match
        /// the property names here one to one, so the default branch can pass the name through
        /// unchanged.
        /// </summary>
        protected void SettingsPropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Server and ServerInt read the same stored value, so both are announced.
                case "Server":
                    OnPropertyChanged(e.PropertyName);
                    OnPropertyChanged("ServerInt");
                    break;
                // Each of the five switches read by MaximumLog re-announces MaximumLog after its
                // own name.
                case "ResultLog":
                    OnPropertyChanged(e.PropertyName);
                    OnPropertyChanged("MaximumLog");
                    break;
                case "VerboseLog":
                    OnPropertyChanged(e.PropertyName);
                    OnPropertyChanged("MaximumLog");
                    break;
                case "BufferedFileLog":
                    OnPropertyChanged(e.PropertyName);
                    OnPropertyChanged("MaximumLog");
                    break;
                case "WorkloadFileLog":
                    OnPropertyChanged(e.PropertyName);
                    OnPropertyChanged("MaximumLog");
                    break;
                case "FileLog":
                    OnPropertyChanged(e.PropertyName);
                    OnPropertyChanged("MaximumLog");
                    break;
                // Any other setting is forwarded under its own name, which is also this class's
                // property name.
                default:
                    OnPropertyChanged(e.PropertyName);
                    break;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Persists every current setting value, including changes made directly through
        /// Properties.Settings.Default.
        /// </summary>
        public void Save()
        {
            global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.Save();
        }


        /// <summary>
        /// Restores the settings defaults and then overwrites only AutoSubmit: true for Basic and
        /// Advanced, false for Professional and Developer. Any other edition value keeps the
        /// default AutoSubmit. The assignment raises its own change notification.
        /// </summary>
        public void Reset(LicenseManager.ProductEdition edition)
        {
            global::Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.Reset();

            switch (edition)
            {
                case LicenseManager.ProductEdition.Basic:
                    AutoSubmit = true;
                    break;
                case LicenseManager.ProductEdition.Advanced:
                    AutoSubmit = true;
                    break;
                case LicenseManager.ProductEdition.Professional:
                    AutoSubmit = false;
                    break;
                case LicenseManager.ProductEdition.Developer:
                    AutoSubmit = false;
                    break;
            }
        }
    }
}
