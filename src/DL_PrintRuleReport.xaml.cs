/*
 * Shows a print preview of one scanner's rule report and lets the user print it, save it as RTF or
 * close the dialog. The constructor wires the button bar, builds a wait page and calls
 * CreateBinder. CreateBinder fills an NGPrint binder, and through InitPrint it subscribes
 * OnReportUpdate to the application manager's shared report object and starts the first refresh.
 * Each refresh shows the wait page and arms a one-shot timer, whose callback rebuilds the report
 * on the UI thread; the finished document arrives through OnReportUpdate. GeneratingReport is
 * shared by these paths, and Unloaded removes the subscription.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using NGApplicationManager;
using NGCompositeControls;
using NGReporter;
using NGSolutionGlobals;
using System.Windows.Documents.Serialization;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Runtime.CompilerServices;
using System.Threading;

namespace NGDialogs
{
    public partial class DL_PrintRuleReport : UserControl
    {
        private const int TAB_MENU_CLOSE_HEIGHT = 18;
        private const int TAB_MENU_OPEN_HEIGHT = 170;
        private const string DEFAULT_PAIRING_VALUE = "000000000000";

        public delegate void LoadDialogTitleValueDelegate(string TitleValue);
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;

        public delegate void CloseDialogDelegate();
        public event CloseDialogDelegate CloseDialog;

        private string DialogTitle = "Print";

        //caption for the save as word/rtf button
        private string SaveWordButtonCaption = "SAVE AS MS WORD";
        //caption for the save as CSV button
        private string SaveCSVButtonCaption = "SAVE TO .CSV";
        //default name for the save as file
        private string SaveReportTitle = "Report";

        //Define the property
        private NGSolutionGlobals.GlobalEnumerations.ReportTypes _BarcodeReportType;
        /// <summary>
        /// Only RULE_REPORT has behaviour in the switches below; any other type makes print, save
        /// and the report rebuild do nothing. Setting it after construction leaves the binder's
        /// copy, taken in CreateBinder, unchanged.
        /// </summary>
        public NGSolutionGlobals.GlobalEnumerations.ReportTypes BarcodeReportType
        {
            get { return _BarcodeReportType; }
            set { _BarcodeReportType = value; }
        }

        //extension for rtf files
        private string MSWordExtension = ".rtf";
        private string MSWordFilter = "Rich Text Format (*.rtf)|*.rtf";

        //extension for csv files
        private string CSVExtension = ".csv";
        private string CSVFilter = "CSV (Comma delimited) (*.csv)|*.csv|Rich Text Format (*.rtf)|*.rtf";

        private bool basicCableReport = false;
        private bool imageSettingsReport = false;

        private string _DefaultPairingBarcode = DEFAULT_PAIRING_VALUE;
        private string _SingleBarcode = string.Empty;

        /// <summary>
        /// Created in CreateBinder and made gdPrint's DataContext. It is passed by ref to the
        /// application manager on initialize and refresh, so those calls can reassign this field
        /// itself.
        /// </summary>
        private NGSolutionGlobals.NGPrint PrintBINDER;
        private NGReporter.Report rptObj = new NGReporter.Report();

        private NGSolutionGlobals.Scanner _Scanner;
        private List<NGSolutionGlobals.RSMScanner> _ScannerList;

        private NGSolutionGlobals.ReportConfigData _ScannerConfigData = new NGSolutionGlobals.ReportConfigData();

        /// <summary>
        /// Page shown in the viewer while a report is built; set in the constructor and replaced by
        /// DisplayWaitMsg.
        /// </summary>
        private FixedDocument waitMsgDoc;

        /// <summary>
        /// Holds the latest one-shot timer, which keeps it from being collected before it fires;
        /// each scheduled refresh replaces it with a new instance.
        /// </summary>
        private System.Threading.Timer rptTimer;
        /// <summary>
        /// True from the moment RefreshReport arms a timer until RefreshReportAsync or
        /// OnReportUpdate clears it; while true, further refresh requests only show the wait page.
        /// </summary>
        private bool GeneratingReport;

        /// <summary>
        /// InitializeComponent must run before GenerateEventHandlers touches ucPrintButtonBar. The
        /// wait cursor set first stays until a refresh completion clears it.
        /// </summary>
        public DL_PrintRuleReport(NGSolutionGlobals.Scanner ScannerObj, NGSolutionGlobals.GlobalEnumerations.ReportTypes ReportType)
        {
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            _Scanner = ScannerObj;
            _BarcodeReportType = ReportType;
            InitializeComponent();

            GenerateEventHandlers();

            // An empty handler keeps LoadDialogTitleValue raisable in PrintDialog_Loaded when the
            // host has not subscribed.
            LoadDialogTitleValue += delegate(string TitleValue) { return; };

            // The wait document is built before CreateBinder starts the first refresh.
            waitMsgDoc = rptObj.GenerateWaitMessageReport();

            CreateBinder();
        }

        /// <summary>
        /// Routes the button bar's print, save and cancel requests to the methods below, and pairs
        /// the title notification on Loaded with removal of the report subscription on Unloaded.
        /// </summary>
        private void GenerateEventHandlers()
        {
            this.Loaded += new RoutedEventHandler(PrintDialog_Loaded);
            this.Unloaded += new RoutedEventHandler(PrintDialog_Unloaded);
            ucPrintButtonBar.PrintReport += new BarCodePrintoutButtonBar.PrintReportDelegate(PrintReport);
            ucPrintButtonBar.SaveReport += new BarCodePrintoutButtonBar.SaveReportDelegate(SaveReport);
            ucPrintButtonBar.CancelPrint += new BarCodePrintoutButtonBar.CancelPrintDelegate(CancelPrint);
        }

        //print the report for the current report type
        private void PrintReport()
        {
            NGApplicationManager.ApplicationManager AppMngr = NGApplicationManager.ApplicationManager.GetManager();

            // The application manager prints its own summary report; for any type but RULE_REPORT
            // the click does nothing.
            switch (_BarcodeReportType)
            {
                case NGSolutionGlobals.GlobalEnumerations.ReportTypes.RULE_REPORT:
                    AppMngr.PrintSummaryBarcodeReport();
                    break;

                default:
                    break;
            }
        }

        //pull name for report and save it to the chosen file
        private void SaveReport()
        {
            string fileName = null;
            NGApplicationManager.ApplicationManager AppMngr = NGApplicationManager.ApplicationManager.GetManager();
            string ReportName;

            switch (_BarcodeReportType)
            {
                case NGSolutionGlobals.GlobalEnumerations.ReportTypes.RULE_REPORT:
                    // The suggested name joins family and configuration name: Family "F1" and
                    // ConfigName "C2" give "Parameter Settings_F1_C2". The save dialog opens in
                    // the report folder with the .rtf filter.
                    ReportName = "Parameter Settings_" + _Scanner.Family + "_" + _Scanner.ConfigName;
                    fileName = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ReportPath, ReportName, MSWordExtension, MSWordFilter);
                    break;

                default:
                    break;
            }

            // A null name, which every type other than RULE_REPORT leaves in place, returns before
            // anything is written.
            if (fileName == null)
                return;

            AppMngr.SaveSummaryReport(fileName);
        }

        private void Zoom(double percentage)
        {
            // The zoom is stored on the binder, not set on the viewer directly.
            PrintBINDER.Zoom = percentage;
        }

        private void UpdatePairingBarcode()
        {
            RefreshReport();
        }

        /// <summary>
        /// No default handler is attached to CloseDialog, so the host must subscribe before Cancel
        /// can be clicked.
        /// </summary>
        private void CancelPrint()
        {
            CloseDialog();
        }

        //initial build printbinder and report
        private void CreateBinder()
        {
            ucPrintButtonBar.btnSaveReport.Content = SaveWordButtonCaption;

            PrintBINDER = new NGSolutionGlobals.NGPrint();

            //set the dialog's report type
            PrintBINDER.BarcodeReportType = _BarcodeReportType;

            switch (_BarcodeReportType)
            {
                case NGSolutionGlobals.GlobalEnumerations.ReportTypes.RULE_REPORT:
                    // For rule reports, the binder's title and header image come from the
                    // scanner's plugin.
                    PrintBINDER.ConfigName = _Scanner.Plugin.FullName;
                  
                    PrintBINDER.HeaderImage = _Scanner.Plugin.Picture;

                    ucPrintButtonBar.btnSaveReport.Content = SaveWordButtonCaption;
                    break;
                default:
                    break;
            }            

            // The binder is filled and a first refresh is started before it becomes gdPrint's
            // DataContext, and before AutoRefresh and its RefreshReport handler are set. Later
            // refreshes come through that event.
            InitPrint();

            gdPrint.DataContext = PrintBINDER;

            PrintBINDER.AutoRefresh = true;
            // Each RefreshReport raised by the binder rebuilds the preview through this dialog's
            // RefreshReport.
            PrintBINDER.RefreshReport += new NGSolutionGlobals.NGPrint.RefreshReportDelegate(PrintBINDER_RefreshReport);
        }

        void PrintBINDER_RefreshReport()
        {
            RefreshReport();
        }

        private void InitPrint()
        {
            NGApplicationManager.ApplicationManager AppMngr = NGApplicationManager.ApplicationManager.GetManager();

            //sign up for the report's event notification
            AppMngr.BarcodeReportObj.ReportGenCompleteEvent += new ReportGenEventHandler(OnReportUpdate);

            switch (_BarcodeReportType)
            {
                case NGSolutionGlobals.GlobalEnumerations.ReportTypes.RULE_REPORT:
                    // The manager receives the binder by ref to set it up for this scanner; the
                    // generated document reaches the viewer through OnReportUpdate.
                    AppMngr.InitializeSummaryReportPrintDialog(_Scanner, ref PrintBINDER);
                    break;
                default:
                    break;
            }
            RefreshReport();
        }

        //on load, pass the dialog title on
        private void PrintDialog_Loaded(object sender, RoutedEventArgs e)
        {
            LoadDialogTitleValue(DialogTitle);
        }

        //on unload, stop taking the shared report object's documents
        private void PrintDialog_Unloaded(object sender, RoutedEventArgs e)
        {
            // A new delegate for the same method and target compares equal to the one added in
            // InitPrint, so this removes that subscription and the shared report object stops
            // calling this dialog.
            NGApplicationManager.ApplicationManager.GetManager().BarcodeReportObj.ReportGenCompleteEvent -= new ReportGenEventHandler(OnReportUpdate);
        }

        //refresh report object and display the updated report
        private void RefreshReport()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            
            // The viewer shows the wait document built in the constructor until the report is ready.
            docViewer.Document = waitMsgDoc;
            Thread.Sleep(10);

            // While a refresh is pending, no second timer is started; the call only puts the wait
            // page back.
            if (!GeneratingReport)
            {
                GeneratingReport = true;
                // The timer is created unarmed and then armed once: its callback runs after 100
                // ms, and the Infinite period means it does not repeat.
                rptTimer = new System.Threading.Timer(new TimerCallback(RefreshReportAsync));

                //Millisecond Wait
                rptTimer.Change(100, System.Threading.Timeout.Infinite);
            }
        }

        //Timer callback for refreshing reports
        private void RefreshReportAsync(object sender)
        {
            // Timer callbacks run on a thread-pool thread, so the rebuild is marshalled to the UI
            // thread with Invoke. The pool thread blocks until it finishes, and the binder, cursor
            // and flag are touched only on the UI thread.
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
            new System.Windows.Threading.DispatcherOperationCallback(
            delegate
            {
                NGApplicationManager.ApplicationManager AppMngr = NGApplicationManager.ApplicationManager.GetManager();

                switch (_BarcodeReportType)
                {
                    case NGSolutionGlobals.GlobalEnumerations.ReportTypes.RULE_REPORT:
                        AppMngr.RefreshSummaryReportPrintDialog(_Scanner, ref PrintBINDER);
                        // This sleep runs on the UI thread, so the window does not respond for
                        // these 300 ms.
                        System.Threading.Thread.Sleep(300);
                        break;
                    default:
                        break;
                }
                
                // Clearing the flag here lets the next RefreshReport arm a new timer, even if
                // OnReportUpdate has not yet delivered the document.
                Mouse.OverrideCursor = null;
                GeneratingReport = false;
                return null;
            }), null);
        }

        /// <summary>
        /// Builds a one-page letter-size document of 8.5 x 96 = 816 by 11 x 96 = 1056
        /// device-independent pixels, with the text 72 units (0.75 inch) from the top-left corner.
        /// It replaces waitMsgDoc, so later refreshes show this page instead of the one built in
        /// the constructor.
        /// </summary>
        public void DisplayWaitMsg()
        {
            docViewer.Document = null;

            waitMsgDoc = new FixedDocument();
            waitMsgDoc.DocumentPaginator.PageSize = new Size((8.5 * 96), (11 * 96));
            PageContent page1 = new PageContent();

            FixedPage fp = new FixedPage();

            fp.Background = Brushes.White;
            fp.Width = 8.5 * 96;
            fp.Height = 11 * 96;

            page1.Child = fp;

            TextBlock text = new TextBlock();

            text.Text = "Generating Report Please Wait...";
            text.FontSize = 24;
            text.FontFamily = new FontFamily("Arial");

            FixedPage.SetLeft(text, 72);
            FixedPage.SetTop(text, 72);

            fp.Children.Add(text);
            waitMsgDoc.Pages.Add(page1);

            docViewer.Document = waitMsgDoc;

        }

        /// <summary>
        /// Runs when the shared report object signals completion. It marshals to the UI thread
        /// before touching the viewer, whichever thread raised the event, then shows fixedDoc as it
        /// stands at that moment and clears the cursor and flag.
        /// </summary>
        public void OnReportUpdate(object sender, ReportEventArgs e)
        {
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
            new System.Windows.Threading.DispatcherOperationCallback(
            delegate
            {
                NGApplicationManager.ApplicationManager AppMngr = NGApplicationManager.ApplicationManager.GetManager();
                docViewer.Document = AppMngr.BarcodeReportObj.fixedDoc;
                Mouse.OverrideCursor = null;
                GeneratingReport = false;
                return null;
            }), null);
        }
    }

}
