using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using NGApplicationManager;
using NGScannerCommunication;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for FindScannerSelectConnection.xaml
    /// </summary>
    public partial class FindScannerSelectConnection : UserControl
    {
        public enum ConnectionFlowType
        {
            CONFIGURATION_LOAD_FLOW
        }

        public delegate void LoadDialogTitleValueDelegate(string TitleValue);
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;

        private delegate void ActionCompletedDelegate(bool Status);

        //Define the property
        private ConnectionFlowType _FlowType;
        private NGSolutionGlobals.Scanner _ScannerObject;
        private FindScannerMulti _ScannerList;
        private FindScannerFlowRS232 _RS232Scanner;
        private SPCIScanner _SPCIScanner;
        private List<RSMScanner> _USBScanners;
        private bool _IsLoading;
        private bool _IsInitialized;
        private bool _IsSPCIFlow;
        /// <summary>
        /// Set once a load into a scanner has completed; Cancel then closes with
        /// ClosewithScannerConfigured instead of Cancel.
        /// </summary>
        private bool _IsConfigured;

        private string DialogTitle = "Find scanners";

        /// <summary>
        /// The host must call SetScanner before the control loads: on Loaded the USB scanners are
        /// searched and listed against that configuration, unless GotoSPCIFlow was called first.
        /// </summary>
        public FindScannerSelectConnection()
        {
            InitializeComponent();
            GenerateEventHandlers();

            // An empty handler is attached so that raising LoadDialogTitleValue never hits a null
            // event when the host has not subscribed.
            LoadDialogTitleValue += new LoadDialogTitleValueDelegate((TitleValue) => {
                return;
            });
        }

        private void GenerateEventHandlers()
        {
            this.Loaded += new RoutedEventHandler(FindScannerSelectConnection_Loaded);
            ucFindScannerButtons.Cancel += new FindScannerButtons.CancelDelegate(ucFindScannerButtons_Cancel);
            ucFindScannerButtons.ShowDSL += new FindScannerButtons.ShowDSLDelegate(ucFindScannerButtons_ShowDSL);
            ucFindScannerButtons.RetryUSB += new FindScannerButtons.RetryUSBDelegate(ucFindScannerButtons_RetryUSB);
            ucFindScannerButtons.LoadMore += new FindScannerButtons.LoadMoreDelegate(ucFindScannerButtons_LoadMore);
            ucFindScannerButtons.PrintActivityReport += new FindScannerButtons.PrintActivityReportDelegate(ucFindScannerButtons_PrintActivityReport);
            ucFindScannerButtons.RetryRS232 += new FindScannerButtons.RetryRS232Delegate(ucFindScannerButtons_RetryRS232);
            ucFindScannerButtons.OpenRS232Scanner += new FindScannerButtons.OpenRS232ScannerDelegate(ucFindScannerButtons_OpenRS232Scanner);
            ucFindScannerButtons.RS232ActivityReport += new FindScannerButtons.RS232ActivityReportDelegate(ucFindScannerButtons_RS232ActivityReport);
            ucFindScannerButtons.LoadAnother += new FindScannerButtons.LoadAnotherDelegate(ucFindScannerButtons_LoadAnother);
        }

        /// <summary>
        /// Loaded can fire again when the control is re-parented, so the USB search runs once only.
        /// </summary>
        private void FindScannerSelectConnection_Loaded(object sender, RoutedEventArgs e)
        {
            LoadDialogTitleValue(DialogTitle);
            if (!_IsInitialized)
            {
                _IsInitialized = true;
                if (!_IsSPCIFlow)
                {
                    FindUSBScanners();
                }
            }
        }

        #region Public Members
        public ConnectionFlowType FlowType
        {
            get
            {
                return _FlowType;
            }
            set
            {
                _FlowType = value;
            }
        }

        /// <summary>
        /// True while a configuration is being loaded into a scanner, over USB or RS232.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return _IsLoading;
            }
        }

        /// <summary>
        /// The list of USB scanners shown, or null when none is shown.
        /// </summary>
        public FindScannerMulti ScannerList
        {
            get
            {
                return _ScannerList;
            }
        }

        /// <summary>
        /// The serial port page shown, or null before GotoSPCIFlow.
        /// </summary>
        public FindScannerFlowRS232 RS232Scanner
        {
            get
            {
                return _RS232Scanner;
            }
        }

        /// <summary>
        /// The configuration to load; it must not be null, since the header shows its plug-in.
        /// </summary>
        public void SetScanner(NGSolutionGlobals.Scanner scanner)
        {
            _ScannerObject = scanner;
            ucFindScannerHeader.SetScanner(scanner);
        }

        /// <summary>
        /// Switches to the serial port page. The USB list, if any, stops listening and is removed.
        /// </summary>
        public void GotoSPCIFlow()
        {
            _IsSPCIFlow = true;
            RemoveScannerList();
            gdUSB.Visibility = Visibility.Collapsed;
            gdRS232.Visibility = Visibility.Visible;

            if (_RS232Scanner == null)
            {
                _RS232Scanner = new FindScannerFlowRS232();
                _RS232Scanner.ActionStarted += new FindScannerFlowRS232.ActionStartedDelegte(Scanner_ActionStarted);
                _RS232Scanner.ActionCompleted += new FindScannerFlowRS232.ActionCompletedDelegte(RS232Scanner_ActionCompleted);
                // Started once here; the host stops it through RS232Scanner.StopListners.
                _RS232Scanner.StartListner();
                gdRS232.Children.Add(_RS232Scanner);
            }

            ucFindScannerButtons.HideRetryUSBButton();
            ucFindScannerButtons.ShowRS232ContinueButton();

            DialogTitle = "Find a serial port scanner";
            LoadDialogTitleValue(DialogTitle);
        }

        /// <summary>
        /// Lets go of the serial port scanner found last; the next load searches the port again.
        /// </summary>
        public void ReleaseScanner()
        {
            _SPCIScanner = null;
        }
        #endregion

        #region USB
        /// <summary>
        /// Lists the local USB scanners against the configuration. With none found, or a failed
        /// call, the no-scanner message and Retry are shown instead.
        /// </summary>
        private void FindUSBScanners()
        {
            RemoveScannerList();

            // The wait cursor covers only the blocking RSM call.
            Mouse.OverrideCursor = Cursors.Wait;
            List<RSMScanner> Scanners;
            RSMStatus status = ApplicationManager.GetManager().RSMControl.GetLocalScanners(out Scanners);
            Mouse.OverrideCursor = Cursors.Arrow;

            if (status == RSMStatus.Success && Scanners != null && Scanners.Count > 0)
            {
                _USBScanners = Scanners;
                FindScannerFlow Flow = GetFindScannerFlow();

                // The order matters: the list, configuration and context are set before
                // CreateBinder, and the mode after it.
                _ScannerList = new FindScannerMulti();
                _ScannerList.FileName = Flow.ConfigurationFile;
                _ScannerList.SetScanner(_ScannerObject);
                _ScannerList.SetScannerList(Scanners);
                _ScannerList.SetScannerContext(Flow.Conntext);
                _ScannerList.CreateBinder();
                _ScannerList.SetScannerAction(GlobalEnumerations.FindScannerMode.FindScannerToLoad);
                _ScannerList.SetListView();
                _ScannerList.ActionStarted += new FindScannerMulti.ActionStartedDelegte(Scanner_ActionStarted);
                _ScannerList.ActionCompleted += new FindScannerMulti.ActionCompletedDelegte(ScannerList_ActionCompleted);
                _ScannerList.Refresh += new FindScannerMulti.RefreshDelegate(FindUSBScanners);
                _ScannerList.lvFindScannerMulti.MouseDoubleClick += new MouseButtonEventHandler(lvFindScannerMulti_MouseDoubleClick);
                gdScannerList.Children.Add(_ScannerList);

                gdNoUSBScannerMessage.Visibility = Visibility.Collapsed;
                spUSBModes.Visibility = Visibility.Visible;
                ucFindScannerButtons.HideRetryUSBButton();
            }
            else
            {
                _USBScanners = null;
                gdNoUSBScannerMessage.Visibility = Visibility.Visible;
                spUSBModes.Visibility = Visibility.Collapsed;
                ucFindScannerButtons.ShowRetryUSBButton();
            }
        }

        /// <summary>
        /// Stops the shown USB list listening for scanners and takes it off the page.
        /// </summary>
        private void RemoveScannerList()
        {
            if (_ScannerList != null)
            {
                _ScannerList.StopListners();
                gdScannerList.Children.Remove(_ScannerList);
                _ScannerList = null;
            }
        }

        /// <summary>
        /// The flow the host keeps in its DataObject: the configuration file and the context.
        /// </summary>
        private FindScannerFlow GetFindScannerFlow()
        {
            return (Window.GetWindow(this) as ConfigPopupDialog).DataObject as FindScannerFlow;
        }

        /// <summary>
        /// Double-clicking a scanner of the list selects that device alone.
        /// </summary>
        private void lvFindScannerMulti_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ScannerEx SelectedScanner = _ScannerList.lvFindScannerMulti.SelectedItem as ScannerEx;
            if (SelectedScanner != null && !_IsLoading)
            {
                List<RSMScanner> Scanners = new List<RSMScanner>();
                Scanners.Add(SelectedScanner.Scanner);
                _ScannerList.StopListners();
                RaiseNGFindScannerRoutedEvent(GlobalEnumerations.FindScannerAction.ScannerDeviceSelected, Scanners);
            }
        }

        private void btnSingleMode_Click(object sender, RoutedEventArgs e)
        {
            _ScannerList.StopListners();
            RaiseNGFindScannerRoutedEvent(GlobalEnumerations.FindScannerAction.SingleMode, _USBScanners);
        }

        private void btnAutoDetectMode_Click(object sender, RoutedEventArgs e)
        {
            _ScannerList.StopListners();
            RaiseNGFindScannerRoutedEvent(GlobalEnumerations.FindScannerAction.AutoDetectMode, _USBScanners);
        }

        private void Troubleshoot_Click(object sender, MouseButtonEventArgs e)
        {
            RaiseNGFindScannerRoutedEvent(GlobalEnumerations.FindScannerAction.ClosewithTroubleshootSelectedMessage, null);
        }

        private void SerialPort_Click(object sender, MouseButtonEventArgs e)
        {
            GotoSPCIFlow();
        }

        /// <summary>
        /// Raised on a worker thread when a batch of the USB list ends, successful or not.
        /// </summary>
        private void ScannerList_ActionCompleted(bool Status)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ActionCompletedDelegate(OnScannerListActionCompleted), Status);
        }

        private void OnScannerListActionCompleted(bool Status)
        {
            _IsLoading = false;
            if (Status)
            {
                _IsConfigured = true;
            }
            spUSBModes.IsEnabled = true;
            ucFindScannerButtons.SwitchUIToDefaultMode();
            ucFindScannerButtons.ShowLoadMoreButton();
        }
        #endregion

        #region RS232
        /// <summary>
        /// Looks for a scanner on the selected COM port and loads the configuration into it.
        /// </summary>
        private void LoadRS232Scanner()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            SPCIStatus status = ApplicationManager.GetManager().SPCIControl.GetScanner(_RS232Scanner.COMPort, ref _SPCIScanner);
            Mouse.OverrideCursor = Cursors.Arrow;

            if (status == SPCIStatus.Success && _SPCIScanner != null)
            {
                ucFindScannerButtons.HideRS232ContinueButton();
                // The test the USB list applies to its rows: a scanner the configuration can't go
                // into is not loaded.
                if (ApplicationManager.GetManager().SPCIScannerCompatibility(_SPCIScanner, _ScannerObject) == GlobalEnumerations.ConfigurationCompatibilities.NoCompatibility)
                {
                    _RS232Scanner.ShowCompatibilityErrorMessage();
                    ucFindScannerButtons.ShowRS232RetryButton();
                }
                else
                {
                    _RS232Scanner.LoadConfiguration(_SPCIScanner, GetFindScannerFlow().ConfigurationFile);
                }
            }
            else if (status == SPCIStatus.NoScannerFound)
            {
                _RS232Scanner.ShowScannerNotFoundError();
                ucFindScannerButtons.ShowRS232RetryButton();
            }
            else
            {
                _RS232Scanner.ShowScannerNotAvaialbleError();
                ucFindScannerButtons.ShowRS232RetryButton();
            }
        }

        /// <summary>
        /// Raised on the thread that reported the completion, so the UI is updated through the
        /// dispatcher.
        /// </summary>
        private void RS232Scanner_ActionCompleted(bool Status)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ActionCompletedDelegate(OnRS232ActionCompleted), Status);
        }

        private void OnRS232ActionCompleted(bool Status)
        {
            _IsLoading = false;
            ucFindScannerButtons.SwitchUIToDefaultMode();
            if (Status)
            {
                _IsConfigured = true;
                ucFindScannerButtons.ShowRS232ActivityButton();
                ucFindScannerButtons.ShowRS232LoadAnotherButton();
            }
            else
            {
                ucFindScannerButtons.ShowRS232RetryButton();
            }
        }
        #endregion

        /// <summary>
        /// A load has started, in the USB list or on the serial port. Once the USB list has loaded,
        /// the page stays on USB, so the serial port link goes.
        /// </summary>
        private void Scanner_ActionStarted()
        {
            _IsLoading = true;
            spUSBModes.IsEnabled = false;
            tbkSerialPort.Visibility = Visibility.Collapsed;
            ucFindScannerButtons.SwitchUIToLoadingMode();
        }

        #region Button bar events
        /// <summary>
        /// After a completed load, Cancel closes with the loaded configuration as the result.
        /// </summary>
        private void ucFindScannerButtons_Cancel()
        {
            if (_IsConfigured)
            {
                FirmwareUpdateItem LoadedItem = new FirmwareUpdateItem();
                LoadedItem.ConfigurationFileUri = GetFindScannerFlow().ConfigurationFile;
                LoadedItem.PlugInVersionObject = _ScannerObject.Plugin;
                LoadedItem.ConfigurationType = GlobalEnumerations.ConfigurationTypes.Configuration;
                RaiseNGFindScannerRoutedEventConfigured(GlobalEnumerations.FindScannerAction.ClosewithScannerConfigured, LoadedItem);
            }
            else
            {
                RaiseNGFindScannerRoutedEvent(GlobalEnumerations.FindScannerAction.Cancel, null);
            }
        }

        private void ucFindScannerButtons_ShowDSL()
        {
            RaiseNGFindScannerRoutedEvent(GlobalEnumerations.FindScannerAction.FindUSBScanners, null);
        }

        private void ucFindScannerButtons_RetryUSB()
        {
            FindUSBScanners();
        }

        /// <summary>
        /// Back from the finished batch to the list, with hot swap on again.
        /// </summary>
        private void ucFindScannerButtons_LoadMore()
        {
            _ScannerList.SwitchUIToListMode();
        }

        private void ucFindScannerButtons_PrintActivityReport()
        {
            _ScannerList.PrintActivityReport();
        }

        private void ucFindScannerButtons_OpenRS232Scanner()
        {
            LoadRS232Scanner();
        }

        private void ucFindScannerButtons_RetryRS232()
        {
            LoadRS232Scanner();
        }

        private void ucFindScannerButtons_RS232ActivityReport()
        {
            _RS232Scanner.ShowActivityReport();
        }

        /// <summary>
        /// Ready for the next serial port scanner: Continue searches the port again.
        /// </summary>
        private void ucFindScannerButtons_LoadAnother()
        {
            ucFindScannerButtons.HideRS232LoadAnotherButton();
            ucFindScannerButtons.HideRS232ActivityButton();
            ucFindScannerButtons.ShowRS232ContinueButton();
        }
        #endregion

        //Raises the routed finding scanner event
        private void RaiseNGFindScannerRoutedEvent(GlobalEnumerations.FindScannerAction ScannerAction, List<RSMScanner> ScannerList)
        {
            NGFindScannerRoutedEventArgs newEventArgs = new NGFindScannerRoutedEventArgs();
            newEventArgs.FindScannerAction = ScannerAction;
            newEventArgs.RoutedEvent = NGFindScannerRoutedEvents.NGFindScannerRoutedEvent;
            newEventArgs.RSMScanners = ScannerList;

            RaiseEvent(newEventArgs);
        }

        private void RaiseNGFindScannerRoutedEventConfigured(GlobalEnumerations.FindScannerAction ScannerAction, FirmwareUpdateItem FirmwareUpdateData)
        {
            NGFindScannerRoutedEventArgs newEventArgs = new NGFindScannerRoutedEventArgs();
            newEventArgs.FindScannerAction = ScannerAction;
            newEventArgs.RoutedEvent = NGFindScannerRoutedEvents.NGFindScannerRoutedEvent;
            newEventArgs.FirmwareUpdateData = FirmwareUpdateData;

            RaiseEvent(newEventArgs);
        }
    }
}
