/*
 * Runs a firmware update for one scanner, or for several in multiple mode, from a WPF control
 * whose grid binds to a ScannerUpdateData object built by CreateBinder. Outside DSL mode the
 * update runs as a chain of steps on the shared RSM control: prepare a configuration, upload
 * firmware with a Guid token, and activate it. When the same serial and model is discovered again,
 * it then loads the configuration or resets to defaults. In DSL mode the choices go to the host in
 * a routed event instead. The binder's progress text doubles as step state, and each step is
 * logged into a session report.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using NGScannerCommunication;
using System.Collections.Generic;
using NGApplicationManager;
using NGSolutionGlobals;
using static NGSolutionGlobals.GlobalEnumerations;
using System.Windows.Threading;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for FindScannerFirmwareSingleFound.xaml
    /// </summary>
    public partial class FindScannerFirmwareSingleFound : UserControl
    {
        /// <summary>
        /// Title passed to LoadDialogTitleValue once, on the first Loaded event.
        /// </summary>
        string DialogTitle  = "Update firmware";
        /// <summary>
        /// Step counter used in the loading-configuration message. CreateBinder resets it to 0.
        /// Starting the upload makes it 1, and the first progress event with the binder at 0
        /// percent makes it 2. A completed upload makes it 3, and LoadConfiguration makes it 4,
        /// giving "Step 4 - Loading configuration: &lt;name&gt;".
        /// </summary>
        int _CurrentStep;
        /// <summary>
        /// Guards the Loaded handler, which WPF can raise more than once, so listeners, the session
        /// and the binder are set up only on the first load.
        /// </summary>
        bool _IsInitialized;
        /// <summary>
        /// Set by SwitchToDSLMode. When true, the update button packages the chosen files into a
        /// routed event instead of running the update in this control.
        /// </summary>
        bool _IsDSL;
        public delegate void LoadDialogTitleValueDelegate(string TitleValue);
        /// <summary>
        /// Both constructors attach an empty handler, so the Loaded handler can invoke this event
        /// without a null check even when the host has not subscribed.
        /// </summary>
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;
        public delegate void UpdateAnotherDelegate();
        /// <summary>
        /// Invoked by the update-another button handler without a null check, so a host must
        /// subscribe before that button is used.
        /// </summary>
        public event UpdateAnotherDelegate UpdateAnother;

        /// <summary>
        /// Token for the latest asynchronous request on the RSM control; each upload or
        /// configuration load stores a fresh Guid here. Firmware completions whose UserState is not
        /// this same object are ignored, and CancelFirmwareUpdate cancels the request holding it.
        /// </summary>
        private object UserState;
        /// <summary>
        /// True when no update is waiting for the scanner to return. ScannerFound acts on a
        /// matching scanner only while this is false. Starting an update clears it; finishing,
        /// failing, timing out or cancelling sets it again. Starting at true means sightings before
        /// any update are ignored.
        /// </summary>
        private bool _IsDone = true;
      
        /// <summary>
        /// Static, so every instance of this control shares it. It starts signalled, and
        /// ScannerFound and ScannerLost wait on it. LoadConfiguration, UpdateAfterResettoDefault
        /// and the configuration progress and completion handlers reset it on entry and set it on
        /// exit. A discovery event arriving while one of them runs therefore waits until it
        /// finishes.
        /// </summary>
        private static AutoResetEvent autoEvent = new AutoResetEvent(true);
        string _FirmwareFileName = string.Empty;
        string _ConfigurationFileName = string.Empty;

        /// <summary>
        /// Session report: one entry per recorded activity plus scanner, success and failure
        /// totals. PrintActivityReport shows it.
        /// </summary>
        ReportConfigData _ActivityData;
        /// <summary>
        /// Configuration the next step applies. BackUpCurrentSettigns reads it from the connected
        /// scanner, GetDefaultConfiguration builds it from the selected plug-in version, and
        /// LoadDOM reads it from a file. LoadConfiguration does nothing while it is null.
        /// </summary>
        Scanner _ScannerObject = null;
        RSMScanner _Scanner;
        ScannerPlugIn _ScannerPlugIn;
        /// <summary>
        /// Data context of the content grid. Besides display values, its UpdateProgressMessage text
        /// acts as the step state that IsBusy, IsBusyDuringFWLoad and ScannerFound compare against,
        /// so those exact strings must stay in step with the ones assigned here.
        /// </summary>
        ScannerUpdateData UpdateScannerDataBINDER;
        DispatcherTimer _ConfigurationWaitTimer;
        /// <summary>
        /// Set by CancelUpdate. When the cancelled completion arrives, it raises the dialog-cancel
        /// routed event once more.
        /// </summary>
        private bool _CloseAfterCancel = false;
        /// <summary>
        /// Set by SwtichToMultipleMode, which must run before CreateBinder. It forces the Firmware
        /// configuration type and placeholder firmware and serial text.
        /// </summary>
        private bool _IsMultiple = false;
        public RSMScanner Scanner
        {
            get { return _Scanner; }
            set { _Scanner = value; }
        }
        /// <summary>
        /// With this constructor, Scanner must be assigned before the control loads, since
        /// CreateBinder does nothing while it is null.
        /// </summary>
        public FindScannerFirmwareSingleFound()
        {
            InitializeComponent();
            GenerateEventHandlers();
            this.LoadDialogTitleValue += new LoadDialogTitleValueDelegate(delegate(string TitleValue) { return; });
          
        }
        /// <summary>
        /// Stores the scanner and plug-in that CreateBinder reads when the control first loads.
        /// </summary>
        public FindScannerFirmwareSingleFound(RSMScanner scanner, ScannerPlugIn plugin)
        {
            InitializeComponent();
            GenerateEventHandlers();
            this.LoadDialogTitleValue += new LoadDialogTitleValueDelegate(delegate(string TitleValue) { return; });
            _Scanner = scanner;
            _ScannerPlugIn = plugin;
        }
        public void SwtichToMultipleMode()
        {
            _IsMultiple = true;
        }
        /// <summary>
        /// Reuses the loaded control for the next scanner: it hides the progress view, clears the
        /// form and builds a new binder, which also adds a Discovered entry and one to
        /// ScannerTotal. It dereferences the current binder, so it is only valid after the first
        /// CreateBinder has run.
        /// </summary>
        public void UpdateAnotherScanner(RSMScanner scanner, ScannerPlugIn plugin)
        {
            ucFindScannerSingleUpdateFirmwareProgress.Visibility = System.Windows.Visibility.Collapsed;
            ucFirmwareForm.ResetFirmwareForm();
            _Scanner = scanner;
            _ScannerPlugIn = plugin;
            // These two subscriptions are removed from the outgoing binder. CreateBinder subscribes
            // again on the new binder it creates.
            UpdateScannerDataBINDER.ScanerRebootTimeout -= new ScannerUpdateData.ScanerRebootTimeoutDelegate(UpdateScannerDataBINDER_ScanerRebootTimeout);
            UpdateScannerDataBINDER.ScanerAutoConfigTimeout -= new ScannerUpdateData.ScanerAutoConfigTimeoutDelegate(UpdateScannerDataBINDER_ScanerAutoConfigTimeout);
            // The session report is kept, so entries and totals accumulate across every scanner
            // handled by this control.
            CreateBinder();
        }

        /// <summary>
        /// Wires the child form's and button panel's events to this control's handlers and hooks
        /// Loaded for the one-time setup. Each constructor calls it once, so every handler is
        /// attached once per instance.
        /// </summary>
        private void GenerateEventHandlers()
        {
            this.ucFirmwareForm.UpdateFirmware += new UpdateFirmwareForm.UpdateFirmwareDelegate(ucFirmwareForm_UpdateFirmware);
            this.ucFirmwareForm.CancelFirmwareUpdate += new UpdateFirmwareForm.CancelFirmwareUpdateDelegate(ucFirmwareForm_CancelFirmwareUpdate);
            this.ucFirmwareForm.SelectFirmware += new UpdateFirmwareForm.SelectFirmwareDelegate(ucFirmwareForm_SelectFirmware);
            this.ucFirmwareForm.CheckForUpdates += new UpdateFirmwareForm.CheckForUpdatesDelegate(ucFirmwareForm_CheckForUpdates);
            this.ucFirmwareForm.SetConfigurationType += new UpdateFirmwareForm.SetConfigurationTypeDelegate(ucFirmwareForm_SetConfigurationType);

            this.Loaded += new RoutedEventHandler(FindScannerFirmwareSingleFound_Loaded);
            ucFindScannerButtons.Cancel += new FindScannerButtons.CancelDelegate(ucFindScannerButtons_Cancel);
            ucFindScannerButtons.ShowDSL += new FindScannerButtons.ShowDSLDelegate(ucFindScannerButtons_ShowDSL);
            ucFindScannerButtons.UpdateAnother += new FindScannerButtons.UpdateAnotherDelegate(ucFindScannerButtons_UpdateAnother);
            ucFindScannerButtons.PrintActivityReport += new FindScannerButtons.PrintActivityReportDelegate(PrintActivityReport);
        }

        /// <summary>
        /// One-time setup, in this order: attach to the RSM control's events, open a new report
        /// session, build the binder for the current scanner, and push the title to the host.
        /// </summary>
        void FindScannerFirmwareSingleFound_Loaded(object sender, RoutedEventArgs e)
        {
            if (!_IsInitialized)
            {
                _IsInitialized = true;

                StartListner();
                // The session starts before CreateBinder records the first scanner in it.
                InitSession();
                CreateBinder();

                LoadDialogTitleValue(this.DialogTitle);
            }
        }

        /// <summary>
        /// Starts an asynchronous search for locally attached scanners, with results reported
        /// through the RSM control's discovery events. The wait cursor set here is not reset in
        /// this method.
        /// </summary>
        public void GetLocalScanner()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            ApplicationManager manager = ApplicationManager.GetManager();
            manager.RSMControl.GetLocalScannersAsync(Guid.NewGuid());
        }

        /// <summary>
        /// Hides the button panel and shows the form's own cancel button. With _IsDSL set, the
        /// update action raises SetDataAndFirmware instead of uploading.
        /// </summary>
        public void SwitchToDSLMode()
        {
            _IsDSL = true;
            this.ucFindScannerButtons.Visibility = System.Windows.Visibility.Collapsed;
            this.ucFirmwareForm.btnCancel.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Rebuilds the binder from _Scanner and _ScannerPlugIn, then chooses the configuration
        /// type and details visibility. It subscribes the timeout handlers, binds the grid, logs a
        /// Discovered entry and resets the step counter. With no scanner it leaves the old binder
        /// and counters untouched.
        /// </summary>
        public void CreateBinder()
        {
            if (this.Scanner != null)
            {
                UpdateScannerDataBINDER = new ScannerUpdateData();
                UpdateScannerDataBINDER.HeaderImage = _ScannerPlugIn.Picture; 
                UpdateScannerDataBINDER.ScannerFamily = _ScannerPlugIn.Family;
                UpdateScannerDataBINDER.SerialNumber = _Scanner.SerialNumber;
                UpdateScannerDataBINDER.PlugInName = _ScannerPlugIn.FullName;
                UpdateScannerDataBINDER.ScannerModel = _Scanner.Model;
                UpdateScannerDataBINDER.ExistingFirmware = _Scanner.PlugIn.FirmwareDisplayName;
                // The new firmware name, its file path and the release notes come from the
                // plug-in's latest version; ucFirmwareForm_SelectFirmware can later replace all
                // three.
                UpdateScannerDataBINDER.NewFirmware = _ScannerPlugIn.LatestPlugIn.FirmwareDisplayName;
                UpdateScannerDataBINDER.PlugInVersion = _ScannerPlugIn.LatestPlugIn;
                UpdateScannerDataBINDER.NewFirmwareUri = _ScannerPlugIn.LatestPlugIn.FilePaths[ScannerPluginFileTypes.EditorFruFile];
                UpdateScannerDataBINDER.NewConfigurationUri = string.Empty;

                this.ucFirmwareForm.txtNotes.Text = UpdateScannerDataBINDER.PlugInVersion.ReleaseNotes;

                // Multiple mode shows placeholder text instead of one scanner's firmware and
                // serial, and sets the Firmware type. The branch below can only keep that type,
                // because it assigns Settings only outside multiple mode.
                if (_IsMultiple)
                {
                    UpdateScannerDataBINDER.ExistingFirmware = "Multiple scanners selected";
                    UpdateScannerDataBINDER.SerialNumber = "Multiple";
                    this.ucFirmwareForm.DisableCurrentSettingsOption(true);
                    UpdateScannerDataBINDER.ConfigurationType = ConfigurationTypes.Firmware;
                }

                // For InMajor/InMinor download capability, the details stay hidden and the
                // configuration type is the form's (keep current settings), or multiple mode's.
                // Every other case forces the Firmware (reset to defaults) type and disables the
                // current-settings option.
                if (_Scanner.PlugIn.IsAvailable)
                {
                    // The capability is read from the scanner's own latest plug-in. For example,
                    // InMinorFirmwareUpdate on a single scanner gives hidden details and the
                    // Settings type, while any other capability gives visible details and the
                    // Firmware type.
                    if (_Scanner.LatestPlugIn.FirmwareDownloadCapability == FirmwareDownloadCapabilities.InMajorFirmwareUpdate ||
                        _Scanner.LatestPlugIn.FirmwareDownloadCapability == FirmwareDownloadCapabilities.InMinorFirmwareUpdate)
                    {
                        UpdateScannerDataBINDER.ShowDetails = System.Windows.Visibility.Hidden;
                        if (!_IsMultiple)
                        {
                            UpdateScannerDataBINDER.ConfigurationType = ConfigurationTypes.Settings;
                        }
                    }
                    else
                    {
                        UpdateScannerDataBINDER.ShowDetails = System.Windows.Visibility.Visible;
                        this.ucFirmwareForm.DisableCurrentSettingsOption(_IsMultiple);
                        UpdateScannerDataBINDER.ConfigurationType = ConfigurationTypes.Firmware;

                    }
                }
                else 
                {
                    UpdateScannerDataBINDER.ShowDetails = System.Windows.Visibility.Visible;
                    this.ucFirmwareForm.DisableCurrentSettingsOption(_IsMultiple);
                    UpdateScannerDataBINDER.ConfigurationType = ConfigurationTypes.Firmware;

                }

                // Both timeouts come from the binder's own timers. A reboot timeout ends the
                // update as failed, and an auto-config timeout moves on to LoadConfiguration.
                UpdateScannerDataBINDER.ScanerRebootTimeout += new ScannerUpdateData.ScanerRebootTimeoutDelegate(UpdateScannerDataBINDER_ScanerRebootTimeout);
                UpdateScannerDataBINDER.ScanerAutoConfigTimeout += new ScannerUpdateData.ScanerAutoConfigTimeoutDelegate(UpdateScannerDataBINDER_ScanerAutoConfigTimeout);
                this.gdContentFindScannerFirmwareSingleFound.DataContext = UpdateScannerDataBINDER;
                // A report normally exists from InitSession; this covers a binder built before any
                // session was opened.
                if (_ActivityData == null)
                {
                    _ActivityData = new ReportConfigData();
                }
                // Each call counts one more scanner, so calling CreateBinder twice for the same
                // scanner counts it twice.
                RecordActivity("Discovered", this.Scanner.Clone());
                _ActivityData.ScannerTotal += 1;

                // Starting from 0 makes the upload Step 1 when it begins.
                _CurrentStep = 0;
            }
        }
        delegate void OnShowProgressBar();
        delegate void OnUpdateMessage();
        /// <summary>
        /// Runs when the scanner did not come back within the binder's reboot timer after
        /// activation. Marking the update done makes later sightings of it ignored. The failure is
        /// logged and counted, and the progress view is swapped for the message text.
        /// </summary>
        void UpdateScannerDataBINDER_ScanerRebootTimeout(string SerailNumber, string Model)
        {
            _IsDone = true;
            UpdateScannerDataBINDER.TimeoutMessage = "";
            UpdateScannerDataBINDER.UpdateProgressMessage = "Scanner not discoverable. Reconnect scanner and try again.";
            UpdateScannerDataBINDER.BarberPoleState = "STOP";
            RecordActivity("Upload error", Scanner.Clone());
            _ActivityData.UpdateFailTotal += 1;
            ucFindScannerButtons.ShowUpdateAnother();
            UpdateScannerDataBINDER.ShowProgressButtons = System.Windows.Visibility.Visible;
            UpdateScannerDataBINDER.ShowCancelButton = System.Windows.Visibility.Hidden;
            // Invoke queues UpdateMessage at SystemIdle priority and waits for it to run, so the
            // text block shows the message the binder holds at that point.
            this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new OnUpdateMessage(UpdateMessage));
 
        }

        /// <summary>
        /// Shows the binder's progress message in the text block and hides the progress control;
        /// ShowProgressBar does the reverse.
        /// </summary>
        void UpdateMessage()
        {
            this.tblScannerNotDiscoverable.Text = UpdateScannerDataBINDER.UpdateProgressMessage;
            this.ucFindScannerSingleUpdateFirmwareProgress.Visibility = System.Windows.Visibility.Hidden;
            this.tblScannerNotDiscoverable.Visibility = System.Windows.Visibility.Visible;           
        }

        void ShowProgressBar()
        {
            this.ucFindScannerSingleUpdateFirmwareProgress.Visibility = System.Windows.Visibility.Visible;
            this.tblScannerNotDiscoverable.Visibility = System.Windows.Visibility.Hidden;
        }
        /// <summary>
        /// Reached when the auto-config timer, started after a firmware-resident result, runs out.
        /// The timer is stopped so it fires once, then the post-update configuration step runs as
        /// if the scanner had been found again.
        /// </summary>
        void UpdateScannerDataBINDER_ScanerAutoConfigTimeout(string SerailNumber)
        {
            UpdateScannerDataBINDER.StopAutoConfigTimer();
            LoadConfiguration();
        }
        /// <summary>
        /// Starts a fresh report with zero totals and both dates set to now. PrintActivityReport
        /// moves the end date forward when printing.
        /// </summary>
        void InitSession()
        {
            _ActivityData = new ReportConfigData();
            _ActivityData.ScannerTotal = 0;
            _ActivityData.UpdateFailTotal = 0;
            _ActivityData.UpdateSuccessTotal = 0;
            _ActivityData.SessionStartDate = DateTime.Now;
            _ActivityData.SessionEndDate = DateTime.Now;
        }
        /// <summary>
        /// Restores the progress view before handing control to the host through the routed event.
        /// </summary>
        void ucFindScannerButtons_ShowDSL()
        {
            this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new OnShowProgressBar(ShowProgressBar));
            RaiseNGFindScannerRoutedEvent(FindScannerAction.DSLShow, null);
        }

        void ucFindScannerButtons_Cancel()
        {
            this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new OnShowProgressBar(ShowProgressBar));
            RaiseNGFindScannerRoutedEvent(FindScannerAction.DialogCancel, null);
        }

        /// <summary>
        /// Raises the shared routed event with the chosen action and an optional scanner list.
        /// Unlike the single-argument overload, it does not marshal to the UI thread, so callers
        /// must already be on it.
        /// </summary>
        void  RaiseNGFindScannerRoutedEvent(FindScannerAction ScannerAction, List<RSMScanner> ScannerList)
        {
            NGFindScannerRoutedEventArgs args = new NGFindScannerRoutedEventArgs();
            args.FindScannerAction = ScannerAction;
            args.RoutedEvent = NGFindScannerRoutedEvents.NGFindScannerRoutedEvent;
            args.RSMScanners = ScannerList;
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Raises the same routed event, carrying the firmware and configuration choice for the
        /// host in DSL mode.
        /// </summary>
        void RaiseNGFindScannerRoutedEventDSL(FindScannerAction ScannerAction, FirmwareUpdateItem FirmwareUpdateData)
        {
            NGFindScannerRoutedEventArgs args = new NGFindScannerRoutedEventArgs();
            args.FindScannerAction = ScannerAction;
            args.RoutedEvent = NGFindScannerRoutedEvents.NGFindScannerRoutedEvent;
            args.FirmwareUpdateData = FirmwareUpdateData;
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Marks the dialog to close once the cancelled completion arrives, then asks the RSM
        /// control to cancel the running request.
        /// </summary>
        public void CancelUpdate()
        {
            UpdateScannerDataBINDER.UpdateProgressMessage = "Cancelling firmware update...";
            _CloseAfterCancel = true;
            CancelFirmwareUpdate();
        }

        /// <summary>
        /// Reports whether an update step is under way, judged only from the binder's progress
        /// text. Step 1 and Step 2 count while the percentage is below 100. The reboot,
        /// reset-to-defaults and any loading-configuration text count at any percentage. For
        /// example, "Step 2 - Updating firmware" at 100 percent is not busy, nor is "Firmware
        /// resident" or any error text.
        /// </summary>
        public bool IsBusy()
        {
            if (UpdateScannerDataBINDER.UpdateProgressMessage != null)
            {
                if (UpdateScannerDataBINDER.UpdateProgressMessage.Equals("Step 1 - Initializing firmware update...") ||
                    UpdateScannerDataBINDER.UpdateProgressMessage.Equals("Step 2 - Updating firmware"))
                {
                    if(UpdateScannerDataBINDER.UpdateProgressPercentage < 100)
                        return true;
                }            
            }

            if (UpdateScannerDataBINDER.UpdateProgressMessage != null && 
                    UpdateScannerDataBINDER.UpdateProgressMessage.Equals("Step 3 - Rebooting scanner, please wait..."))
                return true;

            if (UpdateScannerDataBINDER.UpdateProgressMessage != null &&
                    UpdateScannerDataBINDER.UpdateProgressMessage.Equals("Resetting to default..."))
                return true;

            if (UpdateScannerDataBINDER.UpdateProgressMessage != null  && 
                UpdateScannerDataBINDER.UpdateProgressMessage.Contains("Loading configuration"))
                return true;

            return false;                   
        }

        /// <summary>
        /// Narrower form of IsBusy that covers only the upload itself: Step 1 and Step 2 below 100
        /// percent.
        /// </summary>
        public bool IsBusyDuringFWLoad()
        {
            if (UpdateScannerDataBINDER.UpdateProgressMessage != null)
            {
                if (UpdateScannerDataBINDER.UpdateProgressMessage.Equals("Step 1 - Initializing firmware update...") ||
                    UpdateScannerDataBINDER.UpdateProgressMessage.Equals("Step 2 - Updating firmware"))
                {
                    if (UpdateScannerDataBINDER.UpdateProgressPercentage < 100)
                        return true;
                }
            }

            return false;
        }


        void Close()
        {
            RaiseNGFindScannerRoutedEvent(FindScannerAction.DialogCancel);
        }
        delegate void RaiseNGFindScannerRoutedEventCallback(FindScannerAction ScannerAction);
        /// <summary>
        /// Callable from any thread. Off the UI thread it re-posts itself to the dispatcher at Send
        /// priority and returns before the event is raised. On the UI thread it raises the event
        /// directly, with no scanner list.
        /// </summary>
        void RaiseNGFindScannerRoutedEvent(FindScannerAction ScannerAction)
        {

            if (this.Dispatcher.CheckAccess())
            {
                NGFindScannerRoutedEventArgs args = new NGFindScannerRoutedEventArgs();
                args.FindScannerAction = ScannerAction;
                args.RoutedEvent = NGFindScannerRoutedEvents.NGFindScannerRoutedEvent;
                this.RaiseEvent(args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new RaiseNGFindScannerRoutedEventCallback(RaiseNGFindScannerRoutedEvent), ScannerAction);
                
            }
        }

        /// <summary>
        /// Keeps the binder in line with the radio choice on the form. Firmware drops any loaded
        /// configuration and its path. Configuration loads the form's file and accepts it only when
        /// the application manager reports the same plug-in version as the binder's; otherwise the
        /// form goes back to the previous type and path. Any other value selects Settings and
        /// leaves _ScannerObject as it is until the backup runs.
        /// </summary>
        void ucFirmwareForm_SetConfigurationType(ConfigurationTypes ConfigType)
        {
            if (ConfigType == ConfigurationTypes.Firmware)
            {
                _ScannerObject = null; 
                UpdateScannerDataBINDER.ConfigurationType = ConfigurationTypes.Firmware;
                UpdateScannerDataBINDER.NewConfigurationUri = string.Empty;
            }
            else if (ConfigType == ConfigurationTypes.Configuration)
            {
                if (LoadDOM(this.ucFirmwareForm.ConfigurationFile))
                {
                    // A configuration file built for another plug-in version, or another plug-in,
                    // cannot be applied with the selected firmware.
                    if (NGApplicationManager.ApplicationManager.GetManager().PluginScannerCompatibility(UpdateScannerDataBINDER.PlugInVersion, this._ScannerObject) != ConfigurationCompatibilities.SamePluginVersion)
                    {
                        MessageDialog dlgMsg = new MessageDialog();
                        dlgMsg.SetMessageDialogType(MessageDialogType.DSLConfigPlugInMismatchCanNotUpdate);
                        dlgMsg.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                        dlgMsg.ShowDialog();
                        dlgMsg = null;
                        // The undo puts the form back to the binder's previous type and path.
                        // LoadDOM then reloads that previous file so _ScannerObject matches the
                        // restored selection.
                        this.ucFirmwareForm.UndoSelection(UpdateScannerDataBINDER.ConfigurationType, UpdateScannerDataBINDER.NewConfigurationUri);
                        LoadDOM(UpdateScannerDataBINDER.NewConfigurationUri);
                    }
                    else
                    {
                        UpdateScannerDataBINDER.ConfigurationType = ConfigurationTypes.Configuration;
                        UpdateScannerDataBINDER.NewConfigurationUri = this.ucFirmwareForm.ConfigurationFile;
                    }
                }
                else
                {
                    // LoadDOM has already shown any error, so the form only needs to go back to
                    // the previous selection.
                    this.ucFirmwareForm.UndoSelection(UpdateScannerDataBINDER.ConfigurationType, UpdateScannerDataBINDER.NewConfigurationUri);
                }
            }
            else
            {
                UpdateScannerDataBINDER.ConfigurationType = ConfigurationTypes.Settings;
            }
            
        }

        /// <summary>
        /// Stamps the session end time and shows the report dialog modally with the whole session's
        /// data.
        /// </summary>
        void PrintActivityReport()
        {
            ConfigPopupDialog dlgLoad = new ConfigPopupDialog();
            _ActivityData.SessionEndDate = DateTime.Now;
            dlgLoad.Owner = ApplicationManager.GetManager().MainWindowObject as Window; 
            dlgLoad.SetReportDialogDisplayType(LoadDialogType.GenerateActiveReport, _ActivityData);
            dlgLoad.ShowDialog();

            dlgLoad = null;
        }

        /// <summary>
        /// Restores the progress view and clears _IsDone before asking the host, through
        /// UpdateAnother, to supply the next scanner.
        /// </summary>
        void ucFindScannerButtons_UpdateAnother()
        {
            this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new OnShowProgressBar(ShowProgressBar));
            _IsDone = false;
            UpdateAnother();
        }

        /// <summary>
        /// Lets the user pick a firmware version in a modal dialog and copies the chosen firmware
        /// name, file and plug-in version into the binder. When a configuration file is loaded,
        /// only a DifferentPluginVersion result asks for confirmation. That is narrower than the
        /// same-version test ucFirmwareForm_SetConfigurationType applies to files. A null result
        /// leaves the binder unchanged.
        /// </summary>
        void ucFirmwareForm_SelectFirmware()
        {
            ConfigPopupDialog dlgLoad = new ConfigPopupDialog();
            dlgLoad.SetDialogDisplayType(LoadDialogType.SelectFirmwareSingle, _Scanner, _ScannerPlugIn);

            dlgLoad.Owner = ApplicationManager.GetManager().MainWindowObject as Window; 
            dlgLoad.ShowDialog();

            if (dlgLoad.ReturnDataObject != null)
            {
                if (UpdateScannerDataBINDER.ConfigurationType == ConfigurationTypes.Configuration)
                {
                    if (NGApplicationManager.ApplicationManager.GetManager().PluginScannerCompatibility((dlgLoad.ReturnDataObject as SelectFirmwareItem).PlugInVersion, this._ScannerObject) == ConfigurationCompatibilities.DifferentPluginVersion)
                    {
                        MessageDialog dlgMsg = new MessageDialog();
                        dlgMsg.SetMessageDialogType(MessageDialogType.DSLConfigPlugInMismatchCanNotUpdate);
                        dlgMsg.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                        dlgMsg.ShowDialog();
                        if (dlgMsg.ActionType == MessageActionType.Continue)
                        {
                            UpdateScannerDataBINDER.NewFirmware = (dlgLoad.ReturnDataObject as SelectFirmwareItem).Firmware;
                            UpdateScannerDataBINDER.NewFirmwareUri = (dlgLoad.ReturnDataObject as SelectFirmwareItem).FirmwareUri;
                            UpdateScannerDataBINDER.PlugInVersion = (dlgLoad.ReturnDataObject as SelectFirmwareItem).PlugInVersion;
                            this.ucFirmwareForm.txtNotes.Text = UpdateScannerDataBINDER.PlugInVersion.ReleaseNotes;
                        }
                        else
                        {
                            // Declining keeps the current firmware and drops the configuration
                            // file. It falls back to keeping settings when the form's keep option
                            // is enabled, otherwise to resetting to defaults, and calls the type
                            // handler so the binder matches the form.
                            if (this.ucFirmwareForm.rbUpFirmScanSetKeep.IsEnabled)
                            {
                                this.ucFirmwareForm.UndoSelection(ConfigurationTypes.Settings, "");
                                ucFirmwareForm_SetConfigurationType(ConfigurationTypes.Settings);
                            }
                            else
                            {
                                this.ucFirmwareForm.UndoSelection(ConfigurationTypes.Firmware, "");
                                ucFirmwareForm_SetConfigurationType(ConfigurationTypes.Firmware);
                            }
                        }
                        dlgMsg = null;
                    }
                    else
                    {
                        UpdateScannerDataBINDER.NewFirmware = (dlgLoad.ReturnDataObject as SelectFirmwareItem).Firmware;
                        UpdateScannerDataBINDER.NewFirmwareUri = (dlgLoad.ReturnDataObject as SelectFirmwareItem).FirmwareUri;
                        UpdateScannerDataBINDER.PlugInVersion = (dlgLoad.ReturnDataObject as SelectFirmwareItem).PlugInVersion;
                        this.ucFirmwareForm.txtNotes.Text = UpdateScannerDataBINDER.PlugInVersion.ReleaseNotes;
                    }
                }
                else 
                {
                    UpdateScannerDataBINDER.NewFirmware = (dlgLoad.ReturnDataObject as SelectFirmwareItem).Firmware; 
                    UpdateScannerDataBINDER.NewFirmwareUri = (dlgLoad.ReturnDataObject as SelectFirmwareItem).FirmwareUri;
                    UpdateScannerDataBINDER.PlugInVersion = (dlgLoad.ReturnDataObject as SelectFirmwareItem).PlugInVersion;
                    this.ucFirmwareForm.txtNotes.Text = UpdateScannerDataBINDER.PlugInVersion.ReleaseNotes;
                }
            }
            dlgLoad = null;
        }

        /// <summary>
        /// Shows only the last backslash-separated part of the name. Split always yields at least
        /// one part, so "C:\cfg\store.cfg" becomes "store.cfg", and a name with no backslash, such
        /// as the USB scanner text, is shown whole.
        /// </summary>
        private void ShowInvalidConfiguratinError(string filename)
        {
            String[] substrings = filename.Split('\\');
            string _file = string.Empty;
            if (substrings.Length > 0)
                _file = substrings[substrings.Length - 1];

            MessageDialog dlgMsg = new MessageDialog();
            dlgMsg.SetMessageDialogType(MessageDialogType.DSLConfigError, _file);
            dlgMsg.Owner = ApplicationManager.GetManager().MainWindowObject as Window; 
            dlgMsg.ShowDialog();
            dlgMsg = null;
        }
        /// <summary>
        /// Trims the name the same way as ShowInvalidConfiguratinError and shows the
        /// plug-in-not-found message.
        /// </summary>
        private void ShowConfigurationPluginNotFoundError(string filename)
        {
            String[] substrings = filename.Split('\\');
            string _file = string.Empty;
            if (substrings.Length > 0)
                _file = substrings[substrings.Length - 1];

            MessageDialog dlgMsg = new MessageDialog();
            dlgMsg.SetMessageDialogType(MessageDialogType.DSLConfigPlugInNotFound, _file);
            dlgMsg.Owner = ApplicationManager.GetManager().MainWindowObject as Window; 
            dlgMsg.ShowDialog();
            dlgMsg = null;
        }

        /// <summary>
        /// Stamps the object with the current time in dd/MMM/yyyy HH:mm form, sets its activity
        /// text and appends it to the session report. The stamps are written on the object passed
        /// in; callers pass the result of Scanner.Clone().
        /// </summary>
        void RecordActivity(string activity, RSMScanner scanner)
        {
            scanner.TimeStamp = DateTime.Now.ToString("dd/MMM/yyyy HH:mm");
            scanner.DateTimeStamp = DateTime.Now;

            scanner.Activity = activity;
            _ActivityData.ReportScanItem.Add(scanner);
        }

        

        /// <summary>
        /// Subscribes six handlers on the application manager's shared RSM control: configuration
        /// progress and completion, firmware progress and completion, and scanner found and lost.
        /// Calling it twice would attach each handler twice; the Loaded guard calls it once.
        /// </summary>
        public void StartListner()
        {
            ApplicationManager manager = ApplicationManager.GetManager();
            manager.RSMControl.ConfigureScannersProgressChanged +=
                 new ConfigureScannersProgressChangedEventHandler(rsmCtrl_ConfigureScannersProgressChanged);
            manager.RSMControl.ConfigureScannersCompleted +=
                new RSMAsyncCompletedEventHandler(rsmCtrl_ConfigureScannersCompleted);


            manager.RSMControl.UpdateFirmwareProgressChanged +=
                new UpdateFirmwareProgressChangedEventHandler(rsmCtrl_UpdateFirmwareProgressChanged);

            manager.RSMControl.UpdateFirmwareCompleted +=
                new RSMAsyncCompletedEventHandler(rsmCtrl_UpdateFirmwareCompleted);

            manager.RSMControl.ScannersFound += new RSMScannerDiscoveryEventHandler(this.ScannerFound);
            manager.RSMControl.ScannersLost += new RSMScannerDiscoveryEventHandler(this.ScannerLost);
        }

        /// <summary>
        /// Detaches the same six handlers. Removing a freshly built delegate works because
        /// delegates compare by target and method.
        /// </summary>
        public void StopListner()
        {
            ApplicationManager manager = ApplicationManager.GetManager();
            manager.RSMControl.ConfigureScannersProgressChanged -=
                 new ConfigureScannersProgressChangedEventHandler(rsmCtrl_ConfigureScannersProgressChanged);
            manager.RSMControl.ConfigureScannersCompleted -=
                new RSMAsyncCompletedEventHandler(rsmCtrl_ConfigureScannersCompleted);


            manager.RSMControl.UpdateFirmwareProgressChanged -=
                new UpdateFirmwareProgressChangedEventHandler(rsmCtrl_UpdateFirmwareProgressChanged);

            manager.RSMControl.UpdateFirmwareCompleted -=
                new RSMAsyncCompletedEventHandler(rsmCtrl_UpdateFirmwareCompleted);

            manager.RSMControl.ScannersFound -= new RSMScannerDiscoveryEventHandler(this.ScannerFound);
            manager.RSMControl.ScannersLost -= new RSMScannerDiscoveryEventHandler(this.ScannerLost);
        }

        /// <summary>
        /// Detaches only discovery and leaves the firmware and configuration handlers attached.
        /// Progress is still reported, but returning scanners no longer trigger the configuration
        /// step.
        /// </summary>
        public void StopHotSwapListner()
        {
            ApplicationManager manager = ApplicationManager.GetManager();
            manager.RSMControl.ScannersFound -= new RSMScannerDiscoveryEventHandler(this.ScannerFound);
            manager.RSMControl.ScannersLost -= new RSMScannerDiscoveryEventHandler(this.ScannerLost);
        }

        #region NG Dialog Events
        
        /// <summary>
        /// Opens a modal manual update check for the plug-in's latest version and this scanner's
        /// model.
        /// </summary>
        void ucFirmwareForm_CheckForUpdates()
        {
            ConfigPopupDialog dlgLoad = new ConfigPopupDialog();
            CheckForUpdatesInfo Data = new CheckForUpdatesInfo();
            Data.UpdateType = CheckForUpdatesType.ScannerManual;
            Data.PluginVersion = _ScannerPlugIn.LatestPlugIn;
            Data.Model = _Scanner.Model;
            dlgLoad.SetDialogDisplayType(LoadDialogType.ScannerUpdate, Data);
            dlgLoad.Owner = ApplicationManager.GetManager().MainWindowObject as Window; 
            dlgLoad.ShowDialog();
            dlgLoad = null;
        }

        /// <summary>
        /// Reads the connected scanner's current configuration into _ScannerObject and saves it to
        /// disk, storing the saved path as the configuration to reapply after the upload.
        /// Invalid-configuration, missing-plug-in, failed-read and firmware-resident states stop
        /// the bar, set an error message and show a dialog. These states and an empty save path
        /// return false. Every return path first puts the cursor back to the arrow.
        /// </summary>
        private bool BackUpCurrentSettigns()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            _ScannerObject = ApplicationManager.GetManager().GetScanner(Scanner);
            if (_ScannerObject != null)
            {
                if (_ScannerObject.State == ScannerObjectStates.InvalidConfigurationFile)
                {
                    // Marking the update done keeps a later sighting of this scanner from starting
                    // the configuration step.
                    _IsDone = true;
                    UpdateScannerDataBINDER.BarberPoleState = "STOP";
                    UpdateScannerDataBINDER.UpdateProgressMessage = "Error backing up settings";
                    ShowInvalidConfiguratinError("USB Connected scanner: " + Scanner.SerialNumber);
                }
                else if (_ScannerObject.State == ScannerObjectStates.InvalidPlugin)
                {
                    _IsDone = true;
                    UpdateScannerDataBINDER.BarberPoleState = "STOP";
                    UpdateScannerDataBINDER.UpdateProgressMessage = "Error backing up settings";
                    ShowConfigurationPluginNotFoundError("USB Connected scanner: " + Scanner.SerialNumber);
                }
                else if (_ScannerObject.State == ScannerObjectStates.ReadFailed ||
                        _ScannerObject.State == ScannerObjectStates.FirmwareResident)
                {
                    _IsDone = true;
                    UpdateScannerDataBINDER.BarberPoleState = "STOP";
                    UpdateScannerDataBINDER.UpdateProgressMessage = "Error backing up settings";
                    ShowConfigurationReadError();
                }
                else
                {
                    // A null or empty path means nothing was saved, and the method falls through
                    // to return false without a message.
                    string _strFileName = SaveCurrentSettingsToDisk(_ScannerObject);
                    if (_strFileName != null && _strFileName != "")
                    {
                        UpdateScannerDataBINDER.NewConfigurationUri = _strFileName;
                        Mouse.OverrideCursor = Cursors.Arrow; 
                        return true;
                    }
                    
                }

            }
            Mouse.OverrideCursor = Cursors.Arrow; 
            return false;
        }

        /// <summary>
        /// Works like BackUpCurrentSettigns, but builds the default configuration of the selected
        /// plug-in version, names it Default and saves that. Unlike the backup, its error branches
        /// leave _IsDone unchanged. The saved path makes NewConfigurationUri non-empty, which
        /// ScannerFound requires before it acts in Firmware mode.
        /// </summary>
        private bool GetDefaultConfiguration()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            _ScannerObject = ApplicationManager.GetManager().GetScanner(UpdateScannerDataBINDER.PlugInVersion);
            if (_ScannerObject != null)
            {
                _ScannerObject.ConfigName = "Default";
                if (_ScannerObject.State == ScannerObjectStates.InvalidConfigurationFile)
                {
                    UpdateScannerDataBINDER.BarberPoleState = "STOP";
                    UpdateScannerDataBINDER.UpdateProgressMessage = "Error getting default settings";
                    ShowInvalidConfiguratinError("USB Connected scanner: " + Scanner.SerialNumber);
                }
                else if (_ScannerObject.State == ScannerObjectStates.InvalidPlugin)
                {
                    UpdateScannerDataBINDER.BarberPoleState = "STOP";
                    UpdateScannerDataBINDER.UpdateProgressMessage = "Error getting default settings";
                    ShowConfigurationPluginNotFoundError("USB Connected scanner: " + Scanner.SerialNumber);
                }
                else if (_ScannerObject.State == ScannerObjectStates.ReadFailed ||
                        _ScannerObject.State == ScannerObjectStates.FirmwareResident)
                {
                    UpdateScannerDataBINDER.BarberPoleState = "STOP";
                    UpdateScannerDataBINDER.UpdateProgressMessage = "Error getting default settings";
                    ShowConfigurationReadError();
                }
                else
                {
                    string _strFileName = SaveCurrentSettingsToDisk(_ScannerObject);
                    if (_strFileName != null && _strFileName != "")
                    {
                        UpdateScannerDataBINDER.NewConfigurationUri = _strFileName;
                        Mouse.OverrideCursor = Cursors.Arrow; 
                        return true;
                    }
                        
                }

            }
            Mouse.OverrideCursor = Cursors.Arrow; 
            return false;
        }
        /// <summary>
        /// Returns the path of the saved file; callers treat null or empty as nothing saved.
        /// </summary>
        private string SaveCurrentSettingsToDisk(Scanner DOMScannerObj)
        {
            
            return ApplicationManager.GetManager().SaveScannerConfiguration(DOMScannerObj);
        }
        private void ShowConfigurationReadError()
        {
            MessageDialog dlgMsg = new MessageDialog();
            dlgMsg.SetMessageDialogType(MessageDialogType.DSLReadError);
            dlgMsg.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            dlgMsg.ShowDialog();
            dlgMsg = null;
        }

        /// <summary>
        /// Second half of the reset-to-defaults path, run when the scanner reappears after
        /// LoadConfiguration reset it. It ends the update: it refreshes the configuration name and
        /// records the new firmware. It then logs and counts a success, shows the completion text
        /// at 100 percent and requests the SuccessfulUpdate state with a 500 argument.
        /// </summary>
        void UpdateAfterResettoDefault()
        {
            autoEvent.Reset();
            if (_ScannerObject != null)
            {

                _IsDone = false;
                _IsDone = true;
                // RefreshConfigName works on a clone passed by ref. Only the clone's ConfigName
                // and IsRSM2 are copied back to Scanner, and only when the call returns RSM_OK.
                RSMScanner refreshedScanner = this.Scanner.Clone();

                if (NGApplicationManager.ApplicationManager.GetManager().RefreshConfigName(ref refreshedScanner) == NGScannerCommunication.RSMStatus.RSM_OK)
                {
                    Scanner.ConfigName = refreshedScanner.ConfigName;
                    Scanner.IsRSM2 = refreshedScanner.IsRSM2;
                }
                else
                {
                    // If the name cannot be read back, a nonblank name gets " *" appended once:
                    // "Retail" becomes "Retail *", "Retail *" stays as it is, and a blank name is
                    // left alone.
                    if (Scanner.ConfigName.Trim().Length > 0 && !Scanner.ConfigName.EndsWith(" *"))
                    {
                        Scanner.ConfigName += " *";
                    }
                }

                this.Scanner.Firmware = UpdateScannerDataBINDER.PlugInVersion.Firmware;
                RecordActivity("Upload Complete", this.Scanner.Clone());
                _ActivityData.UpdateSuccessTotal += 1;
                ucFindScannerButtons.ShowUpdateAnother();
                UpdateScannerDataBINDER.ShowProgressButtons = System.Windows.Visibility.Visible;
                UpdateScannerDataBINDER.ShowCancelButton = System.Windows.Visibility.Hidden;
                UpdateScannerDataBINDER.UpdateProgressMessage = "Firmware update & resetting to default complete";
                UpdateScannerDataBINDER.UpdateProgressPercentage = 100;
                ApplicationManager.GetManager().SetRSMScannerStateAsync(Scanner, RSMScannerStates.SuccessfulUpdate, 500);
                autoEvent.Set();
            }
        }
        /// <summary>
        /// First step after the rebooted scanner is found, or after the auto-config timeout. In
        /// Firmware mode it resets the scanner to defaults and sets "Resetting to default...",
        /// which ScannerFound reads on the next sighting to call UpdateAfterResettoDefault.
        /// Otherwise it starts an asynchronous load of NewConfigurationUri, finished by
        /// rsmCtrl_ConfigureScannersCompleted. The shared event is set again only inside the
        /// non-null branch.
        /// </summary>
        void LoadConfiguration()
        {
            autoEvent.Reset();
            if (_ScannerObject != null)
            {

                _IsDone = false;

                // After one progress event at 0 percent this makes it step 4: 1 at upload start, 2
                // at the first progress event, 3 at completion.
                _CurrentStep++;

                if (UpdateScannerDataBINDER.ConfigurationType == ConfigurationTypes.Firmware)
                {
                    UpdateScannerDataBINDER.TimeoutMessage = "";
                    UserState = Guid.NewGuid();
                    UpdateScannerDataBINDER.UpdateProgressMessage = "Resetting to default...";
                    ApplicationManager.GetManager().RSMControl.SetScannerDefaults(Scanner, SetDefaultsTypes.NDefaultMode);
                    // The reset call is made first, then the thread blocks for two seconds before
                    // the configuration name is read back.
                    Thread.Sleep(2000);
                    RSMScanner refreshedScanner = this.Scanner.Clone();

                    if (NGApplicationManager.ApplicationManager.GetManager().RefreshConfigName(ref refreshedScanner) == NGScannerCommunication.RSMStatus.RSM_OK)
                    {
                        Scanner.ConfigName = refreshedScanner.ConfigName;
                        Scanner.IsRSM2 = refreshedScanner.IsRSM2;
                    }
                    else
                    {
                        if (Scanner.ConfigName.Trim().Length > 0 && !Scanner.ConfigName.EndsWith(" *"))
                        {
                            Scanner.ConfigName += " *";
                        }
                    }
                   

                    this.Scanner.Firmware = UpdateScannerDataBINDER.PlugInVersion.Firmware;
                    RecordActivity("Resetting to Default", this.Scanner.Clone());
                    // The reset counts as a success here, and UpdateAfterResettoDefault counts
                    // another when the scanner returns, so one update in this mode adds two to
                    // UpdateSuccessTotal.
                    _ActivityData.UpdateSuccessTotal += 1;
                   
                    autoEvent.Set();
                }
                else
                {
                    // The percentage starts at 1, and the loading-configuration text keeps IsBusy
                    // true until a progress or completion handler replaces it.
                    UpdateScannerDataBINDER.UpdateProgressPercentage = 1;
                    UpdateScannerDataBINDER.UpdateProgressMessage = "Step " + _CurrentStep.ToString() + " - Loading configuration: " + _ScannerObject.ConfigName;
                    UpdateScannerDataBINDER.TimeoutMessage = "";
                    UserState = Guid.NewGuid();
                    // The completion is handled by rsmCtrl_ConfigureScannersCompleted, which does
                    // not compare UserState.
                    ApplicationManager.GetManager().RSMControl.ConfigureScannersAsync(UserState, Scanner, UpdateScannerDataBINDER.NewConfigurationUri);

                    this.Scanner.Firmware = UpdateScannerDataBINDER.PlugInVersion.Firmware;
                    RecordActivity("Loading configuration", this.Scanner.Clone());
                    autoEvent.Set();

                }
            }
        }

        /// <summary>
        /// Ends the configuration step. _IsDone is set first so no further sighting restarts it. An
        /// error marks the scanner unsuccessful and counts a failure. Success refreshes the name,
        /// records the new firmware and counts a success. Both paths offer the next scanner and
        /// hide cancel.
        /// </summary>
        void rsmCtrl_ConfigureScannersCompleted(object sender, RSMAsyncCompletedEventArgs e)
        {
            autoEvent.Reset(); 
            _IsDone = true;
            if (e.Error != null)
            {
                ApplicationManager.GetManager().SetRSMScannerStateAsync(Scanner, RSMScannerStates.UnsuccessfulUpdate);
                UpdateScannerDataBINDER.BarberPoleState = "STOP";
                UpdateScannerDataBINDER.UpdateProgressMessage = "Error loading configuration";
                RecordActivity("Upload error", this.Scanner.Clone());
                _ActivityData.UpdateFailTotal += 1;
            }
            else
            {

                ApplicationManager.GetManager().SetRSMScannerStateAsync(Scanner, RSMScannerStates.SuccessfulUpdate);
                RSMScanner refreshedScanner = this.Scanner.Clone();
                if (NGApplicationManager.ApplicationManager.GetManager().RefreshConfigName(ref refreshedScanner) == NGScannerCommunication.RSMStatus.RSM_OK)
                {
                    Scanner.ConfigName = refreshedScanner.ConfigName;
                    Scanner.IsRSM2 = refreshedScanner.IsRSM2;
                }
                else 
                {
                    if (Scanner.ConfigName.Trim().Length > 0 && !Scanner.ConfigName.EndsWith(" *"))
                    {
                        Scanner.ConfigName += " *";
                    }

                }

                this.Scanner.Firmware = UpdateScannerDataBINDER.PlugInVersion.Firmware;
                RecordActivity("Upload complete", this.Scanner.Clone());
                _ActivityData.UpdateSuccessTotal += 1;
                UpdateScannerDataBINDER.UpdateProgressMessage = "Firmware update & configuration load complete";
            }
            ucFindScannerButtons.ShowUpdateAnother();
            UpdateScannerDataBINDER.ShowProgressButtons = System.Windows.Visibility.Visible;
            UpdateScannerDataBINDER.ShowCancelButton = System.Windows.Visibility.Hidden;


            autoEvent.Set();
        }

        /// <summary>
        /// A non-OK status ends the configuration step as failed, with the same display as an error
        /// completion; otherwise only the percentage is copied to the binder. This handler leaves
        /// _IsDone as it is.
        /// </summary>
        void rsmCtrl_ConfigureScannersProgressChanged(object sender, ConfigureScannersProgressChangedEventArgs e)
        {
            autoEvent.Reset();
            if (e.Status != RSMStatus.RSM_OK)
            {
                ApplicationManager.GetManager().SetRSMScannerStateAsync(Scanner, RSMScannerStates.UnsuccessfulUpdate);
                UpdateScannerDataBINDER.BarberPoleState = "STOP";
                UpdateScannerDataBINDER.UpdateProgressMessage = "Error loading configuration";
                RecordActivity("Upload error", this.Scanner.Clone());
                _ActivityData.UpdateFailTotal += 1;
                ucFindScannerButtons.ShowUpdateAnother();
                UpdateScannerDataBINDER.ShowProgressButtons = System.Windows.Visibility.Visible;
                UpdateScannerDataBINDER.ShowCancelButton = System.Windows.Visibility.Hidden;
            }
            else
            {
                UpdateScannerDataBINDER.UpdateProgressPercentage = e.ProgressPercentage;
            }

            autoEvent.Set();
        }
        /// <summary>
        /// Loads a configuration file into _ScannerObject. On an invalid or unreadable file or a
        /// missing plug-in it shows the error, clears the object and returns false. A null result
        /// returns false without a message.
        /// </summary>
        bool LoadDOM(string strConfigLocation)
        {
            _ScannerObject = ApplicationManager.GetManager().GetScanner(strConfigLocation);
            if (_ScannerObject != null)
            {
                // Here ReadFailed gets the invalid-file message, while the backup and default
                // paths show the read-error dialog for it.
                if (_ScannerObject.State == ScannerObjectStates.InvalidConfigurationFile || _ScannerObject.State == ScannerObjectStates.ReadFailed)
                {
                    ShowInvalidConfiguratinError(strConfigLocation);
                    _ScannerObject = null;
                    return false;
                }
                else if (_ScannerObject.State == ScannerObjectStates.InvalidPlugin)
                {
                    ShowConfigurationPluginNotFoundError(strConfigLocation);
                    _ScannerObject = null;
                    return false;
                }
                return true; 
            }
            return false;
        }
      

        /// <summary>
        /// Entry point of the form's update button. In DSL mode it prepares the configuration file
        /// the chosen type needs. It then raises SetDataAndFirmware with the firmware path,
        /// configuration path, plug-in version and type, and the host performs the update. Outside
        /// DSL mode UpdateSingleScannerFirmware runs it here.
        /// </summary>
        void ucFirmwareForm_UpdateFirmware()
        {
            if (_IsDSL)
            {
                if (UpdateScannerDataBINDER.ConfigurationType == ConfigurationTypes.Settings)
                {
                    
                    // A failed backup has already shown its error, so the event is not raised.
                    if (!BackUpCurrentSettigns())
                        return;

                    FirmwareUpdateItem _FirmwareUpdateData = new FirmwareUpdateItem();
                        
                    _FirmwareUpdateData.FirmwareFileUri = UpdateScannerDataBINDER.NewFirmwareUri;
                    _FirmwareUpdateData.ConfigurationFileUri = UpdateScannerDataBINDER.NewConfigurationUri;
                    _FirmwareUpdateData.PlugInVersionObject = UpdateScannerDataBINDER.PlugInVersion;
                   _FirmwareUpdateData.ConfigurationType = UpdateScannerDataBINDER.ConfigurationType;

                    RaiseNGFindScannerRoutedEventDSL(FindScannerAction.SetDataAndFirmware, _FirmwareUpdateData);
                }
                else if (UpdateScannerDataBINDER.ConfigurationType == ConfigurationTypes.Firmware)
                {
                    MessageDialog dlgMsg = new MessageDialog();
                    dlgMsg.SetMessageDialogType(MessageDialogType.LoseSettings);
                    dlgMsg.Owner = ApplicationManager.GetManager().MainWindowObject as Window; 

                    dlgMsg.ShowDialog();
                    // Declining the settings-loss warning raises nothing and leaves the form as it
                    // was.
                    if (dlgMsg.ActionType == MessageActionType.Continue)
                    {
                        this.ucFirmwareForm.SetFirmwareFormForUpdate();

                        if (!GetDefaultConfiguration())
                            return;

                        FirmwareUpdateItem _FirmwareUpdateData = new FirmwareUpdateItem();

                        _FirmwareUpdateData.FirmwareFileUri = UpdateScannerDataBINDER.NewFirmwareUri;
                        _FirmwareUpdateData.ConfigurationFileUri = UpdateScannerDataBINDER.NewConfigurationUri;
                        _FirmwareUpdateData.PlugInVersionObject = UpdateScannerDataBINDER.PlugInVersion;
                        _FirmwareUpdateData.ConfigurationType = UpdateScannerDataBINDER.ConfigurationType;

                        RaiseNGFindScannerRoutedEventDSL(FindScannerAction.SetDataAndFirmware, _FirmwareUpdateData);

                    }
                }
                else
                {

                    // Configuration type: the file chosen on the form is already in
                    // NewConfigurationUri, so it is passed on as it is.
                    FirmwareUpdateItem _FirmwareUpdateData = new FirmwareUpdateItem();

                    _FirmwareUpdateData.FirmwareFileUri = UpdateScannerDataBINDER.NewFirmwareUri;
                    _FirmwareUpdateData.ConfigurationFileUri = UpdateScannerDataBINDER.NewConfigurationUri;
                    _FirmwareUpdateData.PlugInVersionObject = UpdateScannerDataBINDER.PlugInVersion;
                    _FirmwareUpdateData.ConfigurationType = UpdateScannerDataBINDER.ConfigurationType;

                    RaiseNGFindScannerRoutedEventDSL(FindScannerAction.SetDataAndFirmware, _FirmwareUpdateData);
                }
            }
            else
            {
                UpdateSingleScannerFirmware();
            }
        }

        
        /// <summary>
        /// Starts the upload for the current scanner. Each branch first prepares the configuration
        /// to reapply afterwards: a backup for Settings, defaults after confirmation for Firmware,
        /// or the loaded file for Configuration. It then switches the UI to loading mode, sets Step
        /// 1 at 0 percent, logs "Update firmware" and calls UpdateScannerFirmwareAsync with a fresh
        /// UserState. Clearing _IsDone lets ScannerFound react when the scanner returns.
        /// </summary>
        private void UpdateSingleScannerFirmware()
        {
            
                // Without a scanner the attempt counts as a failure, and only the update-another
                // option is offered.
                if (Scanner == null)
                {
                    _IsDone = true;
                    _ActivityData.UpdateFailTotal += 1;
                    ucFindScannerButtons.ShowUpdateAnother();

                    return;
                }


                if (UpdateScannerDataBINDER.ConfigurationType == ConfigurationTypes.Settings)
                {

                    _IsDone = false;
                    ucFindScannerButtons.SwitchUIToLoadingMode();
                    this.ucFindScannerSingleUpdateFirmwareProgress.Visibility = System.Windows.Visibility.Visible;
                    UpdateScannerDataBINDER.UpdateProgressMessage = "Saving current settings...";
                    if(BackUpCurrentSettigns() == false)
                    {
                        RecordActivity("Update error", this.Scanner.Clone());
                        _ActivityData.UpdateFailTotal += 1;
                        // A zero percentage is raised to 1; any other value stays.
                        if (UpdateScannerDataBINDER.UpdateProgressPercentage == 0)
                        {
                            UpdateScannerDataBINDER.UpdateProgressPercentage = 1;
                        }
                        ucFindScannerButtons.ShowUpdateAnother();
                        UpdateScannerDataBINDER.ShowProgressButtons = System.Windows.Visibility.Visible;
                        UpdateScannerDataBINDER.ShowCancelButton = System.Windows.Visibility.Hidden;
                        return;
                    }
                    // The step counter becomes 1 for the upload; the first progress event moves it
                    // on.
                    _CurrentStep++;

                    UpdateScannerDataBINDER.UpdateProgressMessage = "Step 1 - Initializing firmware update...";
                    UpdateScannerDataBINDER.UpdateProgressPercentage = 0;
                    RecordActivity("Update firmware", this.Scanner.Clone());
                    ApplicationManager manager = ApplicationManager.GetManager();
                    UserState = Guid.NewGuid();
                    manager.RSMControl.UpdateScannerFirmwareAsync(UserState, Scanner, UpdateScannerDataBINDER.NewFirmwareUri);

                }
                else if (UpdateScannerDataBINDER.ConfigurationType == ConfigurationTypes.Firmware)
                {
                    MessageDialog dlgMsg = new MessageDialog();
                    dlgMsg.SetMessageDialogType(MessageDialogType.LoseSettings);
                    dlgMsg.Owner = ApplicationManager.GetManager().MainWindowObject as Window; 
                    
                    dlgMsg.ShowDialog();
                    // Only Continue proceeds; any other answer leaves the form and binder
                    // untouched.
                    if (dlgMsg.ActionType == MessageActionType.Continue)
                    {
                        this.ucFirmwareForm.SetFirmwareFormForUpdate();
                        _IsDone = false;
                        ucFindScannerButtons.SwitchUIToLoadingMode();
                        this.ucFindScannerSingleUpdateFirmwareProgress.Visibility = System.Windows.Visibility.Visible;

                        if (!GetDefaultConfiguration())
                        {
                            RecordActivity("Update error", this.Scanner.Clone());
                            _ActivityData.UpdateFailTotal += 1;

                            if (UpdateScannerDataBINDER.UpdateProgressPercentage == 0)
                            {
                                UpdateScannerDataBINDER.UpdateProgressPercentage = 1;
                            }
                            ucFindScannerButtons.ShowUpdateAnother();
                            UpdateScannerDataBINDER.ShowProgressButtons = System.Windows.Visibility.Visible;
                            UpdateScannerDataBINDER.ShowCancelButton = System.Windows.Visibility.Hidden;
                            return;
                        }

                        _CurrentStep++;

                        UpdateScannerDataBINDER.UpdateProgressMessage = "Step 1 - Initializing firmware update...";
                        UpdateScannerDataBINDER.UpdateProgressPercentage = 0;
                        RecordActivity("Update firmware", this.Scanner.Clone());
                        ApplicationManager manager = ApplicationManager.GetManager();
                        UserState = Guid.NewGuid();
                        manager.RSMControl.UpdateScannerFirmwareAsync(UserState, Scanner, UpdateScannerDataBINDER.NewFirmwareUri);
                    }
                }
                else
                {
                    _IsDone = false;
                    ucFindScannerButtons.SwitchUIToLoadingMode();
                    this.ucFindScannerSingleUpdateFirmwareProgress.Visibility = System.Windows.Visibility.Visible;
                    _CurrentStep++;
                    UpdateScannerDataBINDER.UpdateProgressMessage = "Step 1 - Initializing firmware update...";
                    UpdateScannerDataBINDER.UpdateProgressPercentage = 0;
                    RecordActivity("Update firmware", this.Scanner.Clone());
                    ApplicationManager manager = ApplicationManager.GetManager();
                    UserState = Guid.NewGuid();
                    
                    manager.RSMControl.UpdateScannerFirmwareAsync(UserState, Scanner, UpdateScannerDataBINDER.NewFirmwareUri);

                }
            
        }
       
        /// <summary>
        /// Cancel on the form itself, shown in DSL mode: it marks the update done and hands the
        /// dialog cancel to the host.
        /// </summary>
        void ucFirmwareForm_CancelFirmwareUpdate()
        {
            _IsDone = true;
            RaiseNGFindScannerRoutedEvent(FindScannerAction.DialogCancel, null);
        }
        /// <summary>
        /// Handles the end of the upload. The UserState test compares object references, so it
        /// matches only the object stored by the latest request. Cancelled ends the attempt.
        /// FirmwareResident may still be carried on as a success, and other errors end it as
        /// failed. Success moves to Step 3, starts the reboot timer and activates the new firmware,
        /// after which ScannerFound continues.
        /// </summary>
        void rsmCtrl_UpdateFirmwareCompleted(object sender, RSMAsyncCompletedEventArgs e)
        {

            if (e.UserState == UserState)
            {
                if (e.Status == RSMStatus.CmdCancelled)
                {
                    // The scanner is shown as not connected, and the attempt is logged and counted
                    // as a failure.
                    ApplicationManager.GetManager().SetRSMScannerStateAsync(Scanner, RSMScannerStates.NotCurrentlyConnected, 2000);
                    _IsDone = true;
                    RaiseNGFindScannerRoutedEvent(FindScannerAction.DialogCancel);
                    RecordActivity("Update canceled", this.Scanner.Clone());
                    _ActivityData.UpdateFailTotal += 1;
                    if (_CloseAfterCancel)
                    {
                        RaiseNGFindScannerRoutedEvent(FindScannerAction.DialogCancel);
                    }
                }
                else if (e.Error != null)
                {
                    
                    ShowFirmwareUpdateError(e.Status);
                    // For models whose upper-cased name starts with the prefix tested below, a
                    // firmware-resident result is handled like a normal success, including the
                    // reboot. Other models are logged as firmware resident and counted as a
                    // success without a reboot.
                    if (e.Status == RSMStatus.FirmwareResident)
                    {
                        if (this.Scanner.Model.ToUpper().StartsWith("DS9808"))
                        {
                            _CurrentStep++;
                            
                            UpdateScannerDataBINDER.UpdateProgressPercentage = 0;
                            UpdateScannerDataBINDER.UpdateProgressMessage = "Step 3 - Rebooting scanner, please wait...";
                            this.Scanner.Firmware = UpdateScannerDataBINDER.PlugInVersion.Firmware;
                            RecordActivity("Update complete", this.Scanner.Clone());
                            _ActivityData.UpdateSuccessTotal += 1;
                            UpdateScannerDataBINDER.StartRebootTimer();
                            RebootScanner(Scanner);
                           
                        }
                        else
                        {
                            RecordActivity("Firmware resident", this.Scanner.Clone());
                            _ActivityData.UpdateSuccessTotal += 1;
                            
                            // Without a reboot there is no sighting to wait for. Other types
                            // therefore start the auto-config timer, whose timeout calls
                            // LoadConfiguration, after a two-second block of this thread. With
                            // Settings the update finishes here.
                            if (UpdateScannerDataBINDER.ConfigurationType != ConfigurationTypes.Settings)
                            {
                                Thread.Sleep(2000);
                                UpdateScannerDataBINDER.StartAutoConfigTimer();
                            }
                            else
                            {
                                _IsDone = true;
                                ApplicationManager.GetManager().SetRSMScannerStateAsync(Scanner, RSMScannerStates.SuccessfulUpdate);
                                UpdateScannerDataBINDER.UpdateProgressMessage = "Firmware update & configuration load complete";
                                ucFindScannerButtons.ShowUpdateAnother();
                                UpdateScannerDataBINDER.ShowProgressButtons = System.Windows.Visibility.Visible;
                                UpdateScannerDataBINDER.ShowCancelButton = System.Windows.Visibility.Hidden;

                                
                            }
                        }

                    }
                    else
                    {
                        
                        // The error display was already set by ShowFirmwareUpdateError; this
                        // branch only logs, counts and offers the next scanner.
                        _IsDone = true;
                        RecordActivity("Update error", this.Scanner.Clone());
                        _ActivityData.UpdateFailTotal += 1;
                        if (UpdateScannerDataBINDER.UpdateProgressPercentage == 0)
                        {
                            UpdateScannerDataBINDER.UpdateProgressPercentage = 1;
                        }
                        ucFindScannerButtons.ShowUpdateAnother();
                        UpdateScannerDataBINDER.ShowProgressButtons = System.Windows.Visibility.Visible;
                        UpdateScannerDataBINDER.ShowCancelButton = System.Windows.Visibility.Hidden;
                        
                    }
                }
                else
                {

                    // Success: the step counter goes to 3 and the bar restarts at 0 for the
                    // reboot. The reboot timer fails the update if the scanner is not found again
                    // in time; ScannerFound stops it otherwise.
                    _CurrentStep++;
                    UpdateScannerDataBINDER.UpdateProgressPercentage = 0;
                    UpdateScannerDataBINDER.UpdateProgressMessage = "Step 3 - Rebooting scanner, please wait...";
                    this.Scanner.Firmware = UpdateScannerDataBINDER.PlugInVersion.Firmware;
                    RecordActivity("Update complete", this.Scanner.Clone());
                    _ActivityData.UpdateSuccessTotal += 1;
                    UpdateScannerDataBINDER.StartRebootTimer();
                    RebootScanner(Scanner);
                }
            }
        }

        /// <summary>
        /// The first event after the binder shows 0 percent switches the text to Step 2 and
        /// advances the step counter; later events only copy the percentage. An event reporting 0
        /// percent leaves the binder at 0, so the next event advances the counter again.
        /// </summary>
        void rsmCtrl_UpdateFirmwareProgressChanged(object sender, UpdateFirmwareProgressChangedEventArgs e)
        {

            if (UpdateScannerDataBINDER.UpdateProgressPercentage == 0)
            {
                _CurrentStep++;
                UpdateScannerDataBINDER.UpdateProgressMessage = "Step 2 - Updating firmware";
               
            }
            UpdateScannerDataBINDER.UpdateProgressPercentage = e.ProgressPercentage;
        }
        
        /// <summary>
        /// Returns the file name between the last backslash and the last four characters. For
        /// "C:\fw\abc.dat" the backslash is at index 5, giving "abc". A path with no backslash, or
        /// with one only at index 0, returns empty. A name shorter than four characters makes
        /// Substring throw, and the catch turns that into empty.
        /// </summary>
        string GetFirmwareName(string file)
        {
            string _Filename;
            int len = file.LastIndexOf("\\");
            if (len > 0)
            {
                try
                {
                    _Filename = file.Substring(len + 1, file.Length - (len + 1) - 4);
                }
                catch
                {
                    _Filename = string.Empty;
                }
            }
            else
                return string.Empty;

            return _Filename;
        }
        /// <summary>
        /// Sets the binder for a failed upload. TransactionFailed also shows the connection error.
        /// FirmwareResident sets 100 percent and its own text without stopping the bar, since the
        /// completion handler may still carry on from that result. Every other status stops the bar
        /// with the generic error.
        /// </summary>
        private void ShowFirmwareUpdateError(RSMStatus status)
        {
            switch (status)
            {
                case RSMStatus.TransactionFailed:
                    {
                        UpdateScannerDataBINDER.BarberPoleState = "STOP";
                        UpdateScannerDataBINDER.ShowConnectionError = System.Windows.Visibility.Visible;
                        UpdateScannerDataBINDER.UpdateProgressMessage = "Error updating firmware";
                        break;
                    }
                case RSMStatus.FirmwareResident:
                    {
                        UpdateScannerDataBINDER.UpdateProgressPercentage = 100;
                        UpdateScannerDataBINDER.UpdateProgressMessage = "Firmware resident";
                      
                        break;
                    }
                default:
                    {
                        
                        UpdateScannerDataBINDER.BarberPoleState = "STOP";
                        UpdateScannerDataBINDER.UpdateProgressMessage = "Error updating firmware";
                        break;
                    }


            }
        }
        /// <summary>
        /// Activates the uploaded firmware on the scanner, records the new firmware version on
        /// Scanner and logs a Reboot entry.
        /// </summary>
        private object RebootScanner(RSMScanner scanner)
        {
            object _UserState = Guid.NewGuid();
            ApplicationManager.GetManager().RSMControl.ActivateNewFirmware(scanner);

            this.Scanner.Firmware = UpdateScannerDataBINDER.PlugInVersion.Firmware;
            RecordActivity("Reboot", this.Scanner.Clone());
            
            return _UserState;
        }

        /// <summary>
        /// Does nothing until a request has stored a UserState. Otherwise it cancels that request
        /// and requests the NotCurrentlyConnected state with a 500 argument. A completion with
        /// CmdCancelled status is handled in rsmCtrl_UpdateFirmwareCompleted.
        /// </summary>
        private void CancelFirmwareUpdate()
        {
            if (UserState != null)
            {
                UpdateScannerDataBINDER.UpdateProgressMessage = "Cancelling firmware update...";
                ApplicationManager.GetManager().RSMControl.CancelAsync(UserState);
                ApplicationManager.GetManager().SetRSMScannerStateAsync(_Scanner, RSMScannerStates.NotCurrentlyConnected, 500);
            }

        }
        #endregion

        #region Listner Event Handler
        /// <summary>
        /// Continues the update when the scanner comes back. Only a non-serial scanner with the
        /// binder's serial number and model counts, and only while _IsDone is false. In Firmware
        /// type with a configuration path, the first sighting runs LoadConfiguration, which resets
        /// to defaults. The second, with "Resetting" in the text, runs UpdateAfterResettoDefault.
        /// Other types run LoadConfiguration straight away.
        /// </summary>
        public void ScannerFound(object sender, RSMScannerDiscoveryArgs e)
        {
            RSMScanner[] scannersFound = e.Scanners;
            // Waits until no configuration or reset handler holds the shared event. The event is
            // set again after a 200-millisecond pause at the end.
            autoEvent.WaitOne();
            foreach (RSMScanner foundScanner in scannersFound)
            {
                if (foundScanner.ScannerType != ScannerCommunicationMode.Serial && UpdateScannerDataBINDER.SerialNumber == foundScanner.SerialNumber &&
                    UpdateScannerDataBINDER.ScannerModel == foundScanner.Model && !_IsDone)
                {
                    
                    if (UpdateScannerDataBINDER.ConfigurationType != ConfigurationTypes.Firmware)
                    {
                        UpdateScannerDataBINDER.StopRebootTimer();
                        LoadConfiguration();
                    }
                    else
                    {
                        // In Firmware type nothing happens without a configuration path;
                        // GetDefaultConfiguration supplies one when the update starts.
                        if (UpdateScannerDataBINDER.NewConfigurationUri.Trim() != "")
                        {
                            if (UpdateScannerDataBINDER.UpdateProgressMessage.Contains("Resetting"))
                            {
                                UpdateAfterResettoDefault();
                            }
                            else
                            {
                                UpdateScannerDataBINDER.StopRebootTimer();
                                LoadConfiguration();
                            }
                        }
                    }

                }
            }
            Thread.Sleep(200);
            autoEvent.Set();
            
        }

        /// <summary>
        /// Only takes and releases the shared event, so it waits for any handler that holds it.
        /// </summary>
        public void ScannerLost(object sender, RSMScannerDiscoveryArgs e)
        {
            RSMScanner[] scannersLost = e.Scanners;
            autoEvent.WaitOne();

            autoEvent.Set();
        }


        #endregion

        public string FirmwareFileName
        {
            get { return _FirmwareFileName; }

            set { _FirmwareFileName = value; }
        }

        public string ConfigurationFileName
        {
            get { return _ConfigurationFileName; }

            set { _ConfigurationFileName = value; }
        }

    }
}
