/*
 * Wraps the persisted user settings in one shared object that the rest of the client reads and
 * binds to. Each property reads or writes the matching Settings.Default value directly, with no
 * cached copy. Change notifications flow the other way: Settings.Default raises PropertyChanged on
 * a write, and OnSettingsPropertyChanged forwards it through this object's own event, adding a
 * second notice for some groups. Writes stay in memory until Save is called, and Reset restores
 * defaults and then sets AutoSubmit per edition.
 */
using System.ComponentModel;
using Minotec.BenchmarkUtility;
using BenchmarkClient;

namespace Minotec.PCMark7.PCMarkEssence {
    public class Options : INotifyPropertyChanged {
        #region Construction

        /// <summary>
        /// Private, so code outside the class goes through default_. The handler is subscribed here
        /// once and never removed, so it stays attached as long as Settings.Default holds it.
        /// </summary>
        private Options() {
            Properties.Settings.Default.PropertyChanged += OnSettingsPropertyChanged;
        }

        /// <summary>
        /// Created during type initialisation, so the settings subscription exists before any
        /// caller can reach Default.
        /// </summary>
        private static Options default_ = new Options();

        #endregion

        public static Options Default {
            get {
                return default_;
            }
        }

        #region Public properties

        /// <summary>
        /// Passes straight through to Settings.Default, as do the other simple options below. The
        /// notification for a write arrives through OnSettingsPropertyChanged rather than from the
        /// setter itself.
        /// </summary>
        public bool SystemInfo {
            get {
                return Properties.Settings.Default.SystemInfo;
            }
            set {
                Properties.Settings.Default.SystemInfo = value;
            }
        }

        public bool SystemInfoMonitoring {
            get {
                return Properties.Settings.Default.SystemInfoMonitoring;
            }
            set {
                Properties.Settings.Default.SystemInfoMonitoring = value;
            }
        }

        /// <summary>
        /// No range check here; whatever int is written is stored as is.
        /// </summary>
        public int SystemInfoMonitoringInterval {
            get {
                return Properties.Settings.Default.SystemInfoMonitoringInterval;
            }
            set {
                Properties.Settings.Default.SystemInfoMonitoringInterval = value;
            }
        }

        public bool SystemManager {
            get {
                return Properties.Settings.Default.SystemManager;
            }
            set {
                Properties.Settings.Default.SystemManager = value;
            }
        }

        public bool AutoSubmit {
            get {
                return Properties.Settings.Default.AutoSubmit;
            }
            set {
                Properties.Settings.Default.AutoSubmit = value;
            }
        }

        public bool AutoSave {
            get {
                return Properties.Settings.Default.AutoSave;
            }
            set {
                Properties.Settings.Default.AutoSave = value;
            }
        }

        public string DefaultSavePath {
            get {
                // An empty stored path means the PathHelper.DefaultSavePath is used, so the stored
                // value can stay empty while callers still get a real path. EnsureDirExists is
                // called on every read, not only when the path is set.
                string path = Properties.Settings.Default.DefaultSavePath != "" ? Properties.Settings.Default.DefaultSavePath : PathHelper.DefaultSavePath();
                PathHelper.EnsureDirExists(path);
                return path;
            }
            set {
                Properties.Settings.Default.DefaultSavePath = value;
                // The value is stored before EnsureDirExists runs, so if that call throws, the new
                // path is already in the settings.
                PathHelper.EnsureDirExists(value);
            }
        }

        /// <summary>
        /// Goes through the setter, so the computed default path itself is stored instead of an
        /// empty string, and EnsureDirExists is called for it.
        /// </summary>
        public void ResetDefaultSavePath() {
            DefaultSavePath = PathHelper.DefaultSavePath();
        }

        public ServerChoice Server {
            get {
                // A plain cast with no check, so a stored number that matches no ServerChoice
                // member comes back as that number typed as ServerChoice.
                return (ServerChoice)Properties.Settings.Default.Server;
            }
            set {
                Properties.Settings.Default.Server = (int)value;
            }
        }

        /// <summary>
        /// Same storage as Server, for callers that work with the raw int; a write through either
        /// one raises the same Server notifications.
        /// </summary>
        public int ServerInt {
            get {
                return Properties.Settings.Default.Server;
            }
            set {
                Properties.Settings.Default.Server = value;
            }
        }

        public bool Online {
            get {
                return Properties.Settings.Default.Online;
            }
            set {
                Properties.Settings.Default.Online = value;
            }
        }

        public bool UpdateCheckDebugging {
            get {
                return Properties.Settings.Default.UpdateCheckDebugging;
            }
            set {
                Properties.Settings.Default.UpdateCheckDebugging = value;
            }
        }

        public bool VerboseLog {
            get {
                return Properties.Settings.Default.VerboseLog;
            }
            set {
                Properties.Settings.Default.VerboseLog = value;
            }
        }

        public bool FileLog {
            get {
                return Properties.Settings.Default.FileLog;
            }
            set {
                Properties.Settings.Default.FileLog = value;
            }
        }

        public bool WorkloadFileLog {
            get {
                return Properties.Settings.Default.WorkloadFileLog;
            }
            set {
                Properties.Settings.Default.WorkloadFileLog = value;
            }
        }

        public bool BufferedFileLog {
            get {
                return Properties.Settings.Default.BufferedFileLog;
            }
            set {
                Properties.Settings.Default.BufferedFileLog = value;
            }
        }

        public bool ResultLog {
            get {
                return Properties.Settings.Default.ResultLog;
            }
            set {
                Properties.Settings.Default.ResultLog = value;
            }
        }

        public bool MaximumLog {
            get {
                // True only when all five log settings match the maximum pattern: result, verbose,
                // workload and file logging on, and buffering off.
                return ResultLog && VerboseLog && !BufferedFileLog && WorkloadFileLog && FileLog;
            }
            // Writing true sets exactly that pattern, so the getter then returns true. Writing
            // false keeps ResultLog and FileLog on but turns verbose and workload logging off and
            // buffering on, so the getter returns false. Each of the five writes raises its own
            // pair of notifications.
            set {
                ResultLog = true;
                VerboseLog = value;
                BufferedFileLog = !value;
                WorkloadFileLog = value;
                FileLog = true;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Persists the current values through Settings.Default; without this call, changes last
        /// only for the running process.
        /// </summary>
        public void Save() {
            Properties.Settings.Default.Save();
        }

        public void Reset(LicenseManager.ProductEdition edition) {
            // Defaults are restored first so that the edition rule below overrides the restored
            // AutoSubmit default, which is True.
            Properties.Settings.Default.Reset();

            // Basic and Advanced turn AutoSubmit on, Professional and Developer turn it off; any
            // other edition value leaves it at the restored default.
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
        #endregion

        #region Private methods

        protected void OnPropertyChanged(string property) {            
            // Copies the handler to a local so an unsubscribe between the null check and the call
            // cannot leave a null delegate to invoke.
            var h = PropertyChanged;
            if (h != null)
            {
                h(this, new PropertyChangedEventArgs(property)); 
            }  
        }

        protected void OnSettingsPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Every settings change is forwarded under its own name. A Server change, or a change
            // to any of the five log flags, also raises one more notification named by
            // StringTable: one name for Server and another for the log group.
            switch(e.PropertyName) {
                case "Server":
                    OnPropertyChanged(e.PropertyName);
                    OnPropertyChanged(StringTable.DecodeAt32064Len18());
                    break;
                case "ResultLog":
                case "VerboseLog":
                case "BufferedFileLog":
                case "WorkloadFileLog":
                case "FileLog":
                    OnPropertyChanged(e.PropertyName);
                    OnPropertyChanged(StringTable.DecodeAt31946Len20());
                    break;
                default:
                    OnPropertyChanged(e.PropertyName);
                    break;
            }
        }

        #endregion  
                

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
