/*
 * Lets the user load one configuration file to many scanners: it lists the connected scanners that
 * can take the configuration of a given Scanner, uploads the file to them one at a time through
 * the manager's RSMControl, shows per-row and overall progress, and keeps a session report of
 * discoveries, disconnects, uploads and reboots. The caller calls SetScanner, SetScannerList and
 * SetScannerContext, then CreateBinder, then SetListView and SetScannerAction, and sets FileName
 * before any load starts. A load marks rows selected and calls LoadConfiguration, which starts the
 * upload for the first selected row only. The ConfigureScannersCompleted handler then starts the
 * next row until CurrentIndex reaches BatchCount. While the list is shown, discovery events add
 * and remove rows, and a static AutoResetEvent holds those handlers back while the upload handlers
 * run.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

using NGApplicationManager;

using NGScannerCommunication;
using NGSolutionGlobals;
using System.Threading;


namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for FindScannerMulti.xaml
    /// Search and Configure multiple scanners....alias FindScanners
    /// </summary>
    public partial class FindScannerMulti : UserControl
    {
        #region "Enums"

        // see this public interface
        // your parent container response to the event with there
        // own handlers;
        public delegate void ActionCompletedDelegte(Boolean Status);
        public delegate void ActionStartedDelegte();
        /// <summary>
        /// Used to pass LoadConfiguration to Dispatcher.Invoke when the completion handler starts
        /// the next row of a batch.
        /// </summary>
        private delegate void OnLoadConfiguration();
        public delegate void RefreshDelegate();

        /// <summary>
        /// Set by SetScannerAction together with the firmware and configuration button visibility
        /// on the binder.
        /// </summary>
        private NGSolutionGlobals.GlobalEnumerations.FindScannerMode ScannerAction 
            = NGSolutionGlobals.GlobalEnumerations.FindScannerMode.FindScannerToLoad;
        /// <summary>
        /// Copied into the binder by CreateBinder, so SetScannerContext has to be called before it.
        /// </summary>
        private NGSolutionGlobals.GlobalEnumerations.ScannerContext Context;


        #endregion

        #region "Dev Variables"

        // collects the scnaner list from Search Complete event
        private List<RSMScanner> ScannerList = new List<RSMScanner>();

        // binders
        private NGSolutionGlobals.FindMultipleScannerData FindScannerDataBINDER;

        // activity
        private ReportConfigData _ActivityData;

        // instanc eof Scanner
        private Scanner _ScannerObject;
        private string _FileName;
        /// <summary>
        /// True from the first upload of a load until the next CreateBinder call. While it is true,
        /// ScannerLost keeps a lost scanner's row in the list. SwitchUIToListMode does not clear
        /// it.
        /// </summary>
        private bool _IsLoading;

        /// <summary>
        /// Starts signaled and is static, so every instance of this control shares it. ScannerFound
        /// and ScannerLost pass WaitOne, which lets one caller through and unsignals the event, and
        /// they Set it when done. The upload and reboot-timeout handlers Reset it first, so a
        /// discovery handler that arrives meanwhile blocks until their closing Set.
        /// </summary>
        static AutoResetEvent autoEvent = new AutoResetEvent(true);

        #endregion

        #region "Dev Events"
        /// <summary>
        /// Raised by SwitchUIToLoadingMode once for each row whose upload starts. It is invoked
        /// directly, so the parent must attach a handler before any load.
        /// </summary>
        public event ActionStartedDelegte ActionStarted;

        /// <summary>
        /// Raised with true when the last row of a batch completes. It is raised with false when a
        /// completion event reports an error. It is also invoked directly, without a null check.
        /// </summary>
        public event ActionCompletedDelegte ActionCompleted;

        /// <summary>
        /// Raised from the refresh menu item. The parent does the actual rescan, and a handler has
        /// to be attached before the menu can be used.
        /// </summary>
        public event RefreshDelegate Refresh;
        
        #endregion

        #region "Constructor"

        /// <summary>
        /// The RSM listeners are attached here, at construction. Any method that touches the binder
        /// still needs CreateBinder to have run first.
        /// </summary>
        public FindScannerMulti()
        {
            InitializeComponent();
            // The report object lives for the whole life of the control. CreateBinder does not
            // reset it, so its counts add up across repeated list builds.
            InitSession();
            GenerateEventHandlers();
        }

        private void GenerateEventHandlers()
        {
            
            // Attaches the progress, completion and lost handlers to the shared RSMControl. They
            // stay attached until StopListners is called.
            StartListner();
            // The progress panel's "Reboot scanners" reboots the scanners of the batch.
            this.ucFindScannerSingleLoadProgress.Reboot += new FindScannerSingleLoadProgress.RebootDelegate(ucFindScannerSingleLoadProgress_Reboot);
        }

        #endregion

        // Create Bounded collection to bind
        #region "Initilizations and Creations"
        public void CreateBinder()
        {
            // Lets ScannerLost remove rows again after a load has finished.
            _IsLoading = false;
            // Cretate BINDER and the collection
            FindScannerDataBINDER = new NGSolutionGlobals.
                FindMultipleScannerData(this.lvFindScannerMulti.Dispatcher);

            // hockup the delegate
            FindScannerDataBINDER.ScanerRebootTimeout +=
                new NGSolutionGlobals.FindMultipleScannerData.
                    ScanerRebootTimeoutDelegate(FindScannerDataBINDER_ScanerRebootTimeout);


            // update the Binder with the scanner list.
            FindScannerDataBINDER.Context = this.Context;

            // Needs SetScanner to have been called first, because _ScannerObject is dereferenced
            // here.
            FindScannerDataBINDER.ConfigurationName = this._ScannerObject.ConfigName;

            // Keeps "Load to all" enabled only while at least one row exists, from the first row on.
            FindScannerDataBINDER.OnlineScannerList.CollectionChanged
                    += OnlineScannerList_CollectionChanged;

            // Only the list passed to SetScannerList is scanned here. Each scanner whose
            // compatibility is anything other than NoCompatibility becomes a row and counts toward
            // ScannerTotal.
            for (int i = 0; i < ScannerList.Count; i++)
            {
                if (ApplicationManager.GetManager().RSMScannerCompatibility(ScannerList[i], this._ScannerObject) 
                    != GlobalEnumerations.ConfigurationCompatibilities.NoCompatibility)
                {
                    FindScannerDataBINDER.AddScanner(ScannerList[i]);
                    // A clone goes into the report, so the time stamp and activity text
                    // RecordActivity sets stay on the report entry and not on the live scanner.
                    RecordActivity("Discovered", ScannerList[i].Clone());
                    _ActivityData.ScannerTotal += 1;
                }
            }

            // make the context look into the data model
            this.gdContentFindScannerMulti.DataContext = FindScannerDataBINDER;

            // Hot swap: scanners plugged in from now on are added to the list.
            StartHotSwapListner();
        }

        private void OnlineScannerList_CollectionChanged(object sender, 
                                                            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (FindScannerDataBINDER.OnlineScannerList.Count > 0)
            {
                this.btnLoadToScanners.IsEnabled = true;
            }
            else
            {
                this.btnLoadToScanners.IsEnabled = false;
            }
        }

        /// <summary>
        /// Must run after CreateBinder. Sorting happens only in the view. OnlineScannerList keeps
        /// its own order, and that is the order LoadConfiguration walks and CurrentIndex counts in.
        /// </summary>
        public void SetListView()
        {
            System.Windows.Data.CollectionViewSource viewSource =
                    new System.Windows.Data.CollectionViewSource();

            // Rows are shown in ascending serial number order, whatever order they were added in.
            viewSource.SortDescriptions.Add(new System.ComponentModel.SortDescription("SerialNumber",
                System.ComponentModel.ListSortDirection.Ascending));

            viewSource.Source = FindScannerDataBINDER.OnlineScannerList;

            System.Windows.Data.Binding myBinding = new System.Windows.Data.Binding();
            myBinding.Source = viewSource;
            myBinding.Mode = System.Windows.Data.BindingMode.OneWay;

            // call old older firmware check
            CheckForOlderFirmware();

            // apply binding
            this.lvFindScannerMulti.SetBinding(System.Windows.Controls.ListView.ItemsSourceProperty, myBinding);

            myBinding = null;
            viewSource = null;
        }

        /// <summary>
        /// Checks only the rows present when SetListView runs. Rows added later by hot swap are not
        /// coloured or warned about here.
        /// </summary>
        private void CheckForOlderFirmware()
        {
            foreach (ScannerEx scanner in FindScannerDataBINDER.OnlineScannerList)
            {
                // Uses the less-than comparison defined on the plug-in type. A row whose plug-in
                // ranks below the loaded configuration's plug-in is drawn in maroon and shows the
                // warning panel.
                if (scanner.Scanner.PlugIn < this._ScannerObject.Plugin)
                {
                    this.gdWarningMessage.Visibility = Visibility.Visible;
                    scanner.RowForeColor = Brushes.Maroon;
                }
            }
        }

        /// <summary>
        /// Zeroes the three counters that the upload and discovery handlers add to or subtract
        /// from.
        /// </summary>
        private void InitSession()
        {

            // init the binder
            _ActivityData = new ReportConfigData();

            _ActivityData.ScannerTotal = 0;
            _ActivityData.UpdateFailTotal = 0;
            _ActivityData.UpdateSuccessTotal = 0;
            // Start and end both begin at construction time. PrintActivityReport moves the end to
            // the moment the report is shown.
            _ActivityData.SessionStartDate = System.DateTime.Now;
            _ActivityData.SessionEndDate = System.DateTime.Now;
        }

        #endregion

        #region "Event Handling"

        /// <summary>
        /// Shows the reboot barcode page as a modal dialog owned by the main window, and waits
        /// until it is closed.
        /// </summary>
        private void PrintUSBOPOSBarcode()
        {
            ConfigPopupDialog configDialog = new ConfigPopupDialog();

            configDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            configDialog.SetReportDialogDisplayType(GlobalEnumerations.LoadDialogType.FWRebootBarcode, null);
            configDialog.ShowDialog();

            configDialog = null;
        }

        /// <summary>
        /// A non-RSM2 scanner first shows a reminder. Yes reboots and then shows the barcode
        /// dialog, No only reboots, and any other answer does nothing. An RSM2 scanner reboots
        /// without asking.
        /// </summary>
        private void ucFindScannerSingleLoadProgress_Reboot()
        {
            if (!this._ScannerObject.IsRSM2)
            {
                // ask for barcodes also
                MessageDialog msgDialog = new MessageDialog();
                msgDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.USBOrVISLoadReminder,null);
                msgDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                msgDialog.ShowDialog();

                if (msgDialog.ActionType == GlobalEnumerations.MessageActionType.Yes)
                {
                    RebootAll();
                    PrintUSBOPOSBarcode();
                }
                else if (msgDialog.ActionType == GlobalEnumerations.MessageActionType.No)
                {
                    RebootAll();
                }
            }
            else
            {
                RebootAll();
            }
        }

        /// <summary>
        /// Reboots every row that has had a load started (IsFresh false) and is not selected in the
        /// data view.
        /// </summary>
        private void RebootAll()
        {
            List<RSMScanner> rebootCollection = new List<RSMScanner>();

            for (int i = 0; i < FindScannerDataBINDER.OnlineScannerList.Count; i++)
            {
                // Both LoadConfiguration and Scanner_Click clear IsFresh. Once a row is rebooted,
                // IsFresh goes back to true, so a second Reboot click skips it.
                if (!FindScannerDataBINDER.OnlineScannerList[i].IsFresh && !ApplicationManager.GetManager().IsSelectedInDataView(FindScannerDataBINDER.OnlineScannerList[i]))
                {
                    rebootCollection.Add(FindScannerDataBINDER.OnlineScannerList[i].Scanner);

                    // turn this flag true so that no more fw updates happen on this..incase
                    // user wants to repush fw to a already OFFLINE scanner
                    FindScannerDataBINDER.OnlineScannerList[i].IsFresh = true;

                    // record activity
                    RecordActivity("Rebooted", FindScannerDataBINDER.OnlineScannerList[i].Scanner.Clone());
                }
            }

            // reboot it all
            for (int i = 0; i < rebootCollection.Count; i++)
            {
                // Reboots start only after the whole list has been read, so changes the reboots
                // cause to the list cannot shift the indexes being scanned.
                ApplicationManager.GetManager().RSMControl.RebootDevice(rebootCollection[i]);
            }
        }

        /// <summary>
        /// Runs when the binder reports that a rebooted scanner did not come back in time. The row
        /// is removed under the same AutoResetEvent that guards the discovery handlers.
        /// </summary>
        void FindScannerDataBINDER_ScanerRebootTimeout(string SerailNumber, string Model)
        {
            // Builds a new RSMScanner carrying only the serial number and model, and passes it to
            // RemoveScanner.
            RSMScanner scanner = new RSMScanner(SerailNumber, Model, null);
            autoEvent.Reset(); // use it to block sync
            FindScannerDataBINDER.RemoveScanner(scanner);
            autoEvent.Set(); // use it to unblock sync
            scanner = null;
        }

        /// <summary>
        /// Stamps the given scanner, which callers pass as a clone, and appends it to the session
        /// report. "Discovered" entries are deduplicated, and every other activity is always
        /// appended.
        /// </summary>
        private void RecordActivity(String activity, RSMScanner scanner)
        {
            // The text stamp uses day, abbreviated month, four-digit year and 24-hour time, in the
            // current culture. DateTimeStamp keeps the exact value.
            scanner.TimeStamp = (System.DateTime.Now).ToString("dd/MMM/yyyy HH:mm");
            scanner.DateTimeStamp = System.DateTime.Now;
            scanner.Activity = activity;

            // check if the scanner is not already in the rport
            bool exists;
            // Deduplication looks only at the most recent report entry for the same trimmed serial
            // and model. For example, Discovered, Loading configuration, Upload complete followed
            // by a new Discovered adds nothing. Discovered, Disconnected, Discovered adds all
            // three.
            if (activity.Equals("Discovered"))
            {
                exists = false;
                // Walks backwards, so the first match found is the newest entry for that scanner.
                for (int i = _ActivityData.ReportScanItem.Count - 1; i >= 0; i--)
                {
                    // for a later discovery since we cannot do a reverse search
                    if ((_ActivityData.ReportScanItem[i] as RSMScanner).SerialNumber.Trim()
                        == scanner.SerialNumber.Trim() &&
                        (_ActivityData.ReportScanItem[i] as RSMScanner).Model.Trim()
                        == scanner.Model.Trim())
                    {
                        // A matching entry whose activity is anything other than "Disconnected"
                        // marks the scanner as already reported, and the new discovery is dropped.
                        if ((_ActivityData.ReportScanItem[i] as RSMScanner).Activity == "Disconnected")
                        {
                            _ActivityData.ReportScanItem.Add(scanner);
                        }
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    _ActivityData.ReportScanItem.Add(scanner);
                }
            }
            else
            {
                // Loads, errors, completions, reboots and disconnects are appended even when an
                // identical entry exists.
                _ActivityData.ReportScanItem.Add(scanner);
            }
        }

        #endregion

        #region"RSM Routines"

        /// <summary>
        /// Subscribes to the manager's RSMControl, which outlives this control. Hot-swap discovery
        /// is attached separately by StartHotSwapListner.
        /// </summary>
        public void StartListner()
        {
            ApplicationManager.GetManager().RSMControl.ConfigureScannersProgressChanged += new ConfigureScannersProgressChangedEventHandler(rsmCtrl_ConfigureScannersProgressChanged);
            ApplicationManager.GetManager().RSMControl.ConfigureScannersCompleted += new RSMAsyncCompletedEventHandler(rsmCtrl_ConfigureScannersCompleted);
            ApplicationManager.GetManager().RSMControl.ScannersLost += new RSMScannerDiscoveryEventHandler(ScannerLost);
        }

        /// <summary>
        /// Removing with a new delegate instance works because .NET delegates compare equal when
        /// target and method match.
        /// </summary>
        public void StopListners()
        {
            ApplicationManager.GetManager().RSMControl.ConfigureScannersProgressChanged -= new ConfigureScannersProgressChangedEventHandler(rsmCtrl_ConfigureScannersProgressChanged);
            ApplicationManager.GetManager().RSMControl.ConfigureScannersCompleted -= new RSMAsyncCompletedEventHandler(rsmCtrl_ConfigureScannersCompleted);
            // Also ends hot-swap discovery, so no separate StopHotSwapListner call is needed when
            // the control is torn down.
            ApplicationManager.GetManager().RSMControl.ScannersFound -= new RSMScannerDiscoveryEventHandler(ScannerFound);
            ApplicationManager.GetManager().RSMControl.ScannersLost -= new RSMScannerDiscoveryEventHandler(ScannerLost);
        }

        /// <summary>
        /// Removing a handler that is not attached leaves the event unchanged. This lets
        /// SwitchUIToLoadingMode call this once per row without harm.
        /// </summary>
        public void StopHotSwapListner()
        {
            ApplicationManager.GetManager().RSMControl.ScannersFound -= new RSMScannerDiscoveryEventHandler(ScannerFound);
        }

        /// <summary>
        /// Each call adds one more ScannersFound subscription. CreateBinder and SwitchUIToListMode
        /// both call it, so starts and stops need to stay paired or each found scanner is added
        /// once per extra subscription.
        /// </summary>
        public void StartHotSwapListner()
        {
            ApplicationManager.GetManager().RSMControl.ScannersFound += new RSMScannerDiscoveryEventHandler(ScannerFound);
        }

        /// <summary>
        /// Adds newly plugged scanners to the binder only, not to ScannerList. GetRootScanner and
        /// the flash-and-beep handler therefore cannot see them.
        /// </summary>
        public void ScannerFound(object sender, RSMScannerDiscoveryArgs e)
        {
            RSMScanner[] eventScannerList = e.Scanners;
            // Blocks while an upload or reboot-timeout handler holds the event reset.
            autoEvent.WaitOne();
            foreach (RSMScanner scanner in eventScannerList)
            {
                // The filter here is a known communication mode plus a matching plug-in name. It
                // is not the compatibility check that CreateBinder applies.
                if (scanner.ScannerType != GlobalEnumerations.ScannerCommunicationMode.Communication_Unkown
                     && scanner.LatestPlugIn.PluginName == this._ScannerObject.Plugin.PluginName)
                {
                    FindScannerDataBINDER.AddScanner(scanner);
                    RecordActivity("Discovered", scanner.Clone());
                    _ActivityData.ScannerTotal += 1;
                }
            }
            autoEvent.Set();
        }

        /// <summary>
        /// Matches by plug-in name only. Each matching lost scanner is recorded and lowers
        /// ScannerTotal, even when its row is kept because a load is running.
        /// </summary>
        public void ScannerLost(object sender, RSMScannerDiscoveryArgs e)
        {
            RSMScanner[] eventScannerList = e.Scanners;
            autoEvent.WaitOne();
            foreach (RSMScanner scanner in eventScannerList)
            {
                // A scanner with a different plug-in name was never listed by the hot-swap path,
                // so it is ignored here.
                if (scanner.LatestPlugIn.PluginName == this._ScannerObject.Plugin.PluginName)
                {
                    // not while I am installing and re order fw is happeneing.until its done.
                    if (!(_IsLoading))
                        FindScannerDataBINDER.RemoveScanner(scanner);
                    // The entry this creates is what lets a later rediscovery of the same scanner
                    // be recorded again.
                    RecordActivity("Disconnected", scanner.Clone());
                    _ActivityData.ScannerTotal -= 1;
                }
            }
            autoEvent.Set();
        }



        /// <summary>
        /// Starts the upload for the first row still marked selected, and only that row. The
        /// completion handler calls this again for the next row. When no row is selected, it
        /// returns with nothing started.
        /// </summary>
        private void LoadConfiguration()
        {
            // Keeps discovery handlers from changing OnlineScannerList while the loop indexes into
            // it.
            autoEvent.Reset();
            for (int i = 0; i < FindScannerDataBINDER.OnlineScannerList.Count; i++)
            {
                // Rows are taken in list order. Each one is unselected below when its upload
                // starts, so the next call finds the following row.
                if (FindScannerDataBINDER.OnlineScannerList[i].IsSelected)
                {
                    // Checked only when the row carries option "100400" with current value "1". In
                    // that case the user is asked before the upload begins.
                    if (FindScannerDataBINDER.OnlineScannerList[i].ConfigOptionsDictionary != null
                        && FindScannerDataBINDER.OnlineScannerList[i].ConfigOptionsDictionary.ContainsKey("100400")
                        && FindScannerDataBINDER.OnlineScannerList[i].ConfigOptionsDictionary["100400"].CurrentValue.Value == "1")
                    {
                        MessageDialog msgDialog = new MessageDialog();
                        msgDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.OemKeyboardToUSBHID, FindScannerDataBINDER.OnlineScannerList[i]);
                        msgDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                        msgDialog.ShowDialog();

                        // Cancel leaves the loop before anything starts. The row stays selected,
                        // no upload begins for the rest of the batch, and the UI stays in list
                        // mode.
                        if (msgDialog.ActionType == GlobalEnumerations.MessageActionType.Cancel)
                        {
                            break;
                        }
                        else if (msgDialog.ActionType == GlobalEnumerations.MessageActionType.No)
                        {
                            // No changes the option value on the row to "0" before the upload. Yes
                            // leaves it at "1".
                            FindScannerDataBINDER.OnlineScannerList[i].ConfigOptionsDictionary["100400"].CurrentValue.Value = "0";
                        }
                    }

                    // Runs for every row in a batch, so ActionStarted fires once per uploaded
                    // scanner.
                    SwitchUIToLoadingMode();

                    // Makes the row eligible for RebootAll once this upload has started.
                    FindScannerDataBINDER.OnlineScannerList[i].IsFresh = false;
                    // changed to false so that when one fails else can goahead
                    FindScannerDataBINDER.OnlineScannerList[i].IsSelected = false;
                    FindScannerDataBINDER.OnlineScannerList[i].ActionMessage = "Upload Config: ";
                    FindScannerDataBINDER.OnlineScannerList[i].ActionCompletePercentage = 0;
                    FindScannerDataBINDER.OnlineScannerList[i].ShowActionProgress = Visibility.Visible;
                    FindScannerDataBINDER.OnlineScannerList[i].ShowActionInfoPanel = Visibility.Visible;
                    FindScannerDataBINDER.OnlineScannerList[i].ShowActionError = Visibility.Collapsed;
                    // A fresh Guid per upload is the key the progress and completion events carry
                    // back to find this row.
                    FindScannerDataBINDER.OnlineScannerList[i].UserState = Guid.NewGuid();
                    // Counts the position just past this row in list order. Example: three rows
                    // all selected give 1, 2, then 3, and with BatchCount 3 the third completion
                    // ends the batch.
                    FindScannerDataBINDER.CurrentIndex = i + 1;
                    
                    // The upload is asynchronous, and its progress and outcome arrive in the two
                    // handlers below.
                    ApplicationManager.GetManager().RSMControl.ConfigureScannersAsync(FindScannerDataBINDER.OnlineScannerList[i].UserState, FindScannerDataBINDER.OnlineScannerList[i].Scanner, this.FileName);
                    RecordActivity("Loading configuration", FindScannerDataBINDER.OnlineScannerList[i].Scanner.Clone());
                    // One upload at a time. The rest of the batch is started from the completion
                    // handler.
                    break;

                }
            }
            autoEvent.Set();
        }

        /// <summary>
        /// we choose to let the user cancel any pending operaiton even if she closes this dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rsmCtrl_ConfigureScannersCompleted(object sender, RSMAsyncCompletedEventArgs e)
        {
            // On an error, the failing row and every later row of the batch not yet loaded are
            // marked failed and their pending uploads are cancelled, then the parent gets
            // ActionCompleted(false). A cancelled event changes nothing here.
            autoEvent.Reset();
            // A cancelled upload leaves every row and counter as it is, and only the event is
            // signaled again.
            if (!e.Cancelled)
            {

                if (e.Error != null)
                {
                    // errored
                    for (int scannerIndex = 0; scannerIndex < this.lvFindScannerMulti.Items.Count; scannerIndex++)
                    {
                        // Items.Count serves only as the row count. Rows are read from
                        // OnlineScannerList by index and matched on the UserState passed to
                        // ConfigureScannersAsync.
                        if (FindScannerDataBINDER.OnlineScannerList[scannerIndex].UserState == e.UserState)
                        {
                            // The failed state is sent to the scanner asynchronously, with 500
                            // passed as the third argument.
                            ApplicationManager.GetManager().SetRSMScannerStateAsync(
                                FindScannerDataBINDER.OnlineScannerList[scannerIndex].Scanner,
                                GlobalEnumerations.RSMScannerStates.LoadFailed, 500);
                            
                            // activity
                            RecordActivity("Upload error", FindScannerDataBINDER.OnlineScannerList[scannerIndex].Scanner.Clone());
                            _ActivityData.UpdateFailTotal += 1;

                            FindScannerDataBINDER.OnlineScannerList[scannerIndex].ActionMessage = "Upload error: ";
                            FindScannerDataBINDER.OnlineScannerList[scannerIndex].ShowActionError = Visibility.Visible;
                            // The progress buttons are shown here, unlike the progress-handler
                            // failure path, which hides them.
                            FindScannerDataBINDER.ShowProgressButtons = Visibility.Visible;
                            FindScannerDataBINDER.ShowError = Visibility.Visible;
                            // fail fast case for whole batch

                            for (int failFastCount = scannerIndex + 1; failFastCount < FindScannerDataBINDER.OnlineScannerList.Count; failFastCount++)
                            {
                                // Only rows of this batch still waiting for their upload are selected.
                                if (!FindScannerDataBINDER.OnlineScannerList[failFastCount].IsSelected)
                                {
                                    continue;
                                }
                                // activity
                                RecordActivity("Upload error", FindScannerDataBINDER.OnlineScannerList[failFastCount].Scanner.Clone());
                                _ActivityData.UpdateFailTotal += 1;

                                FindScannerDataBINDER.OnlineScannerList[failFastCount].ActionMessage = "Upload error";
                                FindScannerDataBINDER.OnlineScannerList[failFastCount].ShowActionError = Visibility.Visible;
                                ApplicationManager.GetManager().RSMControl.CancelAsync(FindScannerDataBINDER.OnlineScannerList[failFastCount].UserState);

                            }
                            // The batch stops here. No further LoadConfiguration call is made
                            // after an error.
                            ActionCompleted(false);


                        }
                    }
                    // if the download error >>>> cancel async this batch

                }
                else
                {
                    // completed...move on to next batch
                    for (int i = 0; i < FindScannerDataBINDER.OnlineScannerList.Count; i++)
                    {
                        // Exactly one row should carry this UserState, since each upload gets its
                        // own Guid.
                        if (FindScannerDataBINDER.OnlineScannerList[i].UserState == e.UserState)
                        {
                            ApplicationManager.GetManager().SetRSMScannerStateAsync(FindScannerDataBINDER.OnlineScannerList[i].Scanner,
                                                                                    GlobalEnumerations.RSMScannerStates.Online,
                                                                                    500);

                            RSMScanner scanner;
                            // The config name is refreshed on a clone, and only a successful
                            // refresh copies the name and RSM2 flag back to the row's scanner.
                            scanner = FindScannerDataBINDER.OnlineScannerList[i].Scanner.Clone();
                            RSMStatus rsmStatus;
                            // The clone is passed by reference, so the refreshed values come back
                            // in the same variable.
                            rsmStatus = ApplicationManager.GetManager().RefreshConfigName(ref scanner);
                            if (rsmStatus == RSMStatus.Success)
                            {
                                FindScannerDataBINDER.OnlineScannerList[i].Scanner.ConfigName = scanner.ConfigName;
                                FindScannerDataBINDER.OnlineScannerList[i].Scanner.IsRSM2 = scanner.IsRSM2;
                            }
                            else if (FindScannerDataBINDER.OnlineScannerList[i].Scanner.ConfigName.Trim().Length > 0 & !FindScannerDataBINDER.OnlineScannerList[i].Scanner.ConfigName.EndsWith(" *"))
                            {
                                // On a failed refresh, a non-empty name is marked once. For
                                // example, "Retail" becomes "Retail *", and a later failure leaves
                                // "Retail *" alone because of the EndsWith test.
                                FindScannerDataBINDER.OnlineScannerList[i].Scanner.ConfigName += " *";
                            }

                            // activity
                            RecordActivity("Upload complete", FindScannerDataBINDER.OnlineScannerList[i].Scanner.Clone());
                            // Counted once per completed row, next to the "Upload complete" report
                            // entry.
                            _ActivityData.UpdateSuccessTotal += 1;
                        }
                    }

                    // load the next baath if any

                    if (FindScannerDataBINDER.CurrentIndex >= FindScannerDataBINDER.BatchCount)
                    {
                        // batch done 
                        FindScannerDataBINDER.ProgressHeader = "Upload complete.";
                        // The batch ends once CurrentIndex reaches BatchCount. Otherwise the next
                        // row is started with Dispatcher.Invoke at SystemIdle priority, so
                        // LoadConfiguration runs on the UI thread that owns its dialogs and bound
                        // rows.
                        FindScannerDataBINDER.ShowProgressButtons = Visibility.Visible;
                        this.ActionCompleted(true); // let the parent show everything
                    }
                    else
                    {
                        // more to go
                        this.Dispatcher.Invoke(DispatcherPriority.SystemIdle,
                            (OnLoadConfiguration)LoadConfiguration);
                    }
                }
            }

            // Reached on every path, including cancelled and errored events, so discovery handlers
            // are released.
            autoEvent.Set();
        }

        /// <summary>
        /// if this cancel then the whole batch gets cancelled.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rsmCtrl_ConfigureScannersProgressChanged(object sender, ConfigureScannersProgressChangedEventArgs e)
        {
            // Updates the row and overall progress. A status other than success fails this row and
            // the later rows of the batch not yet loaded, and cancels their pending uploads.
            autoEvent.Reset();
            // Same lookup as the completion handler: row count from the list view, and the row
            // matched by UserState.
            for (int i = 0; i < this.lvFindScannerMulti.Items.Count; i++)
            {
                // Progress reports for a cancelled or unknown UserState match no row and change
                // nothing.
                if (FindScannerDataBINDER.OnlineScannerList[i].UserState == e.UserState)
                {
                    // Any status other than Success fails the row mid-upload. The row percentage
                    // is then left at its last value.
                    if (e.Status != RSMStatus.Success)
                    {
                        // errored
                        ApplicationManager.GetManager().SetRSMScannerStateAsync(FindScannerDataBINDER.OnlineScannerList[i].Scanner,
                                                                                GlobalEnumerations.RSMScannerStates.LoadFailed,
                                                                                500);

                        // activity
                        RecordActivity("Upload error", FindScannerDataBINDER.OnlineScannerList[i].Scanner.Clone());
                        _ActivityData.UpdateFailTotal += 1;

                        FindScannerDataBINDER.OnlineScannerList[i].ActionMessage = "Upload error:";
                        FindScannerDataBINDER.OnlineScannerList[i].ShowActionError = Visibility.Visible;
                        // Hiding the progress buttons here differs from the completion-error path,
                        // which shows them.
                        FindScannerDataBINDER.ShowProgressButtons = Visibility.Collapsed;
                        FindScannerDataBINDER.ShowError = Visibility.Visible;
                        // fail fast case for whole batch

                        for (int failFastCount = i + 1; failFastCount < FindScannerDataBINDER.OnlineScannerList.Count; failFastCount++)
                        {
                            // Rows of this batch still waiting are the ones still selected.
                            // Already uploaded rows and rows outside the batch are skipped.
                            if (!FindScannerDataBINDER.OnlineScannerList[failFastCount].IsSelected)
                            {
                                continue;
                            }
                            // activity
                            RecordActivity("Upload error", FindScannerDataBINDER.OnlineScannerList[failFastCount].Scanner.Clone());
                            _ActivityData.UpdateFailTotal += 1;

                            FindScannerDataBINDER.OnlineScannerList[failFastCount].ActionMessage = "Upload error:";
                            FindScannerDataBINDER.OnlineScannerList[failFastCount].ShowActionError = Visibility.Visible;
                            ApplicationManager.GetManager().RSMControl.CancelAsync(FindScannerDataBINDER.OnlineScannerList[failFastCount].UserState);
                        }

                    }
                    else
                    {
                        // Only successful reports move the row's bar.
                        FindScannerDataBINDER.OnlineScannerList[i].ActionCompletePercentage = e.ProgressPercentage;
                    }

                    // compute the total progress also
                    if (FindScannerDataBINDER.BatchCount == 1)
                    {
                        // With a single row, the overall bar simply mirrors that row.
                        FindScannerDataBINDER.BatchProgress = (double)e.ProgressPercentage;
                    }
                    else
                    {
                        // Sums row percentages over the whole list and divides by BatchCount in
                        // integer arithmetic before the cast. Example: rows at 100, 50 and 0 with
                        // BatchCount 3 give 150 / 3 = 50, and a total of 250 would give 83, not
                        // 83.33.
                        int total = 0;

                        // sums up the total percenatge done for the entier batch
                        for (int cntr = 0; cntr < FindScannerDataBINDER.OnlineScannerList.Count; cntr++)
                        {
                            // if cntr  < i, and if the completed perncetage is zero then this guy is already done..so par for the course
                            if (cntr < i)
                            {
                                // An earlier row reading 0 is counted as finished at 100.
                                if (FindScannerDataBINDER.OnlineScannerList[cntr].ActionCompletePercentage == 0)
                                {
                                    // previous batch items must already be 100%
                                    total += 100;
                                }
                                else
                                {
                                    // Earlier rows with a non-zero value are counted at their last
                                    // reported percentage, which may be below 100.
                                    total += FindScannerDataBINDER.OnlineScannerList[cntr].ActionCompletePercentage;
                                }
                            }
                            else
                            {
                                total += FindScannerDataBINDER.OnlineScannerList[cntr].ActionCompletePercentage;
                            }

                        }
                        // normalize it on a percentage basis
                        FindScannerDataBINDER.BatchProgress = (double)(total / FindScannerDataBINDER.BatchCount);
                    }
                }
            }
            autoEvent.Set();
        }

        /// <summary>
        /// Needs the binder, so it has to follow CreateBinder. Update mode shows only the firmware
        /// button, and every other mode shows only the configuration button.
        /// </summary>
        public void SetScannerAction(NGSolutionGlobals.GlobalEnumerations.FindScannerMode Mode)
        {
            // set the default action
            ScannerAction = Mode;
            if (Mode == GlobalEnumerations.FindScannerMode.FindScannerToUpdate)
            {
                // The button visibilities live on the binder and reach the UI through the data
                // context set in CreateBinder.
                FindScannerDataBINDER.ShowFirmwareButton = Visibility.Visible;
                FindScannerDataBINDER.ShowConfigurationButton = Visibility.Collapsed;
            }
            else
            {
                FindScannerDataBINDER.ShowFirmwareButton = Visibility.Collapsed;
                FindScannerDataBINDER.ShowConfigurationButton = Visibility.Visible;
            }
        }

        /// <summary>
        /// Stores the caller's list itself. Later changes the caller makes to it are seen by
        /// CreateBinder, GetRootScanner and the flash-and-beep handler.
        /// </summary>
        public void SetScannerList(List<RSMScanner> Scanners)
        {
            ScannerList = Scanners;
        }

        /// <summary>
        /// Takes effect only when CreateBinder next copies it into the binder.
        /// </summary>
        public void SetScannerContext(NGSolutionGlobals.GlobalEnumerations.ScannerContext context)
        {
            this.Context = context;
        }
        /// <summary>
        /// Supplies the config name, plug-in and RSM2 flag used for filtering, compatibility and
        /// reboot prompts. It must be set before CreateBinder.
        /// </summary>
        public void SetScanner(Scanner scanner)
        {
            this._ScannerObject = scanner;
        }
       
        #endregion

        #region "Control events"

        private void mniRefresh_Click(object sender, RoutedEventArgs e)
        {
            // Invoked directly, so a Refresh handler must be attached.
            Refresh();
        }

        /// <summary>
        /// Switches to the progress panel and stops hot-swap additions for the length of the load.
        /// _IsLoading also stops ScannerLost from removing rows.
        /// </summary>
        private void SwitchUIToLoadingMode()
        {
            _IsLoading = true;
            // Runs before the panels change, so the parent can react before the list is hidden.
            this.ActionStarted();
            // No new rows can arrive while uploads are indexing OnlineScannerList.
            StopHotSwapListner();
            this.svScannerList.Visibility = Visibility.Hidden;
            this.tbkHelpText.Visibility = Visibility.Hidden;
            this.gdInfoMessage.Visibility = Visibility.Hidden;
            this.gdWarningMessage.Visibility = Visibility.Hidden;
            this.mnRefreshMenu.Visibility = Visibility.Hidden;
            this.ucFindScannerSingleLoadProgress.Visibility = Visibility.Visible;
            this.btnLoadToScanners.IsEnabled = false;
            
            
        }

        /// <summary>
        /// Called by the parent to return to the list after a load. It restores hot swap but leaves
        /// _IsLoading set until the next CreateBinder.
        /// </summary>
        public void SwitchUIToListMode()
        {
            // Pairs with the stop in SwitchUIToLoadingMode, which keeps one ScannersFound
            // subscription.
            StartHotSwapListner();
            this.svScannerList.Visibility = Visibility.Visible;
            this.tbkHelpText.Visibility = Visibility.Visible;
            this.mnRefreshMenu.Visibility = Visibility.Visible;
            this.gdInfoMessage.Visibility = Visibility.Visible;
            // The older-firmware warning stays hidden even when maroon rows remain, because it is
            // shown only by SetListView.
            this.gdWarningMessage.Visibility = Visibility.Hidden;
            this.ucFindScannerSingleLoadProgress.Visibility = Visibility.Hidden;
            this.btnLoadToScanners.IsEnabled = true;
        }

        /// <summary>
        /// Shows the session report modally. The end time is moved to now on each call, so each
        /// report covers the session up to that moment.
        /// </summary>
        public void PrintActivityReport()
        {
            // call the reportgenerator's configuration protocol
            ConfigPopupDialog configDialog = new ConfigPopupDialog();
            // Only the end time changes. Start time and counters keep running from construction.
            _ActivityData.SessionEndDate = System.DateTime.Now;
            
            configDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            configDialog.SetReportDialogDisplayType(GlobalEnumerations.LoadDialogType.Session, this._ActivityData);
            configDialog.ShowDialog();

            configDialog = null;

        }

        #endregion
         
        #region "Line Item Control Events"
        /// <summary>
        /// Loads a single row: the scanner whose button was clicked, found through the Button's
        /// Tag.
        /// </summary>
        private void Scanner_Click(object sender, RoutedEventArgs e)
        {
            // A scanner with a parent is checked through its root. If the root, or a standalone
            // scanner itself, is open in the data or stats view, the load is refused with a
            // message.
            if(((sender as Button).Tag as ScannerEx).ParentScannerID > 0 )
            {
                if(ApplicationManager.GetManager().IsSelectedInDataView(GetRootScanner((sender as Button).Tag as ScannerEx))
                    || ApplicationManager.GetManager().IsSelectedInStatsView(GetRootScanner((sender as Button).Tag as ScannerEx)))
                {
                    MessageDialog msgDialog = new MessageDialog();
                    msgDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.ScannerAlreadyInConfigDialog,(sender as Button).Tag as ScannerEx);
                    msgDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                    msgDialog.ShowDialog();  
                    msgDialog = null;
                    return;
                }    
            }
            else if(((sender as Button).Tag as ScannerEx).ParentScannerID <= 0)
            {                
                if(ApplicationManager.GetManager().IsSelectedInDataView((sender as Button).Tag as ScannerEx) 
                    || ApplicationManager.GetManager().IsSelectedInStatsView((sender as Button).Tag as ScannerEx) )
                {
                    MessageDialog msgDialog = new MessageDialog();
                    msgDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.ScannerAlreadyInConfigDialog,(sender as Button).Tag as ScannerEx);
                    msgDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                    msgDialog.ShowDialog();  
                    msgDialog = null;
                    return;
                }
            }


            // Reset so LoadConfiguration's CurrentIndex reflects this row's position.
            FindScannerDataBINDER.CurrentIndex = 0;
            for (int i = 0; i < FindScannerDataBINDER.OnlineScannerList.Count; i++)
            {
                
                // Exact serial and model match, with no trimming. Every other row is unselected so
                // only this one is loaded.
                if (FindScannerDataBINDER.OnlineScannerList[i].SerialNumber
                    == ((sender as Button).Tag as ScannerEx).SerialNumber
                    && FindScannerDataBINDER.OnlineScannerList[i].Model
                    == ((sender as Button).Tag as ScannerEx).Model)
                {
                    FindScannerDataBINDER.OnlineScannerList[i].IsFresh = false;
                    FindScannerDataBINDER.OnlineScannerList[i].IsSelected = true;
                }
                else
                {
                    // Rows left selected by an earlier batch would be loaded in its place.
                    FindScannerDataBINDER.OnlineScannerList[i].IsSelected = false;
                }
            }

            // BatchCount 1 ends the batch on the first completion, whatever the row's position.
            // For example, a row at list position 2 sets CurrentIndex 3, and 3 >= 1 ends it.
            FindScannerDataBINDER.BatchProgress = 0.0;
            FindScannerDataBINDER.BatchCount = 1;
            FindScannerDataBINDER.FileName = this.FileName;
            FindScannerDataBINDER.Mode = GlobalEnumerations.FindScannerMode.FindScannerToLoad;

            // Starts the upload synchronously on this click and returns while it runs.
            LoadConfiguration();

        }

        /// <summary>
        /// Follows ParentScannerID links through ScannerList until it reaches a scanner with no
        /// parent. It returns that root wrapped in a new ScannerEx, or returns the given row itself
        /// when it has no parent.
        /// </summary>
        private ScannerEx GetRootScanner(ScannerEx SelectedScanner)
        {
            try
            {
                // Zero or negative means no parent.
                if (SelectedScanner.ParentScannerID <= 0 )
                {
                    return SelectedScanner;
                }
                else
                {
                    // Only ScannerList is searched, so parents that came in through hot swap are
                    // not found.
                    foreach (RSMScanner scanner in ScannerList)
                    {
                        if (scanner.Id == SelectedScanner.ParentScannerID)
                        {
                            if (scanner.ParentScannerID <= 0)
                            {
                                // The wrapper carries model, serial and firmware, with the
                                // original RSMScanner attached through the Scanner property.
                                return new ScannerEx(scanner.Model, "", "", scanner.SerialNumber, "", scanner.Firmware, false)
                                {Scanner = scanner};
                            }
                            else
                            {
                                ScannerEx parentScanner = new ScannerEx(scanner.Model, "", "", scanner.SerialNumber, "", scanner.Firmware, false);
                                parentScanner.Scanner = scanner;
                                // Example: a row with parent 7, where ScannerList holds Id 7 with
                                // parent 3 and Id 3 with parent 0, returns a wrapper for Id 3.
                                return GetRootScanner(parentScanner);
                            }
                        }
                    }
                }
                // Reached when no ScannerList entry has the parent Id.
                return null;
            }
            catch(Exception)
            {
                // Any exception during the walk also yields null.
                return null;
            }
        }

        /// <summary>
        /// Loads every listed row. Before starting, it refuses with a message if any standalone
        /// row, or the root of any child row, is open in the data or stats view.
        /// </summary>
        private void btnLoadToScanners_Click(object sender, RoutedEventArgs e)
        {
            bool parentAlreadyDisplayed = false;
            // An empty list does nothing, which matches the button being disabled while no rows
            // exist.
            if (FindScannerDataBINDER.OnlineScannerList.Count > 0)
            {
                if(FindScannerDataBINDER.OnlineScannerList.Count == 1)
                {
                    if (FindScannerDataBINDER.OnlineScannerList[0].ParentScannerID <= 0)
                    {
                        if (ApplicationManager.GetManager().IsSelectedInDataView(FindScannerDataBINDER.OnlineScannerList[0])
                            || ApplicationManager.GetManager().IsSelectedInStatsView(FindScannerDataBINDER.OnlineScannerList[0]))
                        {
                            MessageDialog msgDialog = new MessageDialog();
                            msgDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.ScannerAlreadyInConfigDialog, FindScannerDataBINDER.OnlineScannerList[0]);
                            msgDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                            msgDialog.ShowDialog();
                            msgDialog = null;
                            return;
                        }
                    }
                    else
                    {
                        if (ApplicationManager.GetManager().IsSelectedInDataView(GetRootScanner(FindScannerDataBINDER.OnlineScannerList[0]))
                            || ApplicationManager.GetManager().IsSelectedInStatsView(GetRootScanner(FindScannerDataBINDER.OnlineScannerList[0])))
                        {
                            MessageDialog msgDialog = new MessageDialog();
                            msgDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.ScannerAlreadyInConfigDialog, FindScannerDataBINDER.OnlineScannerList[0]);
                            msgDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                            msgDialog.ShowDialog();
                            msgDialog = null;
                            return;
                        }
                    }
                }

                // CurrentIndex starts at 0, so the first row uploaded sets it to its own list
                // position plus one.
                FindScannerDataBINDER.CurrentIndex = 0;
                // so its already in the dataview...check if self is first so that we can say "self"
                for (int i = 0; i < FindScannerDataBINDER.OnlineScannerList.Count; i++)
                {
                    // Standalone rows are checked themselves, and child rows through their root
                    // found in ScannerList.
                    if (FindScannerDataBINDER.OnlineScannerList[i].ParentScannerID <= 0)
                    {
                        
                        if (ApplicationManager.GetManager().IsSelectedInDataView(FindScannerDataBINDER.OnlineScannerList[i]) || ApplicationManager.GetManager().IsSelectedInStatsView(FindScannerDataBINDER.OnlineScannerList[i]))
                        {
                            // this means its the first guy who is already in 
                            // show the "oops message"
                            MessageDialog msgDialog = new MessageDialog();
                            msgDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.ScannerAlreadyInConfigDialog, FindScannerDataBINDER.OnlineScannerList[i]);
                            msgDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                            msgDialog.ShowDialog();
                            msgDialog = null;
                            parentAlreadyDisplayed = true;
                            return;
                        }
                        // Rows checked before a refusal stay selected after the early return.
                        FindScannerDataBINDER.OnlineScannerList[i].IsSelected = true;
                    }
                    else
                    {
                        // GetRootScanner returns null when the chain cannot be followed, and that
                        // null is passed on to both view checks.
                        if (ApplicationManager.GetManager().IsSelectedInDataView(GetRootScanner(FindScannerDataBINDER.OnlineScannerList[i])) 
                            || ApplicationManager.GetManager().IsSelectedInStatsView(GetRootScanner(FindScannerDataBINDER.OnlineScannerList[i])))
                        {
                            // this means its the first guy who is already in 
                            // show the "oops message"
                            MessageDialog msgDialog = new MessageDialog();
                            msgDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.ScannerAlreadyInConfigDialog, FindScannerDataBINDER.OnlineScannerList[i]);
                            msgDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                            msgDialog.ShowDialog();
                            msgDialog = null;
                            parentAlreadyDisplayed = true;
                            return;
                        }
                        FindScannerDataBINDER.OnlineScannerList[i].IsSelected = true;
                    }
                }

                // so we added everything to the list                
                if (parentAlreadyDisplayed)
                {
                    FindScannerDataBINDER.BatchCount = FindScannerDataBINDER.OnlineScannerList.Count -1;
                }
                else
                {
                    // The batch ends when CurrentIndex reaches the row count, that is, when the
                    // last row in list order completes.
                    FindScannerDataBINDER.BatchCount = FindScannerDataBINDER.OnlineScannerList.Count;
                }
                FindScannerDataBINDER.BatchProgress = 0.0;
                FindScannerDataBINDER.FileName = this.FileName;
                FindScannerDataBINDER.Mode = GlobalEnumerations.FindScannerMode.FindScannerToLoad;

                // Starts the first selected row. The completion handler chains the rest.
                LoadConfiguration();
            }
        }

        /// <summary>
        /// Stops hot swap, cancels every row that has ever been given a UserState, and then raises
        /// the routed cancel event.
        /// </summary>
        private void ucFindScannerMultiButtonBar_Cancel()
        {
            // Stop Hot Swap
            StopHotSwapListner();
            // xcancel any on going operations
            for (int i = 0; i < FindScannerDataBINDER.OnlineScannerList.Count; i++)
            {
                // Rows that never started an upload have no UserState and are skipped.
                if (FindScannerDataBINDER.OnlineScannerList[i].UserState != null)
                    ApplicationManager.GetManager().RSMControl.CancelAsync(FindScannerDataBINDER.OnlineScannerList[i].UserState);
            }

            // Lets containers up the element tree handle the cancel without a direct reference to
            // this control.
            RaiseNGFindScannerRoutedEvent(NGSolutionGlobals.GlobalEnumerations.FindScannerAction.Cancel);
        }

        /// <summary>
        /// Marks the row as rebooting and cancels its pending upload under the shared
        /// AutoResetEvent.
        /// </summary>
        private void ucFindScannerMultiListView_CancelUpdateFirmware(int RowIndex)
        {
            // RowIndex indexes OnlineScannerList directly, so it has to match list order and not
            // the sorted view.
            autoEvent.Reset();
            // mark as rebooting
            FindScannerDataBINDER.OnlineScannerList[RowIndex].IsRebooting = true;
            // justs cancel anything that is pending....the cancel will have a handler to reboot the scanner
            ApplicationManager.GetManager().RSMControl.CancelAsync(FindScannerDataBINDER.OnlineScannerList[RowIndex].UserState);
            autoEvent.Set();
        }

        /// <summary>
        /// Same barcode dialog the reboot prompt can show, opened on a mouse click.
        /// </summary>
        private void NGFindaScanner_PrintBarcode(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            PrintUSBOPOSBarcode();
        }

        

        private void NGFindaScanner_CheckForUpdatesInfo(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            MessageBox.Show("Future implementation...");
        }

        #endregion

        #region "Routed Event Handling"

        /// <summary>
        /// The parameter hides the ScannerAction field, so the field is not changed here.
        /// </summary>
        private void RaiseNGFindScannerRoutedEvent(NGSolutionGlobals.GlobalEnumerations.FindScannerAction ScannerAction)
        {
            // Create an instance of NGFindScannerRoutedEventArgs
            // to be raised with the event. Set the senders
            // name and custom data properties before raising
            // the RoutedEvent.
            
            NGSolutionGlobals.NGFindScannerRoutedEventArgs NGFindScannerArgs =
                new NGSolutionGlobals.NGFindScannerRoutedEventArgs();

            // Whatever action the caller passed is sent with the event.
            NGFindScannerArgs.FindScannerAction = ScannerAction;

            NGFindScannerArgs.RoutedEvent = NGFindScannerRoutedEvents.NGFindScannerRoutedEvent;

            // Raise the event, which will bubble up through the element tree.
            this.RaiseEvent(NGFindScannerArgs);
        }

        #endregion

        #region "Flash and Beep"

        /// <summary>
        /// Finds the clicked row in ScannerList by exact serial and model, and sends a
        /// flash-and-beep request for the first match only.
        /// </summary>
        private void NGFindScanner_FlashBeep(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            for (int i = 0; i < ScannerList.Count; i++)
            {
                // Rows added by hot swap are not in ScannerList, so clicking them sends nothing.
                if (((sender as Image).Tag as ScannerEx).SerialNumber.Equals(ScannerList[i].SerialNumber)
                    && ((sender as Image).Tag as ScannerEx).Model.Equals(ScannerList[i].Model))
                {
                    // The request goes out asynchronously, and the handler returns at once.
                    ApplicationManager.GetManager().SetRSMScannerStateAsync(ScannerList[i], GlobalEnumerations.RSMScannerStates.FlashBeep);
                    return;
                }
            }
        }

        #endregion

        #region "Properties"
        /// <summary>
        /// Read by LoadConfiguration for every upload and copied into the binder by both load
        /// handlers, so it must be set before a load starts.
        /// </summary>
        public string FileName
        {
            set
            {
                _FileName = value;
            }
            get
            {
                return _FileName;
            }
        }

        #endregion


    }
}
