/*
 * Runs the updater as a state machine over one shared object, where the caller's thread and worker
 * threads exchange the screen state, the cancellation source, the update list and the queue of
 * pending installs under one lock. CheckUpdates and StartDownload each begin with NewRun, which
 * issues a fresh token and empties the queue; ProcessPendingInstalls keeps the current token and
 * queue. Every step runs inside Work, which turns the failures it knows into Stop, an error event
 * and ExitCheckForUpdates. CheckUpdates runs on the caller's thread, while StartDownload and
 * ProcessPendingInstalls start a background worker that drains the queue through InstallPending.
 * Property and state notifications are raised on whichever thread makes the change, so during
 * downloads and installs they come from the worker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using NGApplicationManager;
using NGCheckForUpdates.UpdateFIrmware;
using NGSolutionGlobals;

namespace NGCheckForUpdates
{
    /// <summary>
    /// The binder of the updater (NGDialogs.CheckForUpdates), driven by its CONTINUE button. In the
    /// Introduction state CheckUpdates reads the manifest of the update service that appconfig names
    /// and compares it with the installed plug-ins and the application's version, narrowed by the
    /// CheckForUpdatesInfo; the state becomes Download (updates found) or NoUpdates. StartDownload
    /// then downloads the packages on a worker (state Install), installs the plug-ins into the plug-in
    /// folder, stages the application and asks for a restart (restartRequired); the state becomes
    /// Finish. Both tracks, the plug-ins and the application ("Utility"), show their download and
    /// install progress in the bound properties. A service that cannot be reached raises
    /// CheckForUpdatesError, a bad answer CheckForUpdatesWebServiceError, a failed install
    /// CheckForUpdatesInstallError; from the worker when it runs. ExitCheckForUpdates tells that the
    /// work has ended: finished, failed, cancelled or nothing to update.
    /// It holds no WPF value: the control turns the *Visible flags into Visibility.
    /// </summary>
    public class CheckForUpdatesData : INotifyPropertyChanged
    {
        #region Members
        /// <summary>
        /// Path in appconfig read through GetSettingNode; its text goes to
        /// UpdateService.ManifestAddress to build the manifest's address.
        /// </summary>
        private const string AddressSetting = "/appconfig/settings/updates/address";
        /// <summary>
        /// Folder the plug-in packages are installed into, passed to PlugInPackageInstaller.Install
        /// for each plug-in.
        /// </summary>
        private const string PluginFolderSetting = "/appconfig/settings/plugins/location";
        /// <summary>
        /// Folder WriteActivityReport writes its CSV files into; it is created when missing.
        /// </summary>
        private const string ActivityReportSetting = "/appconfig/settings/folder/activity-report/location";
        /// <summary>
        /// Subfolder of the staging folder that holds the packages of one download run; it is
        /// deleted and created again when a run starts and deleted once every install has finished.
        /// </summary>
        private const string DownloadFolderName = "downloads";

        /// <summary>
        /// Guards the state touched from both the caller's thread and the workers: the screen
        /// state, the cancellation source, the update list, the pending queue and the installing
        /// and pause flags.
        /// </summary>
        private readonly object _Lock = new object();
        /// <summary>
        /// When null, IsAskedFor accepts every plug-in entry of the manifest.
        /// </summary>
        private CheckForUpdatesInfo _Info;
        private Resources _Resources;
        private PlugInStore _PlugInStore;
        private Version _ApplicationVersion;
        /// <summary>
        /// Changed only through SetScreenState, which also raises the change of each *Visible flag.
        /// </summary>
        private GlobalEnumerations.CheckForUpdatesScreenState _ScreenState = GlobalEnumerations.CheckForUpdatesScreenState.Introduction;
        /// <summary>
        /// Replaced by NewRun for each step; workers keep the token they were given, so cancelling
        /// affects only the step that owns the current source. The initial source lets a cancel
        /// before any step find one.
        /// </summary>
        private CancellationTokenSource _Cancel = new CancellationTokenSource();
        /// <summary>
        /// Replaced as a whole by CheckUpdates; the download and install steps then change the
        /// items in place, setting PackageFile and Result.
        /// </summary>
        private List<UpdateItem> _Updates = new List<UpdateItem>();
        /// <summary>
        /// Downloaded items waiting to be installed, queued plug-ins first and the application
        /// last; emptied by InstallPending, Stop and NewRun.
        /// </summary>
        private Queue<UpdateItem> _PendingInstalls = new Queue<UpdateItem>();
        /// <summary>
        /// Count of the plug-ins of the current run, against which _PlugInsInstalled gives the
        /// install percentage: with 3 to install, the second one done gives 66.7.
        /// </summary>
        private int _PlugInsToInstall;
        private int _PlugInsInstalled;
        /// <summary>
        /// True while a worker drains the queue; ProcessPendingInstalls will not start another
        /// worker while it is set, and CancelCheckForUpdates uses it to tell whether a worker will
        /// report the end.
        /// </summary>
        private bool _Installing;
        private bool _PauseInstall;
        private bool _CheckForUpdatesInProgress;
        private bool _restartRequired;
        private string _CheckResultMessage = string.Empty;

        /// <summary>
        /// The four percentages run from 0 to 100: plug-in download, application download, plug-in
        /// install and application install; the Status and ProgMsg strings below follow the same
        /// four tracks.
        /// </summary>
        private double _PlugInPercentageComplete;
        private double _UtilityPercentageComplete;
        private double _InstallPlugInPercentageComplete;
        private double _InstallUtilityPercentageComplete;
        private string _PlugInPercentageCompleteStatus = string.Empty;
        private string _UtilityPercentageCompleteStatus = string.Empty;
        private string _InstallPlugInPercentageCompleteStatus = string.Empty;
        private string _InstallUtilityPercentageCompleteStatus = string.Empty;
        private string _PlugInPercentageCompleteProgMsg = string.Empty;
        private string _UtilityPercentageCompleteProgMsg = string.Empty;
        private string _InstallPlugInPercentageCompleteProgMsg = string.Empty;
        private string _InstallUtilityPercentageCompleteProgMsg = string.Empty;
        #endregion

        /// <summary>
        /// An updater over the manager's settings and plug-in store, for the running application.
        /// A null info checks everything.
        /// </summary>
        public CheckForUpdatesData(CheckForUpdatesInfo info)
            : this(info, ApplicationManager.GetManager().Resources, ApplicationManager.GetManager().PlugInStore, Assembly.GetEntryAssembly().GetName().Version)
        {
        }

        /// <summary>
        /// An updater over the settings and plug-in store given, for an application of the version
        /// given.
        /// </summary>
        public CheckForUpdatesData(CheckForUpdatesInfo info, Resources resources, PlugInStore plugInStore, Version applicationVersion)
        {
            this._Info = info;
            this._Resources = resources;
            this._PlugInStore = plugInStore;
            // Compared with the manifest's application version in Compare; the first constructor
            // passes the entry assembly's version.
            this._ApplicationVersion = applicationVersion;
        }

        #region Events
        /// <summary>
        /// Raised synchronously on the thread that sets the property, which is a worker during
        /// download and install.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The work has ended: finished, failed, cancelled, or the check found nothing to update.
        /// </summary>
        public event EventHandler ExitCheckForUpdates;

        /// <summary>
        /// The update service cannot be reached.
        /// </summary>
        public event EventHandler CheckForUpdatesError;

        /// <summary>
        /// The update service answered with an error or a manifest that cannot be read.
        /// </summary>
        public event EventHandler CheckForUpdatesWebServiceError;

        /// <summary>
        /// A package could not be installed or staged.
        /// </summary>
        public event EventHandler CheckForUpdatesInstallError;
        #endregion

        #region Properties
        /// <summary>
        /// The updates the last check found, with what became of each.
        /// </summary>
        public List<UpdateItem> Updates
        {
            get
            {
                lock (this._Lock)
                {
                    // A copy taken under the lock, so callers can enumerate it while a check
                    // replaces the list; the items are shared, so their Result can still change.
                    return new List<UpdateItem>(this._Updates);
                }
            }
        }

        /// <summary>
        /// What the check found, for the step after it.
        /// </summary>
        public string CheckResultMessage
        {
            get { return this._CheckResultMessage; }
            // Set by CheckUpdates after a successful check, with the text ResultMessage builds.
            set { this._CheckResultMessage = value; this.OnPropertyChanged("CheckResultMessage"); }
        }

        /// <summary>
        /// While true, installs wait (pending) until ProcessPendingInstalls; downloads go on.
        /// </summary>
        public bool PauseInstall
        {
            get { lock (this._Lock) { return this._PauseInstall; } }
            // Clearing the flag does not resume waiting installs on its own;
            // ProcessPendingInstalls has to be called afterwards.
            set { lock (this._Lock) { this._PauseInstall = value; } }
        }

        /// <summary>
        /// True while a check, download or install runs or waits.
        /// </summary>
        public bool CheckForUpdatesInProgress
        {
            // Set true by NewRun and false when a check ends, when the installs finish or in Stop;
            // it raises no change notification.
            get { return this._CheckForUpdatesInProgress; }
            set { this._CheckForUpdatesInProgress = value; }
        }

        /// <summary>
        /// True once an application was staged: it starts when the application restarts.
        /// </summary>
        public bool restartRequired
        {
            // This class only sets it to true, right after Stage has succeeded.
            get { return this._restartRequired; }
            set { this._restartRequired = value; }
        }
        #endregion

        #region Steps and buttons shown
        /// <summary>
        /// All eight flags are derived from the screen state: Introduction shows Introduction,
        /// Close and Continue; Download shows Start, Cancel and Continue; NoUpdates shows Start,
        /// Close and Report; Install shows Progress and Cancel; Finish shows Progress, Report and
        /// Finish.
        /// </summary>
        public bool IntroductionVisible
        {
            get { return this.StateIs(GlobalEnumerations.CheckForUpdatesScreenState.Introduction); }
        }

        /// <summary>
        /// The step that tells what the check found
        /// </summary>
        public bool StartVisible
        {
            get { return this.StateIs(GlobalEnumerations.CheckForUpdatesScreenState.Download, GlobalEnumerations.CheckForUpdatesScreenState.NoUpdates); }
        }

        /// <summary>
        /// The download and install steps
        /// </summary>
        public bool ProgressVisible
        {
            get { return this.StateIs(GlobalEnumerations.CheckForUpdatesScreenState.Install, GlobalEnumerations.CheckForUpdatesScreenState.Finish); }
        }

        /// <summary>
        /// Shown in Download, before any work runs, and in Install, while the worker downloads or
        /// installs.
        /// </summary>
        public bool CancelVisible
        {
            get { return this.StateIs(GlobalEnumerations.CheckForUpdatesScreenState.Download, GlobalEnumerations.CheckForUpdatesScreenState.Install); }
        }

        public bool CloseVisible
        {
            get { return this.StateIs(GlobalEnumerations.CheckForUpdatesScreenState.Introduction, GlobalEnumerations.CheckForUpdatesScreenState.NoUpdates); }
        }

        public bool ContinueVisible
        {
            get { return this.StateIs(GlobalEnumerations.CheckForUpdatesScreenState.Introduction, GlobalEnumerations.CheckForUpdatesScreenState.Download); }
        }

        /// <summary>
        /// Shown once there is something to report: after a check that found nothing, or after
        /// Finish.
        /// </summary>
        public bool ReportVisible
        {
            get { return this.StateIs(GlobalEnumerations.CheckForUpdatesScreenState.NoUpdates, GlobalEnumerations.CheckForUpdatesScreenState.Finish); }
        }

        public bool FinishVisible
        {
            get { return this.StateIs(GlobalEnumerations.CheckForUpdatesScreenState.Finish); }
        }
        #endregion

        #region Progress
        /// <summary>
        /// Download percentage of the plug-in track, set by SetDownloadProgress from the worker.
        /// </summary>
        public double PlugInPercentageComplete
        {
            get { return this._PlugInPercentageComplete; }
            set { this._PlugInPercentageComplete = value; this.OnPropertyChanged("PlugInPercentageComplete"); }
        }

        public double UtilityPercentageComplete
        {
            get { return this._UtilityPercentageComplete; }
            set { this._UtilityPercentageComplete = value; this.OnPropertyChanged("UtilityPercentageComplete"); }
        }

        /// <summary>
        /// Set by Install as plug-ins installed over plug-ins to install, times 100.
        /// </summary>
        public double InstallPlugInPercentageComplete
        {
            get { return this._InstallPlugInPercentageComplete; }
            set { this._InstallPlugInPercentageComplete = value; this.OnPropertyChanged("InstallPlugInPercentageComplete"); }
        }

        /// <summary>
        /// Stays 0 until the application has been staged, then jumps straight to 100.
        /// </summary>
        public double InstallUtilityPercentageComplete
        {
            get { return this._InstallUtilityPercentageComplete; }
            set { this._InstallUtilityPercentageComplete = value; this.OnPropertyChanged("InstallUtilityPercentageComplete"); }
        }

        public string PlugInPercentageCompleteStatus
        {
            get { return this._PlugInPercentageCompleteStatus; }
            set { this._PlugInPercentageCompleteStatus = value; this.OnPropertyChanged("PlugInPercentageCompleteStatus"); }
        }

        public string UtilityPercentageCompleteStatus
        {
            get { return this._UtilityPercentageCompleteStatus; }
            set { this._UtilityPercentageCompleteStatus = value; this.OnPropertyChanged("UtilityPercentageCompleteStatus"); }
        }

        public string InstallPlugInPercentageCompleteStatus
        {
            get { return this._InstallPlugInPercentageCompleteStatus; }
            set { this._InstallPlugInPercentageCompleteStatus = value; this.OnPropertyChanged("InstallPlugInPercentageCompleteStatus"); }
        }

        public string InstallUtilityPercentageCompleteStatus
        {
            get { return this._InstallUtilityPercentageCompleteStatus; }
            set { this._InstallUtilityPercentageCompleteStatus = value; this.OnPropertyChanged("InstallUtilityPercentageCompleteStatus"); }
        }

        /// <summary>
        /// Byte count of the running download, such as "12 KB of 340 KB", or the final "n of n
        /// downloaded".
        /// </summary>
        public string PlugInPercentageCompleteProgMsg
        {
            get { return this._PlugInPercentageCompleteProgMsg; }
            set { this._PlugInPercentageCompleteProgMsg = value; this.OnPropertyChanged("PlugInPercentageCompleteProgMsg"); }
        }

        public string UtilityPercentageCompleteProgMsg
        {
            get { return this._UtilityPercentageCompleteProgMsg; }
            set { this._UtilityPercentageCompleteProgMsg = value; this.OnPropertyChanged("UtilityPercentageCompleteProgMsg"); }
        }

        public string InstallPlugInPercentageCompleteProgMsg
        {
            get { return this._InstallPlugInPercentageCompleteProgMsg; }
            set { this._InstallPlugInPercentageCompleteProgMsg = value; this.OnPropertyChanged("InstallPlugInPercentageCompleteProgMsg"); }
        }

        public string InstallUtilityPercentageCompleteProgMsg
        {
            get { return this._InstallUtilityPercentageCompleteProgMsg; }
            set { this._InstallUtilityPercentageCompleteProgMsg = value; this.OnPropertyChanged("InstallUtilityPercentageCompleteProgMsg"); }
        }
        #endregion

        #region Public Methods
        public GlobalEnumerations.CheckForUpdatesScreenState GetScreenState()
        {
            // Read under the lock because workers change the state through SetScreenState.
            lock (this._Lock)
            {
                return this._ScreenState;
            }
        }

        /// <summary>
        /// Reads the manifest and compares it with what is installed; returns when done. The state
        /// becomes Download when there are updates, NoUpdates when there are none; on a failure the
        /// error event is raised and the state stays.
        /// </summary>
        public void CheckUpdates()
        {
            // Begins the step with a fresh token and an empty queue, and marks the updater busy.
            CancellationToken token = this.NewRun();
            // Work runs the delegate on the caller's thread, so this call blocks until the
            // manifest has been read and compared.
            this.Work(delegate
            {
                Uri address = UpdateService.ManifestAddress(this._Resources.GetSettingNode(AddressSetting));
                // The token lets a cancel from another thread stop fetching the manifest.
                UpdateManifest manifest = UpdateManifest.Parse(UpdateService.GetText(address, token), address);
                List<UpdateItem> updates = this.Compare(manifest);
                lock (this._Lock)
                {
                    // Replaces the list under the lock so a concurrent Updates read gets either
                    // the old list or the new one whole.
                    this._Updates = updates;
                }
                this.CheckResultMessage = ResultMessage(updates);
                this.CheckForUpdatesInProgress = false;
                // With updates the state waits in Download for StartDownload; with none the work
                // is over, so ExitCheckForUpdates is raised here.
                if (updates.Count > 0)
                {
                    this.SetScreenState(GlobalEnumerations.CheckForUpdatesScreenState.Download);
                }
                else
                {
                    this.SetScreenState(GlobalEnumerations.CheckForUpdatesScreenState.NoUpdates);
                    this.Raise(this.ExitCheckForUpdates);
                }
            });
        }

        /// <summary>
        /// Starts downloading and installing what the check found, on a worker, and returns at
        /// once. The state is Install until everything is installed, then Finish.
        /// </summary>
        public void StartDownload()
        {
            // A fresh token, so a cancel of the check before it does not stop this run.
            CancellationToken token = this.NewRun();
            // Set on the caller's thread before the worker starts, so the progress step shows at
            // once.
            this.SetScreenState(GlobalEnumerations.CheckForUpdatesScreenState.Install);
            // Work runs inside the worker, so the failures it knows become events there instead of
            // leaving the thread.
            Thread worker = new Thread(delegate() { this.Work(delegate { this.DownloadAndInstall(token); }); });
            // A background thread does not keep the process alive when the application exits.
            worker.IsBackground = true;
            worker.Name = "Check for updates";
            worker.Start();
        }

        /// <summary>
        /// Installs, on a worker, what waited while PauseInstall was set; nothing when the installs are
        /// still paused, already running, cancelled or none wait.
        /// </summary>
        public void ProcessPendingInstalls()
        {
            CancellationToken token;
            lock (this._Lock)
            {
                // Returns when a worker already drains the queue, installs are still paused,
                // nothing waits or the run was cancelled.
                if (this._Installing || this._PauseInstall || this._PendingInstalls.Count == 0 || this._Cancel.IsCancellationRequested)
                {
                    return;
                }
                // Set inside the same lock as the check, so two calls cannot both start a worker.
                this._Installing = true;
                // Keeps the run's current token, so a cancel of this run also stops these
                // installs.
                token = this._Cancel.Token;
            }
            Thread worker = new Thread(delegate() { this.Work(delegate { this.InstallPending(token); }); });
            worker.IsBackground = true;
            worker.Name = "Check for updates";
            worker.Start();
        }

        /// <summary>
        /// Stops the work that runs or waits; the state stays, so a later step can start.
        /// </summary>
        public void CancelCheckForUpdates()
        {
            bool waiting;
            lock (this._Lock)
            {
                // A worker that runs sees the token and ends through Work, which raises
                // ExitCheckForUpdates.
                this._Cancel.Cancel();
                // Installs that wait while paused have no worker to see the token, so this method
                // has to end them itself.
                waiting = !this._Installing && this._PendingInstalls.Count > 0;
            }
            if (waiting)
            {
                // When nothing runs and nothing waits, no event is raised.
                this.Stop("Cancelled");
                this.Raise(this.ExitCheckForUpdates);
            }
        }

        /// <summary>
        /// Writes the activity report and opens it.
        /// </summary>
        public void ShowActivityReport()
        {
            string file = this.WriteActivityReport();
            ProcessStartInfo start = new ProcessStartInfo(file);
            // The shell opens the file with the program associated with .csv files.
            start.UseShellExecute = true;
            Process.Start(start);
        }

        /// <summary>
        /// Writes what the check found and what became of each update, as CSV, into the
        /// activity-report folder, and returns the file's path.
        /// </summary>
        public string WriteActivityReport()
        {
            string folder = this._Resources.GetSettingNode(ActivityReportSetting);
            // Creates the missing folders and does nothing when the folder exists.
            Directory.CreateDirectory(folder);
            DateTime now = DateTime.Now;
            // The date uses dots and the time hyphens, since colons cannot appear in a Windows
            // file name.
            string file = Path.Combine(folder, "Updates activity_" + now.ToString("yyyy.MM.dd") + "_" + now.ToString("HH-mm-ss") + ".csv");

            StringBuilder report = new StringBuilder();
            report.AppendLine("Update,Name,Installed version,Offered version,Result");
            // Rows follow the order of Compare: plug-ins in manifest order, then the application.
            foreach (UpdateItem item in this.Updates)
            {
                // Any kind other than the two plug-in kinds is written as "Application".
                string kind = item.Kind == UpdateItem.UpdateKinds.NewPlugIn ? "New plug-in" : (item.Kind == UpdateItem.UpdateKinds.UpdatedPlugIn ? "Updated plug-in" : "Application");
                report.AppendLine(Csv(kind) + "," + Csv(item.Name) + "," + Csv(item.InstalledVersion) + "," + Csv(item.OfferedVersion) + "," + Csv(item.Result));
            }
            File.WriteAllText(file, report.ToString());
            return file;
        }
        #endregion

        #region Check
        /// <summary>
        /// The plug-ins the store lacks or has in an older latest version, and a newer application;
        /// only the plug-ins the info asks about.
        /// </summary>
        private List<UpdateItem> Compare(UpdateManifest manifest)
        {
            List<UpdateItem> updates = new List<UpdateItem>();
            // The installed plug-ins are read once, before the manifest entries are walked.
            List<ScannerPlugIn> installed = this._PlugInStore.PlugIns;
            foreach (UpdatePlugInEntry entry in manifest.PlugIns)
            {
                // Applies the CheckForUpdatesInfo filter; the application entry below is not
                // filtered by it.
                if (!this.IsAskedFor(entry))
                {
                    continue;
                }
                // Matches an installed plug-in by exact, case-sensitive name.
                ScannerPlugIn plugin = installed.Find(delegate(ScannerPlugIn p) { return p.PluginName == entry.Name; });
                ScannerPlugInVersion latest = plugin == null ? null : plugin.LatestPlugIn;
                // Skipped when the offered firmware compares equal to or below the installed
                // latest; a plug-in installed without a latest version is always offered as
                // updated.
                if (plugin != null && latest != null && ScannerPlugInVersion.CompareFirmware(entry.LatestFirmware, latest.Firmware) <= 0)
                {
                    continue;
                }
                UpdateItem item = new UpdateItem();
                // New when the store lacks the name, updated otherwise; an updated item with no
                // latest version gets an empty installed version.
                item.Kind = plugin == null ? UpdateItem.UpdateKinds.NewPlugIn : UpdateItem.UpdateKinds.UpdatedPlugIn;
                item.Name = entry.Name;
                item.InstalledVersion = latest == null ? string.Empty : latest.Firmware;
                item.OfferedVersion = entry.LatestFirmware;
                item.PlugIn = entry;
                updates.Add(item);
            }
            if (manifest.Application != null && manifest.Application.Version > this._ApplicationVersion)
            {
                UpdateItem item = new UpdateItem();
                item.Kind = UpdateItem.UpdateKinds.Application;
                item.Name = "Application";
                item.InstalledVersion = this._ApplicationVersion.ToString();
                item.OfferedVersion = manifest.Application.Version.ToString();
                item.Application = manifest.Application;
                updates.Add(item);
            }
            return updates;
        }

        /// <summary>
        /// Every plug-in without info; else the plug-in of the version (PluginVersion), the plug-in
        /// of the version or one serving the model (ScannerManual), or the plug-in that offers or
        /// has installed the firmware (Firmware).
        /// </summary>
        private bool IsAskedFor(UpdatePlugInEntry entry)
        {
            if (this._Info == null)
            {
                return true;
            }
            switch (this._Info.UpdateType)
            {
                case GlobalEnumerations.CheckForUpdatesType.PluginVersion:
                    // Matches by name only, against the plug-in the info names.
                    return this._Info.PluginVersion.PluginName == entry.Name;
                case GlobalEnumerations.CheckForUpdatesType.ScannerManual:
                    // Matches the named plug-in when one is given, or any entry whose models
                    // include the info's model.
                    return (this._Info.PluginVersion != null && this._Info.PluginVersion.PluginName == entry.Name) || entry.Models.Contains(this._Info.Model);
                case GlobalEnumerations.CheckForUpdatesType.Firmware:
                    // Matches an entry offering the firmware, or one whose installed plug-in of
                    // the same name already has that firmware in its version list.
                    return entry.Firmwares.Contains(this._Info.Firmware) || this._PlugInStore.PlugIns.Exists(delegate(ScannerPlugIn p) { return p.PluginName == entry.Name && p.ScannerPlugInVersionList.ContainsKey(this._Info.Firmware); });
            }
            // Any other update type checks every plug-in.
            return true;
        }

        private static string ResultMessage(List<UpdateItem> updates)
        {
            int added = 0;
            int updated = 0;
            string application = null;
            foreach (UpdateItem item in updates)
            {
                if (item.Kind == UpdateItem.UpdateKinds.NewPlugIn)
                {
                    added++;
                }
                else if (item.Kind == UpdateItem.UpdateKinds.UpdatedPlugIn)
                {
                    updated++;
                }
                else
                {
                    // Every kind that is not a plug-in counts as the application; with several,
                    // the last one's version is used.
                    application = item.OfferedVersion;
                }
            }
            if (updates.Count == 0)
            {
                return "No updates are available: the plug-ins and the application are up to date.";
            }
            List<string> found = new List<string>();
            if (added > 0)
            {
                found.Add(added + " new plug-in(s)");
            }
            if (updated > 0)
            {
                found.Add(updated + " updated plug-in(s)");
            }
            if (application != null)
            {
                found.Add("version " + application + " of the application");
            }
            // For 2 new, 1 updated and version 3.0 of the application, this gives "Available: 2
            // new plug-in(s), 1 updated plug-in(s), version 3.0 of the application." followed by
            // the CONTINUE prompt.
            return "Available: " + string.Join(", ", found) + ". Press CONTINUE to download and install the updates.";
        }
        #endregion

        #region Download and install
        private void DownloadAndInstall(CancellationToken token)
        {
            List<UpdateItem> plugins = new List<UpdateItem>();
            List<UpdateItem> applications = new List<UpdateItem>();
            // Items are split by whether they carry a plug-in entry, not by their Kind.
            foreach (UpdateItem item in this.Updates)
            {
                (item.PlugIn != null ? plugins : applications).Add(item);
            }
            // Every progress value is reset, so a second run does not start from the figures of
            // the first.
            this.PlugInPercentageComplete = 0;
            this.UtilityPercentageComplete = 0;
            this.InstallPlugInPercentageComplete = 0;
            this.InstallUtilityPercentageComplete = 0;
            this.InstallPlugInPercentageCompleteStatus = plugins.Count > 0 ? "Waiting for the download" : "No plug-in to install";
            this.InstallUtilityPercentageCompleteStatus = applications.Count > 0 ? "Waiting for the download" : "No application update to install";
            this.InstallPlugInPercentageCompleteProgMsg = string.Empty;
            this.InstallUtilityPercentageCompleteProgMsg = string.Empty;

            string folder = this.DownloadFolder;
            // Deleting and recreating the folder clears packages left by an earlier run, whose
            // file names are reused.
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            Directory.CreateDirectory(folder);
            // The tracks run one after the other; a failed plug-in download throws, so the
            // application is then never downloaded.
            this.DownloadTrack(plugins, folder, true, token);
            this.DownloadTrack(applications, folder, false, token);

            lock (this._Lock)
            {
                // Checked under the lock, so a cancel that arrives during the last download never
                // queues anything.
                token.ThrowIfCancellationRequested();
                foreach (UpdateItem item in plugins)
                {
                    this._PendingInstalls.Enqueue(item);
                }
                foreach (UpdateItem item in applications)
                {
                    // The application is queued last, so it is staged only after every plug-in is
                    // installed.
                    this._PendingInstalls.Enqueue(item);
                }
                this._PlugInsToInstall = plugins.Count;
                this._PlugInsInstalled = 0;
                // Set in the same lock as the queueing, so ProcessPendingInstalls cannot start a
                // second worker on this queue.
                this._Installing = true;
            }
            // Installs continue on this same worker.
            this.InstallPending(token);
        }

        /// <summary>
        /// Downloads the packages of one track, plug-ins or application, showing its progress.
        /// </summary>
        private void DownloadTrack(List<UpdateItem> items, string folder, bool plugIns, CancellationToken token)
        {
            if (items.Count == 0)
            {
                // An empty track shows 0 and a "nothing to download" status rather than staying
                // blank.
                this.SetDownloadProgress(plugIns, 0, plugIns ? "No plug-in to download" : "No application update to download", string.Empty);
                return;
            }
            for (int i = 0; i < items.Count; i++)
            {
                UpdateItem item = items[i];
                // The progress callback uses this copy rather than the loop variable, which C#
                // shares across iterations of a for loop.
                int index = i;
                string status = "Downloading " + item.Name + " " + item.OfferedVersion + " (" + (i + 1) + " of " + items.Count + ")";
                // Files are named by position, such as plugin-0.zip or application-0.zip, so item
                // names never reach the path.
                string file = Path.Combine(folder, (plugIns ? "plugin-" : "application-") + i + ".zip");
                // Where item i of n starts: the second of 4 starts at 25.
                this.SetDownloadProgress(plugIns, i * 100.0 / items.Count, status, string.Empty);
                try
                {
                    UpdateService.Download(item.PlugIn != null ? item.PlugIn.Package : item.Application.Package, file, delegate(long read, long total)
                    {
                        // With an unknown or zero total the part is 0: for the second of 4 with
                        // 512 of 1024 bytes read, (1 + 0.5) * 100 / 4 = 37.5.
                        double part = total > 0 ? (double)read / total : 0;
                        this.SetDownloadProgress(plugIns, (index + part) * 100.0 / items.Count, status, Kilobytes(read) + (total >= 0 ? " of " + Kilobytes(total) : string.Empty));
                    }, token);
                }
                catch (Exception e) when (!(e is OperationCanceledException))
                {
                    item.Result = "Failed: " + e.Message;
                    // Rethrown so Work stops the run and raises the matching error event.
                    throw;
                }
                // Set only after a complete download; Install reads the package from it.
                item.PackageFile = file;
                item.Result = "Downloaded";
            }
            this.SetDownloadProgress(plugIns, 100, plugIns ? "Plug-ins downloaded" : "Application downloaded", items.Count + " of " + items.Count + " downloaded");
        }

        /// <summary>
        /// Each of the three setters raises its own change notification.
        /// </summary>
        private void SetDownloadProgress(bool plugIns, double percentage, string status, string message)
        {
            if (plugIns)
            {
                this.PlugInPercentageComplete = percentage;
                this.PlugInPercentageCompleteStatus = status;
                this.PlugInPercentageCompleteProgMsg = message;
            }
            else
            {
                this.UtilityPercentageComplete = percentage;
                this.UtilityPercentageCompleteStatus = status;
                this.UtilityPercentageCompleteProgMsg = message;
            }
        }

        /// <summary>
        /// Installs the pending packages one by one until none waits, or installs are paused (they
        /// stay pending for ProcessPendingInstalls). With none left the work is finished.
        /// </summary>
        private void InstallPending(CancellationToken token)
        {
            while (true)
            {
                UpdateItem item;
                lock (this._Lock)
                {
                    // Checked once per package, so a cancel takes effect between installs, not
                    // during one.
                    token.ThrowIfCancellationRequested();
                    // While paused, the remaining items stay queued; clearing _Installing lets
                    // ProcessPendingInstalls start a worker for them later.
                    if (this._PauseInstall && this._PendingInstalls.Count > 0)
                    {
                        this._Installing = false;
                        return;
                    }
                    if (this._PendingInstalls.Count == 0)
                    {
                        this._Installing = false;
                        break;
                    }
                    item = this._PendingInstalls.Dequeue();
                }
                // Installs outside the lock, so PauseInstall and CancelCheckForUpdates are not
                // held up by a long install.
                this.Install(item);
            }

            // Reached only once the queue is empty, whether the worker came from StartDownload or
            // ProcessPendingInstalls.
            string folder = this.DownloadFolder;
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            this.CheckForUpdatesInProgress = false;
            this.SetScreenState(GlobalEnumerations.CheckForUpdatesScreenState.Finish);
            this.Raise(this.ExitCheckForUpdates);
        }

        private void Install(UpdateItem item)
        {
            try
            {
                if (item.PlugIn != null)
                {
                    // Shows the plug-in's place in the run, such as "(2 of 3)".
                    this.InstallPlugInPercentageCompleteStatus = "Installing " + item.Name + " " + item.OfferedVersion + " (" + (this._PlugInsInstalled + 1) + " of " + this._PlugInsToInstall + ")";
                    PlugInPackageInstaller.Install(item.PackageFile, item.PlugIn, this._Resources.GetSettingNode(PluginFolderSetting));
                    // Reloads the store so the plug-in list reflects what was just installed.
                    this._PlugInStore.ReloadPlugIns();
                    item.Result = "Installed";
                    this._PlugInsInstalled++;
                    this.InstallPlugInPercentageComplete = this._PlugInsInstalled * 100.0 / this._PlugInsToInstall;
                    this.InstallPlugInPercentageCompleteProgMsg = this._PlugInsInstalled + " of " + this._PlugInsToInstall + " plug-in(s) installed";
                    // After the last plug-in of the run, the status switches to "Plug-ins
                    // installed".
                    if (this._PlugInsInstalled == this._PlugInsToInstall)
                    {
                        this.InstallPlugInPercentageCompleteStatus = "Plug-ins installed";
                    }
                }
                else
                {
                    this.InstallUtilityPercentageCompleteStatus = "Staging version " + item.OfferedVersion + " of the application";
                    // Replaces any application staged before; the staged program starts only on a
                    // restart through ApplicationManager.
                    ApplicationStaging.Stage(item.PackageFile, item.Application, this._Resources);
                    item.Result = "Staged";
                    this.restartRequired = true;
                    this.InstallUtilityPercentageComplete = 100;
                    this.InstallUtilityPercentageCompleteStatus = "Application staged";
                    this.InstallUtilityPercentageCompleteProgMsg = "Version " + item.OfferedVersion + " starts when the application restarts";
                }
            }
            catch (UpdateInstallException e)
            {
                // Records the failure on the item before Work stops the run; Stop leaves results
                // starting with "Failed" as they are.
                item.Result = "Failed: " + e.Message;
                throw;
            }
        }

        private string DownloadFolder
        {
            // Lies inside the staging folder, beside the unpacked application and staged.xml.
            get { return Path.Combine(ApplicationStaging.StagingFolder(this._Resources), DownloadFolderName); }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// A new token for the step that starts, leaving the cancelled one of the step before.
        /// </summary>
        private CancellationToken NewRun()
        {
            lock (this._Lock)
            {
                // The source it replaces is not cancelled here, so a worker of an earlier run
                // keeps going until its own token is cancelled.
                this._Cancel = new CancellationTokenSource();
                // Drops anything queued by an earlier run, such as installs left waiting while
                // paused.
                this._PendingInstalls.Clear();
                this._CheckForUpdatesInProgress = true;
                return this._Cancel.Token;
            }
        }

        /// <summary>
        /// Runs a step, turning its failures into the error events.
        /// </summary>
        private void Work(ThreadStart step)
        {
            // Each catch calls Stop, raises its specific error event and then ExitCheckForUpdates;
            // exceptions of any other type leave Work unchanged.
            try
            {
                step();
            }
            catch (UpdateConnectionException e)
            {
                this.Stop("Failed: " + e.Message);
                this.Raise(this.CheckForUpdatesError);
                this.Raise(this.ExitCheckForUpdates);
            }
            catch (UpdateWebServiceException e)
            {
                this.Stop("Failed: " + e.Message);
                this.Raise(this.CheckForUpdatesWebServiceError);
                this.Raise(this.ExitCheckForUpdates);
            }
            catch (Exception e) when (e is UpdateInstallException || e is IOException || e is UnauthorizedAccessException)
            {
                this.Stop("Failed: " + e.Message);
                this.Raise(this.CheckForUpdatesInstallError);
                this.Raise(this.ExitCheckForUpdates);
            }
            catch (OperationCanceledException)
            {
                // Cancellation raises only ExitCheckForUpdates, with no error event.
                this.Stop("Cancelled");
                this.Raise(this.ExitCheckForUpdates);
            }
        }

        /// <summary>
        /// Drops the pending installs; the updates not done get the reason.
        /// </summary>
        private void Stop(string reason)
        {
            lock (this._Lock)
            {
                this._Installing = false;
                this._PendingInstalls.Clear();
                foreach (UpdateItem item in this._Updates)
                {
                    // Installed, staged and failed items keep their result; others take the
                    // reason: after plug-in A is installed and B only downloaded, a cancel leaves
                    // A "Installed" and B "Cancelled".
                    if (item.Result != "Installed" && item.Result != "Staged" && !item.Result.StartsWith("Failed"))
                    {
                        item.Result = reason;
                    }
                }
            }
            this.CheckForUpdatesInProgress = false;
        }

        private bool StateIs(params GlobalEnumerations.CheckForUpdatesScreenState[] states)
        {
            // True when the current state is any of those given.
            return Array.IndexOf(states, this.GetScreenState()) >= 0;
        }

        private void SetScreenState(GlobalEnumerations.CheckForUpdatesScreenState state)
        {
            lock (this._Lock)
            {
                this._ScreenState = state;
            }
            // All eight flags are announced, since one state change can flip several of them; this
            // happens after the lock is released.
            foreach (string name in new string[] { "IntroductionVisible", "StartVisible", "ProgressVisible", "CancelVisible", "CloseVisible", "ContinueVisible", "ReportVisible", "FinishVisible" })
            {
                this.OnPropertyChanged(name);
            }
        }

        private void Raise(EventHandler handler)
        {
            // A null handler means nobody subscribed, and the call does nothing.
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnPropertyChanged(string name)
        {
            // A copy of the delegate, so an unsubscribe between the check and the call cannot
            // leave a null to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        private static string Kilobytes(long bytes)
        {
            // Rounds up to whole kilobytes: 0 gives 0 KB, 1 and 1024 give 1 KB, 1025 gives 2 KB.
            return ((bytes + 1023) / 1024) + " KB";
        }

        private static string Csv(string value)
        {
            // A null value is written as an empty field.
            value = value ?? string.Empty;
            if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
            {
                // Quotes the field and doubles its inner quotes: A,"B" becomes "A,""B""".
                return "\"" + value.Replace("\"", "\"\"") + "\"";
            }
            return value;
        }
        #endregion
    }
}
