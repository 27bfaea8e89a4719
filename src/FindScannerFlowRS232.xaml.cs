using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using NGSolutionGlobals;
using NGApplicationManager;
using NGScannerCommunication;
using System.Windows.Threading;
using System.Threading;
using System.Text.RegularExpressions;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for FindScannerFlowRS232.xaml
    /// </summary>
    public partial class FindScannerFlowRS232 : UserControl
    {
        #region Private members

        /// <summary>
        /// Stays -1 until a port is selected; when no COM ports are listed, SelectedIndex is never
        /// set and it remains -1.
        /// </summary>
        private int _COMPort = -1;
        private ReportConfigData ActivityData;

        #endregion

        #region Events

        public  delegate void ActionStartedDelegte();
        public event ActionStartedDelegte ActionStarted;

        public delegate void ActionCompletedDelegte(bool Status);
        public event ActionCompletedDelegte ActionCompleted;
        
        #endregion

        #region Contractor
        public FindScannerFlowRS232()
        {
            InitializeComponent();
            Init();
        }

        #endregion

        #region Private Methods
        private void Init()
        {
            List<string> comPorts = null;

            comPorts = ApplicationManager.GetManager().GetCOMPortList();

            if (comPorts != null && comPorts.Count > 0)
            {
                foreach (string port in comPorts)
                {
                    this.cmbCOMPorts.Items.Add(port);
                }
                // Setting the index raises cmbCOMPorts_SelectionChanged, which fills _COMPort from
                // the first port name.
                this.cmbCOMPorts.SelectedIndex = 0;
            }

            this.imgRS232Barcode.Source = ApplicationManager.GetManager().GetSPCIBarcode();

            // Initialize data for this session.
            InitSession();
        }

        /*
         * Initialize data for this installatin session.
         */
        private void InitSession()
        {
            // Both dates start at the same moment; ShowActivityReport moves SessionEndDate forward
            // each time the report is opened.
            ActivityData = new ReportConfigData();
            ActivityData.ScannerTotal = 0;
            ActivityData.UpdateFailTotal = 0;
            ActivityData.UpdateSuccessTotal = 0;
            ActivityData.SessionStartDate = System.DateTime.Now;
            ActivityData.SessionEndDate = System.DateTime.Now;
        }
        #endregion

        #region Public Static Methods

        /*
         * Obtains the integer number fro a ccom port string.
         * We need this functionality because SPCI accept Parameter foro
         * COM port is numeric.
         */
        public static int GetNumberFromStr(string str)
        {
            // str must not be null, since Trim throws on it.
            str = str.Trim();

            // The first run of digits in the string is taken, for example "COM12" gives 12. A name
            // without digits gives 0, a port no scanner answers on.
            Match match = Regex.Match(str, @"\d+");

            return match.Success ? Convert.ToInt32(match.Value) : 0;
        }
        #endregion

        #region Public Properties
        public int COMPort
        {
            set { this._COMPort = value; }
            get { return this._COMPort; }
        }
        #endregion

        #region Events Handlers
        private void cmbCOMPorts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is the port name string added in Init.
            this._COMPort = FindScannerFlowRS232.GetNumberFromStr((sender as ComboBox).SelectedItem.ToString());
        }

        private void tbkPrintRS232Barcode_Click(object sender, MouseButtonEventArgs e)
        {
            ConfigPopupDialog cpDlg = new ConfigPopupDialog();
            cpDlg.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            cpDlg.SetReportDialogDisplayType(GlobalEnumerations.LoadDialogType.PrintRS232Barcode,null);
            // Modal: this handler returns only after the dialog closes.
            cpDlg.ShowDialog();
            cpDlg = null;
        }
 
        #endregion

        #region Event Status interface to UI --
        /*
         * A method that helps us clear errors that were displayed earlier in a previous attempt.
         */
        public void ShowScannerNotFoundError()
        {
            ClearFooter();
            this.gdNoScannerErrorMessage.Visibility = Visibility.Visible;
        }

        public void ShowScannerNotAvaialbleError()
        {
            ClearFooter();
            this.gdScannerNotAvailableErrorMessage.Visibility = Visibility.Visible;
        }

        /*
         * Shows connection error that may occure because of loss of USB or serial port
         * connection.
         */
        public void ShowConnectionError()
        {
            ClearFooter();
            this.gdConnectionLostErrorMessage.Visibility = Visibility.Visible;
        }

        /*
         * Displays error mesage that indicates that the scanner is not
         * compatible with the binary data file.
         */
        public void ShowCompatibilityErrorMessage()
        {
            ClearFooter();
            this.gdIncompatibleScannerErrorMessage.Visibility = Visibility.Visible;
        }

        /*
         * Update the progress status.
         */
        public void UpdateProgress(int value)
        {
            if (this.spProgress.Visibility == Visibility.Collapsed)
            {
                // The footer is cleared only while the progress panel is hidden, so repeated
                // progress updates collapse nothing; ClearFooter itself hides spProgress, which is
                // how an error message replaces it.
                ClearFooter();
                this.spProgress.Visibility = Visibility.Visible;
            }

            // The bar's range is 0 to 100 in the XAML, and values outside it are coerced into that
            // range.
            this.pbProgress.Value = value;

            // Values from 1 to 99 leave the loading labels as they are; only 0 and 100 or more
            // switch them.
            if (value == 0)
            {
                tbkLaodingComplete.Visibility = Visibility.Collapsed;
                tbkLoading.Visibility = Visibility.Visible;
            }

            if (value >= 100)
            {
                tbkLaodingComplete.Visibility = Visibility.Visible;
                tbkLoading.Visibility = Visibility.Collapsed;
            }

        }
        #endregion

        /*
         * A private method that reset all messages in the footer section - that way
         * we can guarntee we do not have multiple message box in the footer. We
         * only show the footer message that is triggered by a recent(newly occured) event.
         */
        private void ClearFooter()
        {
            // Starts at 1 because child 0 of spFooter is the Separator, which stays visible. Every
            // other child, the progress panel included, is collapsed.
            for (int i = 1; i < this.spFooter.Children.Count; i++)
            {
                this.spFooter.Children[i].Visibility = Visibility.Collapsed;
            }
        }

        /*
         * Shows the activity report of the current session.
         */
        public void ShowActivityReport()
        {
            ConfigPopupDialog cpDlg = new ConfigPopupDialog();
            // The end date is the moment the report is opened, so each opening extends the
            // session.
            ActivityData.SessionEndDate = System.DateTime.Now;
            cpDlg.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            cpDlg.SetReportDialogDisplayType(GlobalEnumerations.LoadDialogType.HardwareActivityReport,ActivityData);
            cpDlg.ShowDialog();
            cpDlg = null;
        }

        #region Firmware Methods

        /*
         * Use this method to load a configuration file to a scanner.
         * This is a call to the load scanner actually. Maybe we should
         * name this version of LoadScanner to LoadConfiguration to set
         * it apart from the actual LoadScanner.
         * Here we know that we are in the configuration file updating method.
         * Notice that we pass the scanner object using the UserState object.
         * We do that because we want to be able to retrieve this scanner for
         * enhance reporting.
         */
        private static AutoResetEvent autoEvent = new AutoResetEvent(true);

        public void LoadConfiguration(SPCIScanner scanner, String configPath)
        {
            //1. Make sure to notify load file started.
            this.ActionStarted();
            // autoEvent is static, so this Reset and Set pair is shared by every instance of this
            // control.
            autoEvent.Reset();
            // A fresh Guid per call tags both the scanner and the async request with the same
            // UserState.
            object UserState = System.Guid.NewGuid();
            // Save object in the user state parameter.
            scanner.UserState = UserState;
            ApplicationManager.GetManager().SPCIControl.ConfigureScannerAsync(UserState, scanner, null, configPath, true, 100);
            // The report gets the result of Clone(), so the stamps RecordActivity sets go on that
            // object rather than on the scanner passed to ConfigureScannerAsync.
            RecordActivity("Loading configuration",scanner.Clone());
            // Counted once the request is started, whatever its outcome; success and failure are
            // counted in SPCIControl_ConfigureScannerCompleted.
            ActivityData.ScannerTotal++;
            autoEvent.Set();
        }

        /*
         * This method sets up the event listners. It usually is called
         * right before the user initiate the configuration file update process.
         */
        public void StartListner()
        {
            // Each call adds another subscription; calling this twice without StopListners runs
            // the handlers twice per event and doubles the report counters.
            ApplicationManager.GetManager().SPCIControl.ConfigureScannerProgressChanged += new ConfigureSPCIScannerProgressChangedEventHandler(SPCIControl_ConfigureScannerProgressChanged);
            ApplicationManager.GetManager().SPCIControl.ConfigureScannerCompleted += new SPCIAsyncCompletedEventHandler(SPCIControl_ConfigureScannerCompleted);
            
        }

        public void StopListners()
        {
            // Removal with a new delegate works because delegates compare equal by target and
            // method.
            ApplicationManager.GetManager().SPCIControl.ConfigureScannerProgressChanged -= new ConfigureSPCIScannerProgressChangedEventHandler(SPCIControl_ConfigureScannerProgressChanged);
            ApplicationManager.GetManager().SPCIControl.ConfigureScannerCompleted -= new SPCIAsyncCompletedEventHandler(SPCIControl_ConfigureScannerCompleted);
        }


        /*
         * Handles the progress change event.
         * Here we take the progress infor from the argument object and use it in ui.
         */
        void SPCIControl_ConfigureScannerProgressChanged(object sender, ConfigureSPCIScannerProgressChangedEventArgs e)
        {   
            autoEvent.Reset();  
            // Invoke is synchronous: the thread raising the event waits until UpdateProgress has
            // run on the UI thread at SystemIdle priority.
            this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new OnProgressChangedDelegate(UpdateProgress),e.ProgressPercentage);
            autoEvent.Set();
        }

        /*
         * Handles config file update to scanner process has completed event.
         * Notice that if status is not a complete we want to generate a connection
         * error.
         */
        void SPCIControl_ConfigureScannerCompleted(object sender, SPCIAsyncCompletedEventArgs e)
        {
            autoEvent.Reset(); 
            // Any status other than COMPLETE counts as a failure and shows the connection error.
            if (e.Status != SPCIStatus.COMPLETE)
            {
                this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new OnConnectionErrorDelegate(ShowConnectionError));
                ActivityData.UpdateFailTotal++;
                // The counters and ActionCompleted run on the thread that raised
                // ConfigureScannerCompleted, not through the Dispatcher, so handlers that touch
                // the UI must marshal themselves.
                this.ActionCompleted(false);
            }
            else
            {
                // Forcing 100 shows the completed label even if the last progress event reported
                // less.
                this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new OnProgressChangedDelegate(UpdateProgress), 100);
                ActivityData.UpdateSuccessTotal++;
                this.ActionCompleted(true);
            }
            autoEvent.Set();
        }

        /*
         * This method records activity information that can be used later
         * for reporting
         */
        public void RecordActivity(string activity, SPCIScanner scanner)
        {
            // In this format '/' is the current culture's date separator and MMM its abbreviated
            // month name. Now is read twice, so TimeStamp and DateTimeStamp can differ slightly.
            scanner.TimeStamp = System.DateTime.Now.ToString("dd/MMM/yyyy HH:mm");
            scanner.DateTimeStamp = System.DateTime.Now;
            scanner.Activity = activity;
            ActivityData.ReportScanItem.Add(scanner);
        }
 
        #region Event deligate To handl Cross tread access
        private delegate void OnProgressChangedDelegate(int arg);
        private delegate void OnConnectionErrorDelegate();

        #endregion
        #endregion
    }
}
