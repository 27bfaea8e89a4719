/*
 * Hosts a print-preview pane for one of many scanner, barcode, inventory, data-view and statistics
 * reports, and offers print, save and cancel actions for it. Each constructor records the report
 * type and the source object that type needs: a scanner, config data, statistics data or a pairing
 * barcode. CreateBinder then builds an NGPrint binder, sets which tabs and controls show for that
 * type, and calls InitPrint, which asks the shared ApplicationManager to initialise the binder and
 * starts the first refresh. RefreshReport shows a wait document and arms a one-shot timer whose
 * callback returns to the UI thread, calls the type's refresh method, and clears the wait cursor
 * and the GeneratingReport flag. OnReportUpdate, hooked to the shared report object from InitPrint
 * until the control unloads, puts the finished document in the viewer. PrintReport and SaveReport
 * switch on the same report type to choose the ApplicationManager print or save call, and
 * SaveReport first asks for a file name.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Threading;
using System.Windows.Xps.Packaging;
using System.IO;

using NGSolutionGlobals;
using NGReporter;

using NGApplicationManager;

namespace NGDialogs
{
    public partial class BarCodePrintoutContent : UserControl
    {
        /// <summary>
        /// Dimensions/Constants
        /// </summary>
        private const int TAB_MENU_CLOSE_HEIGHT = 18;
        private const int TAB_MENU_OPEN_HEIGHT = 170;
        /// <summary>
        /// Starting pairing value for every constructor except the one that takes a barcode string.
        /// CreateBinder copies it into the pairing text box and, for the single-barcode types, into
        /// the binder. InitPrint then passes the same value to InitializeSingleBarcodeReport.
        /// </summary>
        private const string DEFAULT_PAIRING_VALUE = "000000000000";

        #region Delegates ---------------------------------------------------------------
        /// <summary>
        /// Event raised when the title of the dialog window should be changed
        /// </summary>
        public delegate void LoadDialogTitleValueDelegate(string TitleValue);
        /// <summary>
        /// Raised by PrintDialog_Loaded with the title to show. Every constructor adds an empty
        /// handler first, so the event is never null when raised, and an owner that does not
        /// subscribe causes no error.
        /// </summary>
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;

        /// <summary>
        /// Event raised when the dialog window should be closed
        /// </summary>
        public delegate void CloseDialogDelegate();
        /// <summary>
        /// Raised only by CancelPrint. No default handler is attached, so the owner must subscribe
        /// before the cancel button is used. Invoking a C# event that has no subscribers throws
        /// NullReferenceException.
        /// </summary>
        public event CloseDialogDelegate CloseDialog;

        #endregion ---------------------------------------------------------------

        #region Members ---------------------------------------------------------------
        /// <summary>
        /// Title passed to LoadDialogTitleValue when the control loads. PrintDialog_Loaded
        /// overwrites it with the DL Parsing title for that report type before raising the event.
        /// </summary>
        string DialogTitle = "Print";
        /// <summary>
        /// Captions for the save button. CreateBinder sets the Word caption first, and the staging,
        /// inventory and statistics cases then switch it to the CSV caption.
        /// </summary>
        private string SaveWordButtonCaption = "SAVE AS MS WORD";
        private string SaveXPSButtonCaption = "SAVE";
        private string SaveCSVButtonCaption = "SAVE TO .CSV";
        /// <summary>
        /// Default file name that SaveReport offers for the single-barcode family of types. It is
        /// used as is, with no scanner, date or time parts added.
        /// </summary>
        private string SaveReportTitle = "Report";
        /// <summary>
        /// Extension and filter for the save dialog on most report types. The CSV pair below is
        /// used by the activity, inventory and statistics saves, and its filter also offers RTF as
        /// a second choice.
        /// </summary>
        private string MSWordExtension = ".rtf";
        private string MSWordFilter = "Rich Text Format (*.rtf)|*.rtf";
        private string CSVExtension = ".csv";
        private string CSVFilter = "CSV (Comma delimited) (*.csv)|*.csv|Rich Text Format (*.rtf)|*.rtf";
        private string XPSFilter = "XPS Files (*.xps)|*.xps |All Files (*.*)|*.*";
        private string XPSExtension = ".rtf";

        /// <summary>
        /// Set only by the constructors that take the basic-cable flag, and false otherwise.
        /// CreateBinder copies this flag and imageSettingsReport into the binder for the full
        /// barcode types, so both must be assigned before CreateBinder runs.
        /// </summary>
        bool basicCableReport = false;
        bool imageSettingsReport = false;
        /// <summary>
        /// Current pairing value. The barcode constructor replaces it, UpdatePairingBarcode
        /// replaces it with the binder's value, and btnGenPairingBarcode_Click replaces it with the
        /// text box contents. Each single-barcode refresh reads it when the timer callback runs,
        /// not when the refresh was requested.
        /// </summary>
        string _DefaultPairingBarcode = DEFAULT_PAIRING_VALUE;
        string _SingleBarcode = string.Empty;
        /// <summary>
        /// The NGPrint object that holds the report settings and documents for the viewer.
        /// CreateBinder creates it, every ApplicationManager initialise and refresh call receives
        /// it by ref, and gdPrint uses it as DataContext.
        /// </summary>
        NGPrint PrintBINDER;

        /// <summary>
        /// Only the sources matching the constructor used are filled. The three scanner
        /// constructors set _Scanner, the config-data constructor sets _ScannerConfigData, and the
        /// statistics constructor sets _StatisticsData and _StatScanner. The switches read the
        /// source their report type expects, so a type built with the wrong constructor reaches a
        /// null field there.
        /// </summary>
        NGSolutionGlobals.Scanner _Scanner;
        StatScanner _StatScanner;
        List<RSMScanner> _ScannerList;
        ReportConfigData _ScannerConfigData;
        /// <summary>
        /// Drives every switch in the class: tab setup in CreateBinder, initialisation in
        /// InitPrint, refresh in RefreshReportAsync, and the print and save actions. A type that is
        /// absent from a switch gets no action from that switch.
        /// </summary>
        GlobalEnumerations.ReportTypes _BarcodeReportType;
        StatisticsReportData _StatisticsData;
        FixedDocument doc = new FixedDocument();
        /// <summary>
        /// Placeholder document that RefreshReport puts in the viewer while a report is built. Each
        /// constructor must set it before CreateBinder, because CreateBinder ends in InitPrint and
        /// the first RefreshReport, which shows this document.
        /// </summary>
        FixedDocument waitMsgDoc;
        FixedDocument ReportDoc = new FixedDocument();
        /// <summary>
        /// NGReporter report instance that the constructors use to build waitMsgDoc.
        /// </summary>
        NGReporter.Report rptObj = new Report();
        /// <summary>
        /// Holds the one-shot timer that RefreshReport arms for each new refresh. Each new timer
        /// replaces the previous reference.
        /// </summary>
        Timer rptTimer;
        /// <summary>
        /// True from the moment RefreshReport arms the timer until RefreshReportAsync or
        /// OnReportUpdate clears it. While it is true, further RefreshReport calls only show the
        /// wait document and arm no new timer, so they merge into the refresh that is already
        /// pending.
        /// </summary>
        bool GeneratingReport = false;

        /// <summary>
        /// Backing values for the four tab properties, all collapsed at first. CreateBinder assigns
        /// them per report type through the property setters, which also update the matching tab
        /// menu controls.
        /// </summary>
        Visibility _ConfigSummaryTab = Visibility.Collapsed;
        Visibility _BarcodeSettingsTab = Visibility.Collapsed;
        Visibility _PageSettingsTab = Visibility.Collapsed;
        Visibility _PairingTab = Visibility.Collapsed;
        #endregion ---------------------------------------------------------------

        #region Ctor
        /// <summary>
        /// Constructor for scanner-based reports that carry the basic-cable flag. The wait cursor
        /// is set first and stays on until the first refresh clears it.
        /// </summary>
        public BarCodePrintoutContent(NGSolutionGlobals.Scanner ScannerObj, GlobalEnumerations.ReportTypes ReportType, bool basicCableRpt)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            // Assign our reference.
            this._Scanner = ScannerObj;
            this._BarcodeReportType = ReportType;

            // InitializeComponent must run before GenerateEventHandlers and CreateBinder, because
            // both reach named child controls such as ucPrintButtonBar, NGReportTabMenu and
            // docViewer.
            this.InitializeComponent();
            this.GenerateEventHandlers();

            // The empty handler keeps LoadDialogTitleValue non-null, so PrintDialog_Loaded can
            // raise it without a null check.
            this.LoadDialogTitleValue += delegate(string TitleValue){return;};

            // Must be set before CreateBinder, which copies it into the binder's CableBasicReport
            // for the full barcode types.
            basicCableReport = basicCableRpt;

            // The wait document is built once and shown on every refresh, the first included.
            waitMsgDoc = rptObj.GenerateWaitMessageReport();

            // CreateBinder configures the binder and the tabs and, through InitPrint, starts the
            // first refresh. It must therefore run after every field that the report type reads
            // has been set.
            this.CreateBinder();

            // Only the two constructors that take flags disable the viewer's context menu. The
            // other constructors leave it unchanged.
            this.docViewer.ContextMenu.IsEnabled = false;
        }

        /// <summary>
        /// Follows the same sequence as the constructor above and also stores the image-settings
        /// flag. CreateBinder uses that flag to keep rules and groups in the printed barcodes and
        /// to hide the erase-all-rules box.
        /// </summary>
        public BarCodePrintoutContent(NGSolutionGlobals.Scanner ScannerObj, GlobalEnumerations.ReportTypes ReportType, bool basicCableRpt, bool imageSettingsReport)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            // Assign our reference.
            this._Scanner = ScannerObj;
            this._BarcodeReportType = ReportType;

            this.InitializeComponent();
            this.GenerateEventHandlers();

            this.LoadDialogTitleValue += delegate(string TitleValue) { return; };

            basicCableReport = basicCableRpt;

            this.imageSettingsReport = imageSettingsReport;

            waitMsgDoc = rptObj.GenerateWaitMessageReport();

            this.CreateBinder();

            this.docViewer.ContextMenu.IsEnabled = false;
        }

        /// <summary>
        /// Scanner constructor without flags. Both flags keep their false defaults, so CreateBinder
        /// treats the full barcode types as neither basic-cable nor image-settings reports.
        /// </summary>
        public BarCodePrintoutContent(NGSolutionGlobals.Scanner ScannerObj, GlobalEnumerations.ReportTypes ReportType)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            // Assign our reference.
            this._Scanner = ScannerObj;
            this._BarcodeReportType = ReportType;

            this.InitializeComponent();
            this.GenerateEventHandlers();

            this.LoadDialogTitleValue += delegate(string TitleValue){return;};

            waitMsgDoc = rptObj.GenerateWaitMessageReport();

            this.CreateBinder();
        }

        /// <summary>
        /// Constructor for the staging, inventory and data-view types, whose refresh calls and
        /// data-view save read _ScannerConfigData. _Scanner stays null here, so types that read the
        /// scanner's plugin or name must not use this constructor.
        /// </summary>
        public BarCodePrintoutContent(ReportConfigData scannerConfigData, GlobalEnumerations.ReportTypes ReportType)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            this._ScannerConfigData = scannerConfigData;
            this._BarcodeReportType = ReportType;

            this.InitializeComponent();
            this.GenerateEventHandlers();

            this.LoadDialogTitleValue += delegate(string TitleValue){return;};

            waitMsgDoc = rptObj.GenerateWaitMessageReport();

            this.CreateBinder();
        }

        /// <summary>
        /// Constructor for the statistics report. statData is dereferenced at once, so a null
        /// argument throws before InitializeComponent runs.
        /// </summary>
        public BarCodePrintoutContent(StatisticsReportData statData, GlobalEnumerations.ReportTypes ReportType)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            this._StatisticsData = statData;
            this._BarcodeReportType = ReportType;
            // The statistics scanner is kept in its own field because SaveReport builds the CSV
            // file name from its model, serial number and timestamp and hands the scanner to
            // ExportStatisticsToCSV.
            this._StatScanner = statData.StatScanner;

            this.InitializeComponent();
            this.GenerateEventHandlers();

            this.LoadDialogTitleValue += delegate(string TitleValue){return;};

            waitMsgDoc = rptObj.GenerateWaitMessageReport();

            this.CreateBinder();
        }

        /// <summary>
        /// Constructor for the single-barcode family, which needs no scanner or data object. Only
        /// the pairing value and the report type are stored.
        /// </summary>
        public BarCodePrintoutContent(string Barcode, GlobalEnumerations.ReportTypes ReportType)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            // The barcode argument becomes the pairing value passed to InitializeSingleBarcodeReport
            // and RefreshSingleBarcodeReport, whatever the report type.
            this._DefaultPairingBarcode = Barcode;

            this._BarcodeReportType = ReportType;

            this.InitializeComponent();
            this.GenerateEventHandlers();

            this.LoadDialogTitleValue += delegate(string TitleValue){return;};

            waitMsgDoc = rptObj.GenerateWaitMessageReport();

            this.CreateBinder();
        }
        #endregion --------------------------------------------------------------------

        #region Methods
        /// <summary>
        /// Connects the control's lifetime events and its child controls' events to this class. The
        /// button bar's print, save and cancel requests go to PrintReport, SaveReport and
        /// CancelPrint, and the pairing control's update request goes to UpdatePairingBarcode.
        /// Every action is therefore resolved by the switch for the stored report type.
        /// </summary>
        private void GenerateEventHandlers()
        {
            /// Attach the loaded event for this control
            this.Loaded += new RoutedEventHandler(PrintDialog_Loaded);
            // Unloaded removes the OnReportUpdate subscription that InitPrint adds to the shared
            // report object.
            this.Unloaded += new RoutedEventHandler(PrintDialog_Unloaded);

            this.ucPrintButtonBar.PrintReport += new BarCodePrintoutButtonBar.PrintReportDelegate(PrintReport);
            this.ucPrintButtonBar.SaveReport += new BarCodePrintoutButtonBar.SaveReportDelegate(SaveReport);
            this.ucPrintButtonBar.CancelPrint += new BarCodePrintoutButtonBar.CancelPrintDelegate(CancelPrint);
            this.NGReportTabMenu.ucPairingLayout.UpdatePairingBarcode += new BarCodePairing.UpdatePairingBarcodeDelegate(UpdatePairingBarcode);
        }

        private void ucNavigation_MoveLast() { }

        private void ucNavigation_MoveNext() { }

        private void ucNavigation_MovePrevious() { }

        private void ucNavigation_MoveFirst() { }

        /// <summary>
        /// Sends the print request for the current report type. Most types delegate to an
        /// ApplicationManager print method chosen by type. The history, battery, wireless, RSM
        /// selection, defect map, notification and statistics types print the viewer's current
        /// document instead. Types not listed fall into the default case and do nothing.
        /// </summary>
        private void PrintReport()
        {
            ApplicationManager AppMgr = ApplicationManager.GetManager();

            switch (this._BarcodeReportType)
            {
                default:
                    break;
                case GlobalEnumerations.ReportTypes.CustomBarCodes:
                case GlobalEnumerations.ReportTypes.ReportMissedbarCodePrintOut:
                case GlobalEnumerations.ReportTypes.FullBarcodeReport:
                    AppMgr.PrintBarcodeReport(); break;
                case GlobalEnumerations.ReportTypes.ConfigurationInfo:
                case GlobalEnumerations.ReportTypes.HoldConfigurationResults:
                case GlobalEnumerations.ReportTypes.PerformNowConfigurationResults:
                case GlobalEnumerations.ReportTypes.RulesLibrary:
                case GlobalEnumerations.ReportTypes.ActionsLibrary:
                case GlobalEnumerations.ReportTypes.HostTransmitRules:
                case GlobalEnumerations.ReportTypes.HostTransmitActions:
                case GlobalEnumerations.ReportTypes.DataEditAdvanced:
                case GlobalEnumerations.ReportTypes.DataEditTransmitControl:
                case GlobalEnumerations.ReportTypes.DataEditKeyTransmit:
                case GlobalEnumerations.ReportTypes.ManufSettings:
                case GlobalEnumerations.ReportTypes.ReportSELFDESCRIBE:
                case GlobalEnumerations.ReportTypes.ReportUPCSETTINGS:
                case GlobalEnumerations.ReportTypes.ReportCOMPORTSETTINGS:
                case GlobalEnumerations.ReportTypes.ErrorBarcodeReport:
                    AppMgr.PrintSummaryBarcodeReport(); break;
                case GlobalEnumerations.ReportTypes.ActivityReport:
                    AppMgr.PrintStagingReport(); break;
                case GlobalEnumerations.ReportTypes.InventoryReport:
                    AppMgr.PrintStagingScannerListReport(); break;
                case GlobalEnumerations.ReportTypes.OnlineInventoryReport:
                    AppMgr.PrintOnlineStagingScannerListReport(); break;
                case GlobalEnumerations.ReportTypes.OfflineInventoryReport:
                    AppMgr.PrintOfflineStagingScannerListReport(); break;
                case GlobalEnumerations.ReportTypes.ReleaseNotePairingBarcode:
                    AppMgr.PrintSingleBarcodeReport(); break;
                case GlobalEnumerations.ReportTypes.SingleBarcodeReport:
                    AppMgr.PrintSingleBarcodeReport(); break;
                case GlobalEnumerations.ReportTypes.Understanding1DC:
                    AppMgr.PrintSingleBarcodeReport(); break;
                case GlobalEnumerations.ReportTypes.Understanding2DC:
                    AppMgr.PrintSingleBarcodeReport(); break;
                case GlobalEnumerations.ReportTypes.DefaultParamsSettings:
                    AppMgr.PrintSingleBarcodeReport(); break;
                case GlobalEnumerations.ReportTypes.USBOPOSBarCodes:
                case GlobalEnumerations.ReportTypes.RebootBarcode:
                case GlobalEnumerations.ReportTypes.SerialModeBarcode:
                case GlobalEnumerations.ReportTypes.MenuCodesList:
                    AppMgr.PrintSingleBarcodeReport(); break;
                case GlobalEnumerations.ReportTypes.MenuCodesSerialScan:
                    AppMgr.PrintSingleBarcodeReport(); break;
                case GlobalEnumerations.ReportTypes.MenuCodesListRSM:
                    AppMgr.PrintSingleBarcodeReport(); break;
                case GlobalEnumerations.ReportTypes.DataEditFormat:
                case GlobalEnumerations.ReportTypes.DataEditTruncation:
                case GlobalEnumerations.ReportTypes.DataEditValidation:
                case GlobalEnumerations.ReportTypes.DataEditSubstitution:
                case GlobalEnumerations.ReportTypes.DataEditMacroPDF:
                case GlobalEnumerations.ReportTypes.DataViewReport:
                    AppMgr.PrintDataViewReport(); break;
                case GlobalEnumerations.ReportTypes.HistoryReport:
                case GlobalEnumerations.ReportTypes.BatteryReport:
                case GlobalEnumerations.ReportTypes.WirelessReport:
                case GlobalEnumerations.ReportTypes.DataViewRSMScannerSelectionPrint:
                case GlobalEnumerations.ReportTypes.DefectMapView:
                case GlobalEnumerations.ReportTypes.NotificationReport:
                    // docViewer.Print prints whatever document the viewer holds at that moment.
                    // For these six types, RefreshReportAsync puts the binder's DocumentSequence
                    // there.
                    this.docViewer.Print(); break;
                case GlobalEnumerations.ReportTypes.SMSReport:
                    AppMgr.PrintSMSBarcodeReport(); break;
                case GlobalEnumerations.ReportTypes.DLParsingReport:
                    AppMgr.PrintDLParsingReport(); break;
                case GlobalEnumerations.ReportTypes.BiOpticReport:
                    AppMgr.PrintBiOpticReport(); break;
                case GlobalEnumerations.ReportTypes.Statistics:
                    // Statistics also prints from the viewer. Its refresh case does not assign the
                    // viewer, so the printout is whichever document was last placed there, such as
                    // the fixedDoc that OnReportUpdate sets.
                    this.docViewer.Print(); break;
            }
        }

        /// <summary>
        /// Builds a default file name for the report type and asks for a path through
        /// NGCommonDialogs.SaveReport, giving a start folder, an extension and a filter. It then
        /// hands the chosen path to the matching ApplicationManager save method. A null result
        /// returns at once, and nothing is saved. Types with no case, or with an empty case, do
        /// nothing.
        /// </summary>
        private void SaveReport()
        {
            string file = null;

            ApplicationManager AppMgr = ApplicationManager.GetManager();

            switch (this._BarcodeReportType)
            {
                default:
                    break;
                case GlobalEnumerations.ReportTypes.CustomBarCodes:
                case GlobalEnumerations.ReportTypes.ReportMissedbarCodePrintOut:
                case GlobalEnumerations.ReportTypes.FullBarcodeReport:
                    // Reads _Scanner, so these types need a scanner constructor. For example, a
                    // scanner with Family F and ConfigName C gives the name "Programming
                    // Barcode_F_C", offered with the .rtf extension in ReportPath.
                    string BarcodeReportTitle = "Programming Barcode_" + this._Scanner.Family + "_" + this._Scanner.ConfigName;
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ReportPath, BarcodeReportTitle, MSWordExtension, MSWordFilter);
                    if (file == null) return;
                    AppMgr.SaveBarcodeReport(file); break;
                case GlobalEnumerations.ReportTypes.ConfigurationInfo:
                case GlobalEnumerations.ReportTypes.HoldConfigurationResults:
                case GlobalEnumerations.ReportTypes.PerformNowConfigurationResults:
                case GlobalEnumerations.ReportTypes.RulesLibrary:
                case GlobalEnumerations.ReportTypes.ActionsLibrary:
                case GlobalEnumerations.ReportTypes.HostTransmitRules:
                case GlobalEnumerations.ReportTypes.HostTransmitActions:
                case GlobalEnumerations.ReportTypes.DataEditAdvanced:
                case GlobalEnumerations.ReportTypes.DataEditTransmitControl:
                case GlobalEnumerations.ReportTypes.DataEditKeyTransmit:
                case GlobalEnumerations.ReportTypes.ManufSettings:
                case GlobalEnumerations.ReportTypes.ReportSELFDESCRIBE:
                case GlobalEnumerations.ReportTypes.ReportUPCSETTINGS:
                case GlobalEnumerations.ReportTypes.ReportCOMPORTSETTINGS:
                case GlobalEnumerations.ReportTypes.ErrorBarcodeReport:
                    // Uses the same pattern with a "Parameter Settings_" prefix. These types also
                    // read _Scanner and must come from a scanner constructor.
                    string SumBarcodeReportTitle = "Parameter Settings_" + this._Scanner.Family + "_" + this._Scanner.ConfigName;
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ReportPath, SumBarcodeReportTitle, MSWordExtension, MSWordFilter);
                    if (file == null) return;
                    AppMgr.SaveSummaryReport(file); break;
                case GlobalEnumerations.ReportTypes.ActivityReport:
                    // The dated name has the form "Activity Report_yyyy.MM.dd_HH-mm-ss".
                    // DateTime.Now is read twice, so the date and time parts come from two
                    // separate reads.
                    string ActivityReportTitle = "Activity Report_" + DateTime.Now.ToString("yyyy.MM.dd") + "_" + DateTime.Now.ToString("HH-mm-ss");
                    // Activity and inventory files start in ActivityReportPath and are offered as
                    // CSV first, with RTF as the second filter choice. Their names use only a
                    // fixed prefix plus the date and time parts.
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ActivityReportPath, ActivityReportTitle, CSVExtension, CSVFilter);
                    if (file == null) return;
                    AppMgr.SaveStagingReport(file); break;
                case GlobalEnumerations.ReportTypes.InventoryReport:
                    string ScannerListReportTitle = "Inventory Report_" + DateTime.Now.ToString("yyyy.MM.dd") + "_" + DateTime.Now.ToString("HH-mm-ss");
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ActivityReportPath, ScannerListReportTitle, CSVExtension, CSVFilter);
                    if (file == null) return;
                    AppMgr.SaveStagingScannerListReport(file); break;
                case GlobalEnumerations.ReportTypes.OnlineInventoryReport:
                    // The online and offline inventory names differ from the plain inventory name
                    // only in the bracketed suffix before the date.
                    string ScannerListReportTitleOnline = "Inventory Report(Online Scanners)_" + DateTime.Now.ToString("yyyy.MM.dd") + "_" + DateTime.Now.ToString("HH-mm-ss");
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ActivityReportPath, ScannerListReportTitleOnline, CSVExtension, CSVFilter);
                    if (file == null) return;
                    AppMgr.SaveOnlineStagingScannerListReport(file); break;
                case GlobalEnumerations.ReportTypes.OfflineInventoryReport:
                    string ScannerListReportTitleOffline = "Inventory Report(Offline Scanners)_" + DateTime.Now.ToString("yyyy.MM.dd") + "_" + DateTime.Now.ToString("HH-mm-ss");
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ActivityReportPath, ScannerListReportTitleOffline, CSVExtension, CSVFilter);
                    if (file == null) return;
                    AppMgr.SaveOfflineStagingScannerListReport(file); break;
                case GlobalEnumerations.ReportTypes.ReleaseNotePairingBarcode:
                    // Every single-barcode type offers the fixed SaveReportTitle and ends in
                    // SaveSingleBarcodeReport; only the case labels differ. A new type of this
                    // kind needs its label here as well as in CreateBinder, InitPrint,
                    // RefreshReportAsync and PrintReport, or it falls into that switch's default
                    // case.
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ReportPath, this.SaveReportTitle, MSWordExtension, MSWordFilter);
                    if (file == null) return;
                    AppMgr.SaveSingleBarcodeReport(file); break;
                case GlobalEnumerations.ReportTypes.SingleBarcodeReport:
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ReportPath, this.SaveReportTitle, MSWordExtension, MSWordFilter);
                    if (file == null) return;
                    AppMgr.SaveSingleBarcodeReport(file); break;
                case GlobalEnumerations.ReportTypes.Understanding1DC:
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ReportPath, this.SaveReportTitle, MSWordExtension, MSWordFilter);
                    if (file == null) return;
                    AppMgr.SaveSingleBarcodeReport(file); break;
                case GlobalEnumerations.ReportTypes.Understanding2DC:
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ReportPath, this.SaveReportTitle, MSWordExtension, MSWordFilter);
                    if (file == null) return;
                    AppMgr.SaveSingleBarcodeReport(file); break;
                case GlobalEnumerations.ReportTypes.DefaultParamsSettings:
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ReportPath, this.SaveReportTitle, MSWordExtension, MSWordFilter);
                    if (file == null) return;
                    AppMgr.SaveSingleBarcodeReport(file); break;
                case GlobalEnumerations.ReportTypes.DataViewRSMScannerSelectionPrint:
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ReportPath, this.SaveReportTitle, MSWordExtension, MSWordFilter);
                    if (file == null) return;
                    AppMgr.SaveSingleBarcodeReport(file); break;
                case GlobalEnumerations.ReportTypes.USBOPOSBarCodes:
                case GlobalEnumerations.ReportTypes.RebootBarcode:
                case GlobalEnumerations.ReportTypes.SerialModeBarcode:
                case GlobalEnumerations.ReportTypes.MenuCodesList:
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ReportPath, this.SaveReportTitle, MSWordExtension, MSWordFilter);
                    if (file == null) return;
                    AppMgr.SaveSingleBarcodeReport(file); break;
                case GlobalEnumerations.ReportTypes.MenuCodesSerialScan:
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ReportPath, this.SaveReportTitle, MSWordExtension, MSWordFilter);
                    if (file == null) return;
                    AppMgr.SaveSingleBarcodeReport(file); break;
                case GlobalEnumerations.ReportTypes.MenuCodesListRSM:
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ReportPath, this.SaveReportTitle, MSWordExtension, MSWordFilter);
                    if (file == null) return;
                    AppMgr.SaveSingleBarcodeReport(file); break;
                case GlobalEnumerations.ReportTypes.DataEditFormat:
                case GlobalEnumerations.ReportTypes.DataEditTruncation:
                case GlobalEnumerations.ReportTypes.DataEditValidation:
                case GlobalEnumerations.ReportTypes.DataEditSubstitution:
                case GlobalEnumerations.ReportTypes.DataEditMacroPDF:
                case GlobalEnumerations.ReportTypes.DataViewReport:
                    // Reads the family and config file name from
                    // _ScannerConfigData.DataViewScannerObj, so these types need the config-data
                    // constructor. With Family F and file name N, the name is "Validation
                    // Report_F_N_" followed by the date and the time, and the folder is
                    // DataViewReportPath.
                    string DataViewErrorRptTitle = "Validation Report_" + this._ScannerConfigData.DataViewScannerObj.Family + "_" + this._ScannerConfigData.DataViewScannerObj.ConfigFileName + "_"
                                                + DateTime.Now.ToString("yyyy.MM.dd")
                                                + "_" + DateTime.Now.ToString("HH-mm-ss");
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.DataViewReportPath, DataViewErrorRptTitle, MSWordExtension, MSWordFilter);
                    if (file == null) return;
                    AppMgr.SaveDataViewReport(file); break;
                case GlobalEnumerations.ReportTypes.SMSReport:
                    // The SMS and bi-optic names use ConfigName plus the date and time. The DL
                    // parsing name uses Family and ConfigName and has no date or time.
                    string SMSReportTitle = "SMS Report_" + this._Scanner.ConfigName + "_"
                                                + DateTime.Now.ToString("yyyy.MM.dd")
                                                + "_" + DateTime.Now.ToString("HH-mm-ss");
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ReportPath, SMSReportTitle, MSWordExtension, MSWordFilter);
                    if (file == null) return;
                    AppMgr.SaveSMSReport(file); break;
                case GlobalEnumerations.ReportTypes.DLParsingReport:
                    string DLParsingReportTitle = "DL Parsing Report_" + this._Scanner.Family + "_" + this._Scanner.ConfigName;
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ReportPath, DLParsingReportTitle, MSWordExtension, MSWordFilter);
                    if (file == null) return;
                    AppMgr.SaveDLParsingReport(file); break;
                case GlobalEnumerations.ReportTypes.BiOpticReport:
                    string FlashDriveReportTitle = "Flash Drive Report_" + this._Scanner.ConfigName + "_"
                                                + DateTime.Now.ToString("yyyy.MM.dd")
                                                + "_" + DateTime.Now.ToString("HH-mm-ss");
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.ReportPath, FlashDriveReportTitle, MSWordExtension, MSWordFilter);
                    if (file == null) return;
                    AppMgr.SaveBiOpticReport(file); break;
                // These types save nothing. CreateBinder hides the save button for all of them.
                case GlobalEnumerations.ReportTypes.NotificationReport:
                case GlobalEnumerations.ReportTypes.BatteryReport:
                case GlobalEnumerations.ReportTypes.WirelessReport:
                case GlobalEnumerations.ReportTypes.HistoryReport:
                case GlobalEnumerations.ReportTypes.DefectMapView:
                    break;
                case GlobalEnumerations.ReportTypes.Statistics:
                    // The name uses the statistics scanner's own TimeStamp, not the current time.
                    // It also appends the extension string read from the statistics-CSV setting
                    // node. With model M and serial S, the name is "Statistics CSV_M_S_", then the
                    // timestamp as yyyy.MM.dd_HH-mm-ss, then the configured extension.
                    string StatReportTitle = "Statistics CSV_" + this._StatScanner.Model + "_" + this._StatScanner.SerialNumber + "_" + this._StatScanner.TimeStamp.ToString("yyyy.MM.dd") + "_" + this._StatScanner.TimeStamp.ToString("HH-mm-ss") + 
                        ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/statistics-CSV/extension");
                    file = NGSolutionGlobals.NGCommonDialogs.SaveReport(NGApplicationManager.Paths.StatisticsPath, StatReportTitle, CSVExtension, CSVFilter);
                    if (file == null) return;
                    // Unlike the other cases, this export call receives the statistics scanner
                    // object as well as the path.
                    AppMgr.ExportStatisticsToCSV(this._StatScanner, file); break;
            }
        }

        /// <summary>
        /// Writes the percentage straight to the binder. This method does no range check.
        /// </summary>
        private void Zoom(double percentage)
        {
            PrintBINDER.Zoom = percentage;
        }

        /// <summary>
        /// Handler for the pairing control's update request. It takes the pairing value from the
        /// binder instead of the text box, so the two pairing inputs can hold different values.
        /// </summary>
        private void UpdatePairingBarcode()
        {
            // This rebuilds the report with the pairing value typed into the binder.
            this._DefaultPairingBarcode = this.PrintBINDER.PairingBarcode;
            this.RefreshReport();
        }

        /// <summary>
        /// Only raises CloseDialog and leaves closing to the owner. OnReportUpdate is unhooked
        /// later, when the Unloaded event fires.
        /// </summary>
        private void CancelPrint()
        {
            this.CloseDialog();
        }

        /// <summary>
        /// Creates a new NGPrint binder and sets up the tab menu for the report type: header name
        /// and image, which of the four side tabs show, the save caption, and which top-menu
        /// controls are hidden. It then sets the page-setup margin from the visible tabs, fills the
        /// pairing text box, and runs InitPrint. Only after that does it bind the binder and attach
        /// its refresh event.
        /// </summary>
        private void CreateBinder()
        {
            // The Word caption is the default, and cases below may switch it to the CSV caption. A
            // type with no case keeps this caption.
            this.ucPrintButtonBar.btnSaveReport.Content = this.SaveWordButtonCaption;

            this.PrintBINDER = new NGPrint();

            // The report type is given to the binder before the switch, so every type has it,
            // including types that have no case below.
            PrintBINDER.BarcodeReportType = this._BarcodeReportType;

            switch (this._BarcodeReportType)
            {
                // Full barcode report
                case GlobalEnumerations.ReportTypes.CustomBarCodes:
                case GlobalEnumerations.ReportTypes.ReportMissedbarCodePrintOut:
                case GlobalEnumerations.ReportTypes.FullBarcodeReport:
                    // Left side tabs
                    this.PrintBINDER.ConfigName = this._Scanner.Plugin.FullName;   // Configuration Settings Report 
                    this.PrintBINDER.HeaderImage = this._Scanner.Plugin.Picture;
                    this.PrintBINDER.CableBasicReport = this.basicCableReport;     // This is is flag for basic cable report is true or false
                    this.PrintBINDER.ImageSettingsReport = this.imageSettingsReport;
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to barcode print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Visible;           // Make visible
                    this.PageSettingsTab = Visibility.Visible;              // Make visible
                    this.PairingTab = Visibility.Collapsed;                 // Not applicable, so make it invisible.
                    this.ucPrintButtonBar.btnSaveReport.Content = this.SaveWordButtonCaption;
                    this.NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Visible;  //For full barcode report controll needs to be visible
                    // This branch runs after the erase-all-rules box was made visible above, so
                    // for the image settings report the hiding below takes effect.
                    if (imageSettingsReport)
                    {
                        this.PrintBINDER.BarcodeLayoutResetToDefaults = false;  //for imageView Report the barcods has to be printed without resetting rules and groups
                        this.NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;  //for image view report controll needs to be invisible
                    }
                    break;
                // Summary(errors) barcode report
                case GlobalEnumerations.ReportTypes.ConfigurationInfo:
                case GlobalEnumerations.ReportTypes.HoldConfigurationResults:
                case GlobalEnumerations.ReportTypes.PerformNowConfigurationResults:
                case GlobalEnumerations.ReportTypes.RulesLibrary:
                case GlobalEnumerations.ReportTypes.ActionsLibrary:
                case GlobalEnumerations.ReportTypes.HostTransmitRules:
                case GlobalEnumerations.ReportTypes.HostTransmitActions:
                case GlobalEnumerations.ReportTypes.DataEditAdvanced:
                case GlobalEnumerations.ReportTypes.DataEditTransmitControl:
                case GlobalEnumerations.ReportTypes.DataEditKeyTransmit:
                case GlobalEnumerations.ReportTypes.ManufSettings:
                case GlobalEnumerations.ReportTypes.ReportSELFDESCRIBE:
                case GlobalEnumerations.ReportTypes.ReportUPCSETTINGS:
                case GlobalEnumerations.ReportTypes.ReportCOMPORTSETTINGS:
                case GlobalEnumerations.ReportTypes.ErrorBarcodeReport:
                    // Left side tabs
                    this.PrintBINDER.ConfigName = this._Scanner.Plugin.FullName;   // Configuration Settings Report
                    this.PrintBINDER.HeaderImage = this._Scanner.Plugin.Picture;
                    this.ConfigSummaryTab = Visibility.Visible;                    // Make visible
                    this.BarcodeSettingsTab = Visibility.Collapsed;              // Not applicable to error print, so make it invisible.
                    this.PageSettingsTab = Visibility.Visible;                   // Make visible
                    this.PairingTab = Visibility.Collapsed;                 // Not applicable, so make it invisible.
                    this.ucPrintButtonBar.btnSaveReport.Content = this.SaveWordButtonCaption;
                    this.NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    break;
                // Staging Report
                case GlobalEnumerations.ReportTypes.ActivityReport:
                    // Left side tabs
                    this.PrintBINDER.ConfigName = "N/A";      // No Scanner
                    this.PrintBINDER.HeaderImage = null;         // No Scanner
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to error print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Collapsed;         // Not applicable to error print, so make it invisible.
                    this.PageSettingsTab = Visibility.Visible;              // Make visible
                    this.PairingTab = Visibility.Collapsed;                 // Not applicable, so make it invisible.
                    this.ucPrintButtonBar.btnSaveReport.Content = this.SaveCSVButtonCaption;
                    // The orientation label and both orientation buttons are hidden, so
                    // orientation cannot be chosen from the page layout control for the staging
                    // and inventory types.
                    this.NGReportTabMenu.ucPageLayout2.tbkPrintoutsPageLayoutOrientationLabel.Visibility = Visibility.Collapsed;
                    this.NGReportTabMenu.ucPageLayout2.rbPrintoutsPageLayoutOrientationValueLandscape.Visibility = Visibility.Collapsed;
                    this.NGReportTabMenu.ucPageLayout2.rbPrintoutsPageLayoutOrientationValuePortrait.Visibility = Visibility.Collapsed;
                    this.NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    break;
                // StagingScannerList Report
                case GlobalEnumerations.ReportTypes.InventoryReport:
                // Left side tabs
                this.PrintBINDER.ConfigName = "N/A";      // No Scanner
                this.PrintBINDER.HeaderImage = null;         // No Scanner
                this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to error print, so make it invisible.
                this.BarcodeSettingsTab = Visibility.Collapsed;         // Not applicable to error print, so make it invisible.
                this.PageSettingsTab = Visibility.Visible;              // Make visible
                this.PairingTab = Visibility.Collapsed;                 // Not applicable, so make it invisible.
                this.ucPrintButtonBar.btnSaveReport.Content = this.SaveCSVButtonCaption;
                this.NGReportTabMenu.ucPageLayout2.tbkPrintoutsPageLayoutOrientationLabel.Visibility = Visibility.Collapsed;
                this.NGReportTabMenu.ucPageLayout2.rbPrintoutsPageLayoutOrientationValueLandscape.Visibility = Visibility.Collapsed;
                this.NGReportTabMenu.ucPageLayout2.rbPrintoutsPageLayoutOrientationValuePortrait.Visibility = Visibility.Collapsed;
                this.NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    break;
                // OnlineStagingScannerList Report
                case GlobalEnumerations.ReportTypes.OnlineInventoryReport:
                    // Left side tabs
                    this.PrintBINDER.ConfigName = "N/A";      // No Scanner
                    this.PrintBINDER.HeaderImage = null;         // No Scanner
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to error print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Collapsed;         // Not applicable to error print, so make it invisible.
                    this.PageSettingsTab = Visibility.Visible;              // Make visible
                    this.PairingTab = Visibility.Collapsed;                 // Not applicable, so make it invisible.
                    this.ucPrintButtonBar.btnSaveReport.Content = this.SaveCSVButtonCaption;
                    this.NGReportTabMenu.ucPageLayout2.tbkPrintoutsPageLayoutOrientationLabel.Visibility = Visibility.Collapsed;
                    this.NGReportTabMenu.ucPageLayout2.rbPrintoutsPageLayoutOrientationValueLandscape.Visibility = Visibility.Collapsed;
                    this.NGReportTabMenu.ucPageLayout2.rbPrintoutsPageLayoutOrientationValuePortrait.Visibility = Visibility.Collapsed;
                    this.NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    break;
                // OfflineStagingScannerList Report
                case GlobalEnumerations.ReportTypes.OfflineInventoryReport:
                    // Left side tabs
                    this.PrintBINDER.ConfigName = "N/A";      // No Scanner
                    this.PrintBINDER.HeaderImage = null;         // No Scanner
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to error print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Collapsed;         // Not applicable to error print, so make it invisible.
                    this.PageSettingsTab = Visibility.Visible;              // Make visible
                    this.PairingTab = Visibility.Collapsed;                 // Not applicable, so make it invisible.
                    this.ucPrintButtonBar.btnSaveReport.Content = this.SaveCSVButtonCaption;
                    this.NGReportTabMenu.ucPageLayout2.tbkPrintoutsPageLayoutOrientationLabel.Visibility = Visibility.Collapsed;
                    this.NGReportTabMenu.ucPageLayout2.rbPrintoutsPageLayoutOrientationValueLandscape.Visibility = Visibility.Collapsed;
                    this.NGReportTabMenu.ucPageLayout2.rbPrintoutsPageLayoutOrientationValuePortrait.Visibility = Visibility.Collapsed;
                    this.NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    break;
                // RelNotesPairingBarcode Report
                case GlobalEnumerations.ReportTypes.ReleaseNotePairingBarcode:
                    // Left side tabs
                    this.PrintBINDER.ConfigName = "";   // Configuration Settings Report 
                    this.PrintBINDER.HeaderImage = null;
                    // The single-barcode types copy the current pairing value into the binder
                    // before InitPrint passes the same value to InitializeSingleBarcodeReport.
                    // Only ReleaseNotePairingBarcode, Understanding1DC and SingleBarcodeReport
                    // show the pairing tab.
                    this.PrintBINDER.PairingBarcode = this._DefaultPairingBarcode;
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to barcode print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Visible;           // Make visible
                    this.PageSettingsTab = Visibility.Visible;              // Make visible
                    this.PairingTab = Visibility.Visible;                 // Make visible for barcode print

                    // Top Menu
                    NGReportTabMenu.ucOptionLayout.Visibility = Visibility.Collapsed; //Paramscan and products setting will not visible for localized RN
                    NGReportTabMenu.gdParamScan.Visibility = Visibility.Collapsed; //Paramscan and products setting will not visible for localized RN
                    NGReportTabMenu.ucOptionType.Visibility = Visibility.Collapsed;
                    NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    // With the option layout and option type hidden, the format options get a
                    // margin of 20 on the left, top and bottom and 0 on the right.
                    NGReportTabMenu.ucOptionFormat.Margin = new Thickness(20, 20, 0, 20);

                    break;
                // Understanding1DCode Report
                case GlobalEnumerations.ReportTypes.Understanding1DC:
                    // Left side tabs
                    this.PrintBINDER.ConfigName = "";   // Configuration Settings Report 
                    this.PrintBINDER.HeaderImage = null;
                    this.PrintBINDER.PairingBarcode = this._DefaultPairingBarcode;
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to barcode print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Visible;           // Make visible
                    this.PageSettingsTab = Visibility.Visible;              // Make visible
                    this.PairingTab = Visibility.Visible;                 // Make visible for barcode print

                    // Top Menu
                    NGReportTabMenu.ucOptionLayout.Visibility = Visibility.Collapsed; //Paramscan and products setting will not visible for Understanding1dC reports
                    NGReportTabMenu.gdParamScan.Visibility = Visibility.Collapsed; //Paramscan and products setting will not visible for Understanding1dC reports
                    NGReportTabMenu.ucOptionType.Visibility = Visibility.Collapsed;
                    NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    NGReportTabMenu.ucOptionFormat.Margin = new Thickness(20, 20, 0, 20);

                    break;
                // Understanding2DCode Report
                case GlobalEnumerations.ReportTypes.Understanding2DC:
                    // Left side tabs
                    this.PrintBINDER.ConfigName = "";   // Configuration Settings Report 
                    this.PrintBINDER.HeaderImage = null;
                    this.PrintBINDER.PairingBarcode = this._DefaultPairingBarcode;
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to barcode print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Visible;           // Make visible
                    this.PageSettingsTab = Visibility.Visible;              // Make visible
                    this.PairingTab = Visibility.Collapsed;                 // Not Applicable for this, so make it invisible

                    // Top Menu
                    NGReportTabMenu.ucOptionLayout.Visibility = Visibility.Collapsed; //Paramscan and products setting will not visible for Understanding2dC reports
                    NGReportTabMenu.gdParamScan.Visibility = Visibility.Collapsed; //Paramscan and products setting will not visible for Understanding2dC reports
                    NGReportTabMenu.ucOptionType.Visibility = Visibility.Collapsed;
                    NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    NGReportTabMenu.ucOptionFormat.Margin = new Thickness(20, 20, 0, 20);

                    break;
                    // DefaultParamsSettings Report
                case GlobalEnumerations.ReportTypes.DefaultParamsSettings:
                    // Left side tabs
                    this.PrintBINDER.ConfigName = "";   // Configuration Settings Report 
                    this.PrintBINDER.HeaderImage = null;
                    this.PrintBINDER.PairingBarcode = this._DefaultPairingBarcode;
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to barcode print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Visible;           // Make visible
                    this.PageSettingsTab = Visibility.Visible;              // Make visible
                    this.PairingTab = Visibility.Collapsed;                 // Not Applicable for this, so make it invisible

                    // Top Menu
                    NGReportTabMenu.ucOptionLayout.Visibility = Visibility.Collapsed; //Paramscan and products setting will not visible for DefaultParamsSettings reports
                    NGReportTabMenu.gdParamScan.Visibility = Visibility.Collapsed; //Paramscan and products setting will not visible for DefaultParamsSettings reports
                    NGReportTabMenu.ucOptionType.Visibility = Visibility.Collapsed;
                    NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    NGReportTabMenu.ucOptionFormat.Margin = new Thickness(20, 20, 0, 20);

                    break;
                    // MenuCodesList Report
                case GlobalEnumerations.ReportTypes.USBOPOSBarCodes:
                case GlobalEnumerations.ReportTypes.RebootBarcode:
                case GlobalEnumerations.ReportTypes.SerialModeBarcode:
                case GlobalEnumerations.ReportTypes.MenuCodesList:
                    // Left side tabs
                    this.PrintBINDER.ConfigName = "";   // Configuration Settings Report 
                    this.PrintBINDER.HeaderImage = null;
                    this.PrintBINDER.PairingBarcode = this._DefaultPairingBarcode;
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to barcode print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Visible;           // Make visible
                    this.PageSettingsTab = Visibility.Visible;              // Make visible
                    this.PairingTab = Visibility.Collapsed;                 // Not Applicable for this, so make it invisible

                    // Top Menu
                    NGReportTabMenu.ucOptionLayout.Visibility = Visibility.Collapsed; //Paramscan and products setting will not visible for MenuCodesList reports
                    NGReportTabMenu.gdParamScan.Visibility = Visibility.Collapsed; //Paramscan and products setting will not visible for MenuCodesList reports
                    NGReportTabMenu.ucOptionType.Visibility = Visibility.Collapsed;
                    NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    NGReportTabMenu.ucOptionFormat.Margin = new Thickness(20, 20, 0, 20);

                    break;
                    // MenuCodesSerialScan Report
                case GlobalEnumerations.ReportTypes.MenuCodesSerialScan:
                    // Left side tabs
                    this.PrintBINDER.ConfigName = "";   // Configuration Settings Report 
                    this.PrintBINDER.HeaderImage = null;
                    this.PrintBINDER.PairingBarcode = this._DefaultPairingBarcode;
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to barcode print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Visible;           // Make visible
                    this.PageSettingsTab = Visibility.Visible;              // Make visible
                    this.PairingTab = Visibility.Collapsed;                 // Not Applicable for this, so make it invisible

                    // Top Menu
                    NGReportTabMenu.ucOptionLayout.Visibility = Visibility.Collapsed; //Paramscan and products setting will not visible for MenuCodesSerialScan reports
                    NGReportTabMenu.gdParamScan.Visibility = Visibility.Collapsed; //Paramscan and products setting will not visible for MenuCodesSerialScan reports
                    NGReportTabMenu.ucOptionType.Visibility = Visibility.Collapsed;
                    NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    NGReportTabMenu.ucOptionFormat.Margin = new Thickness(20, 20, 0, 20);

                    break;

                // MenuCodesListRSM Report
                case GlobalEnumerations.ReportTypes.MenuCodesListRSM:
                    // Left side tabs
                    this.PrintBINDER.ConfigName = "";   // Configuration Settings Report 
                    this.PrintBINDER.HeaderImage = null;
                    this.PrintBINDER.PairingBarcode = this._DefaultPairingBarcode;
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to barcode print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Visible;           // Make visible
                    this.PageSettingsTab = Visibility.Visible;              // Make visible
                    this.PairingTab = Visibility.Collapsed;                 // Not Applicable for this, so make it invisible

                    // Top Menu
                    NGReportTabMenu.ucOptionLayout.Visibility = Visibility.Collapsed; //Paramscan and products setting will not visible for MenuCodesListRSM reports
                    NGReportTabMenu.gdParamScan.Visibility = Visibility.Collapsed; //Paramscan and products setting will not visible for MenuCodesListRSM reports
                    NGReportTabMenu.ucOptionType.Visibility = Visibility.Collapsed;
                    NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    NGReportTabMenu.ucOptionFormat.Margin = new Thickness(20, 20, 0, 20);

                    break;
                // Hex Report
                case GlobalEnumerations.ReportTypes.HistoryReport:
                case GlobalEnumerations.ReportTypes.BatteryReport:
                case GlobalEnumerations.ReportTypes.WirelessReport:
                    // Left side tabs
                    this.PrintBINDER.ConfigName = "";   // Configuration Settings Report 
                    this.PrintBINDER.HeaderImage = null;
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to barcode print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Collapsed;         // Not applicable to barcode print, so make it invisible.
                    this.PageSettingsTab = Visibility.Collapsed;              // Make invisible
                    this.PairingTab = Visibility.Collapsed;                 // Make invisible
                    this.NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    // Hidden, unlike Collapsed, keeps the button's space in the bar while it
                    // cannot be seen or used. SaveReport has no action for these types.
                    this.ucPrintButtonBar.btnSaveReport.Visibility = Visibility.Hidden;
                    break;

                // RSM Hexdump Report
                case GlobalEnumerations.ReportTypes.DataViewRSMScannerSelectionPrint:
                case GlobalEnumerations.ReportTypes.DefectMapView:
                case GlobalEnumerations.ReportTypes.NotificationReport:
                    // Left side tabs
                    this.PrintBINDER.ConfigName = "";   // Configuration Settings Report 
                    this.PrintBINDER.HeaderImage = null;
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to barcode print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Collapsed;         // Not applicable to barcode print, so make it invisible.
                    this.PageSettingsTab = Visibility.Collapsed;              // Make invisible
                    this.PairingTab = Visibility.Collapsed;                 // Make invisible for barcode print
                    this.NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    // These types show no page settings, and their save button is hidden the same
                    // way as for the hex report types above.
                    this.ucPrintButtonBar.btnSaveReport.Visibility = Visibility.Hidden;
                    break;

                // SMS Report
                case GlobalEnumerations.ReportTypes.SMSReport:
                    // Left side tabs
                    this.PrintBINDER.ConfigName = this._Scanner.Plugin.FullName;   // Configuration Settings Report 
                    this.PrintBINDER.HeaderImage = null;
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to barcode print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Collapsed;         // Not applicable to barcode print, so make it invisible.
                    this.PageSettingsTab = Visibility.Visible;              // Make visible
                    this.PairingTab = Visibility.Collapsed;                 // Not applicable, so make it invisible.
                    this.ucPrintButtonBar.btnSaveReport.Content = this.SaveWordButtonCaption;
                    this.NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    break;
                // DLParsingReport Report
                case GlobalEnumerations.ReportTypes.DLParsingReport:
                    // Left side tabs
                    this.PrintBINDER.ConfigName = this._Scanner.Plugin.FullName;   // Report Header
                    this.PrintBINDER.HeaderImage = this._Scanner.Plugin.Picture;
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to barcode print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Collapsed;           // Not applicable to barcode print, so make it invisible.
                    this.PageSettingsTab = Visibility.Visible;              // Make visible
                    this.PairingTab = Visibility.Collapsed;                 // Not applicable to barcode print, so make it invisible.
                    this.ucPrintButtonBar.btnSaveReport.Content = this.SaveWordButtonCaption;
                    this.NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    break;
                // SingleBarcode Report
                case GlobalEnumerations.ReportTypes.SingleBarcodeReport:
                    // Left side tabs
                    this.PrintBINDER.ConfigName = "";   // Configuration Settings Report 
                    this.PrintBINDER.HeaderImage = null;
                    this.PrintBINDER.PairingBarcode = this._DefaultPairingBarcode;
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to barcode print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Visible;           // Make visible
                    this.PageSettingsTab = Visibility.Visible;              // Make visible
                    this.PairingTab = Visibility.Visible;                 // Make visible for barcode print

                    // Top Menu
                    NGReportTabMenu.ucOptionLayout.Visibility = Visibility.Collapsed; //Paramscan and products setting will not visible for singlebarcode reports
                    NGReportTabMenu.gdParamScan.Visibility = Visibility.Collapsed; //Paramscan and products setting will not visible for singlebarcode reports
                    NGReportTabMenu.ucOptionType.Visibility = Visibility.Collapsed;
                    NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    NGReportTabMenu.ucOptionFormat.Margin = new Thickness(20, 20, 0, 20);

                    break;
                // BiOptic Report
                case GlobalEnumerations.ReportTypes.BiOpticReport:
                    // Left side tabs
                    this.PrintBINDER.ConfigName = this._Scanner.Plugin.FullName;   // Report Header
                    this.PrintBINDER.HeaderImage = this._Scanner.Plugin.Picture;
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to barcode print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Collapsed;         // Not applicable to barcode print, so make it invisible.
                    this.PageSettingsTab = Visibility.Visible;              // Make visible
                    this.PairingTab = Visibility.Collapsed;                 // Not applicable, so make it invisible.
                    this.ucPrintButtonBar.btnSaveReport.Content = this.SaveWordButtonCaption;
                    this.NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;

                    break;
                // Statistics Report
                case GlobalEnumerations.ReportTypes.Statistics:
                    // Statistics sets no ConfigName or HeaderImage, so the binder keeps the values
                    // it had when it was constructed.
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to barcode print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Collapsed;         // Not applicable to barcode print, so make it invisible.
                    this.PageSettingsTab = Visibility.Visible;              // Make visible
                    this.PairingTab = Visibility.Collapsed;                 // Not applicable to barcode print, so make it invisible.
                    this.ucPrintButtonBar.btnSaveReport.Content = this.SaveCSVButtonCaption;
                    this.NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    break;
                case GlobalEnumerations.ReportTypes.DataEditFormat:
                case GlobalEnumerations.ReportTypes.DataEditTruncation:
                case GlobalEnumerations.ReportTypes.DataEditValidation:
                case GlobalEnumerations.ReportTypes.DataEditSubstitution:
                case GlobalEnumerations.ReportTypes.DataEditMacroPDF:
                case GlobalEnumerations.ReportTypes.DataViewReport:
                    // The data-edit and data-view types share the staging layout, with an N/A
                    // header, no image and hidden orientation controls. They keep the Word caption
                    // because their save writes RTF.
                    this.PrintBINDER.ConfigName = "N/A";
                    this.PrintBINDER.HeaderImage = null;
                    this.ConfigSummaryTab = Visibility.Collapsed;           // Not applicable to barcode print, so make it invisible.
                    this.BarcodeSettingsTab = Visibility.Collapsed;         // Not applicable to barcode print, so make it invisible.
                    this.PageSettingsTab = Visibility.Visible;              // Make visible
                    this.PairingTab = Visibility.Collapsed;                 // Not applicable, so make it invisible.
                    this.ucPrintButtonBar.btnSaveReport.Content = this.SaveWordButtonCaption;
                    this.NGReportTabMenu.ucPageLayout2.tbkPrintoutsPageLayoutOrientationLabel.Visibility = Visibility.Collapsed;
                    this.NGReportTabMenu.ucPageLayout2.rbPrintoutsPageLayoutOrientationValueLandscape.Visibility = Visibility.Collapsed;
                    this.NGReportTabMenu.ucPageLayout2.rbPrintoutsPageLayoutOrientationValuePortrait.Visibility = Visibility.Collapsed;
                    this.NGReportTabMenu.chkEraseAllRules.Visibility = Visibility.Collapsed;
                    break;
            }

            // Reports where the settings report is being displayed
            if (this.NGReportTabMenu.expBarcodeFmt.Visibility == System.Windows.Visibility.Visible)
            {
                this.NGReportTabMenu.gdPageSetup.Margin = new Thickness(150, 0, 0, 0);
            }
            else if (this.NGReportTabMenu.expConfigRpt.Visibility == System.Windows.Visibility.Visible &&
                     this.NGReportTabMenu.expConfigRpt.Width > 1)
            {
                this.NGReportTabMenu.gdPageSetup.Margin = new Thickness(160, 0, 0, 0);
            }

            // The text box starts with the same pairing value that the binder and InitPrint use.
            // btnGenPairingBarcode_Click reads it back.
            this.txtPairingBarcode.Text = this._DefaultPairingBarcode;

            // InitPrint runs before DataContext is set and before the refresh event is attached.
            // PrintBINDER is passed by ref there, so the binding and the subscription below apply
            // to whatever instance InitPrint leaves in the field.
            this.InitPrint(); //Initialize steps

            gdPrint.DataContext = PrintBINDER;

            // Adding print properties event
            PrintBINDER.AutoRefresh = true;
            PrintBINDER.RefreshReport += new NGPrint.RefreshReportDelegate(PrintBINDER_RefreshReport);
        }

        /// <summary>
        /// Binder setting changes enter the same RefreshReport path as the pairing button. If a
        /// refresh is already pending, only the wait document is shown again.
        /// </summary>
        void PrintBINDER_RefreshReport()
        {
            RefreshReport();
        }

        //Initialize print parameters
        private void InitPrint()
        {
            ApplicationManager AppMgr = ApplicationManager.GetManager();

            // Subscribing before the initialise call means that a completion raised during that
            // call already reaches OnReportUpdate.
            AppMgr.BarcodeReportObj.ReportGenCompleteEvent += new ReportGenEventHandler(OnReportUpdate);

            switch (this._BarcodeReportType)
            {
                case GlobalEnumerations.ReportTypes.CustomBarCodes:
                case GlobalEnumerations.ReportTypes.ReportMissedbarCodePrintOut:
                case GlobalEnumerations.ReportTypes.FullBarcodeReport:
                    AppMgr.InitializePrintDialog(this._Scanner, ref PrintBINDER); 
                    break;
                case GlobalEnumerations.ReportTypes.ConfigurationInfo:
                case GlobalEnumerations.ReportTypes.HoldConfigurationResults:
                case GlobalEnumerations.ReportTypes.PerformNowConfigurationResults:
                case GlobalEnumerations.ReportTypes.RulesLibrary:
                case GlobalEnumerations.ReportTypes.ActionsLibrary:
                case GlobalEnumerations.ReportTypes.HostTransmitRules:
                case GlobalEnumerations.ReportTypes.HostTransmitActions:
                case GlobalEnumerations.ReportTypes.DataEditAdvanced:
                case GlobalEnumerations.ReportTypes.DataEditTransmitControl:
                case GlobalEnumerations.ReportTypes.DataEditKeyTransmit:
                case GlobalEnumerations.ReportTypes.ManufSettings:
                case GlobalEnumerations.ReportTypes.ReportSELFDESCRIBE:
                case GlobalEnumerations.ReportTypes.ReportUPCSETTINGS:
                case GlobalEnumerations.ReportTypes.ReportCOMPORTSETTINGS:
                case GlobalEnumerations.ReportTypes.ErrorBarcodeReport:
                    AppMgr.InitializeSummaryReportPrintDialog(this._Scanner, ref PrintBINDER); 
                    break;
                case GlobalEnumerations.ReportTypes.ActivityReport:
                    AppMgr.InitializeStagingReportPrintDialog(ref PrintBINDER); 
                    break;
                case GlobalEnumerations.ReportTypes.InventoryReport:
                    AppMgr.InitializeStagingScannerListReportPrintDialog(ref PrintBINDER); 
                    break;
                case GlobalEnumerations.ReportTypes.OnlineInventoryReport:
                    AppMgr.InitializeOnlineStagingScannerListReportPrintDialog(ref PrintBINDER); 
                    break;
                case GlobalEnumerations.ReportTypes.OfflineInventoryReport:
                    AppMgr.InitializeOfflineStagingScannerListReportPrintDialog(ref PrintBINDER); 
                    break;
                case GlobalEnumerations.ReportTypes.DataEditFormat:
                case GlobalEnumerations.ReportTypes.DataEditTruncation:
                case GlobalEnumerations.ReportTypes.DataEditValidation:
                case GlobalEnumerations.ReportTypes.DataEditSubstitution:
                case GlobalEnumerations.ReportTypes.DataEditMacroPDF:
                case GlobalEnumerations.ReportTypes.DataViewReport:
                    AppMgr.InitializeDataViewReportPrintDialog(ref PrintBINDER); 
                    break;
                case GlobalEnumerations.ReportTypes.ReleaseNotePairingBarcode:
                    AppMgr.InitializeSingleBarcodeReport(GlobalEnumerations.ReportTypes.ReleaseNotePairingBarcode, this._DefaultPairingBarcode, ref PrintBINDER);
                    break;
                case GlobalEnumerations.ReportTypes.Understanding1DC:
                    AppMgr.InitializeSingleBarcodeReport(GlobalEnumerations.ReportTypes.Understanding1DC, this._DefaultPairingBarcode, ref PrintBINDER); 
                    break;
                case GlobalEnumerations.ReportTypes.Understanding2DC:
                    AppMgr.InitializeSingleBarcodeReport(GlobalEnumerations.ReportTypes.Understanding2DC, this._DefaultPairingBarcode, ref PrintBINDER); 
                    break;
                case GlobalEnumerations.ReportTypes.DefaultParamsSettings:
                    AppMgr.InitializeSingleBarcodeReport(GlobalEnumerations.ReportTypes.DefaultParamsSettings, this._DefaultPairingBarcode, ref PrintBINDER); 
                    break;
                case GlobalEnumerations.ReportTypes.USBOPOSBarCodes:
                case GlobalEnumerations.ReportTypes.RebootBarcode:
                case GlobalEnumerations.ReportTypes.SerialModeBarcode:
                    // These three types share one call that passes the stored report type instead
                    // of a fixed value.
                    AppMgr.InitializeSingleBarcodeReport(this._BarcodeReportType, this._DefaultPairingBarcode, ref PrintBINDER);
                    break;
                case GlobalEnumerations.ReportTypes.MenuCodesList:
                    AppMgr.InitializeSingleBarcodeReport(GlobalEnumerations.ReportTypes.MenuCodesList, this._DefaultPairingBarcode, ref PrintBINDER);
                    break;
                case GlobalEnumerations.ReportTypes.MenuCodesSerialScan:
                    AppMgr.InitializeSingleBarcodeReport(GlobalEnumerations.ReportTypes.MenuCodesSerialScan, this._DefaultPairingBarcode, ref PrintBINDER);
                    break;
                case GlobalEnumerations.ReportTypes.MenuCodesListRSM:
                    AppMgr.InitializeSingleBarcodeReport(GlobalEnumerations.ReportTypes.MenuCodesListRSM, this._DefaultPairingBarcode, ref PrintBINDER);
                    break;
                case GlobalEnumerations.ReportTypes.SingleBarcodeReport:
                    AppMgr.InitializeSingleBarcodeReport(GlobalEnumerations.ReportTypes.SingleBarcodeReport, this._DefaultPairingBarcode, ref PrintBINDER); 
                    break;
                case GlobalEnumerations.ReportTypes.DataViewRSMScannerSelectionPrint:
                    AppMgr.InitializeSingleBarcodeReport(GlobalEnumerations.ReportTypes.DataViewRSMScannerSelectionPrint, this._DefaultPairingBarcode, ref PrintBINDER);
                    break;
                case GlobalEnumerations.ReportTypes.HistoryReport:
                    // The history, battery, wireless, defect map, notification and RSM selection
                    // types also go through InitializeSingleBarcodeReport, each passing its own
                    // type together with the pairing value.
                    AppMgr.InitializeSingleBarcodeReport(GlobalEnumerations.ReportTypes.HistoryReport, this._DefaultPairingBarcode, ref PrintBINDER); 
                    break;
                case GlobalEnumerations.ReportTypes.BatteryReport:
                    AppMgr.InitializeSingleBarcodeReport(GlobalEnumerations.ReportTypes.BatteryReport, this._DefaultPairingBarcode, ref PrintBINDER); 
                    break;
                case GlobalEnumerations.ReportTypes.WirelessReport:
                    AppMgr.InitializeSingleBarcodeReport(GlobalEnumerations.ReportTypes.WirelessReport, this._DefaultPairingBarcode, ref PrintBINDER); 
                    break;
                case GlobalEnumerations.ReportTypes.SMSReport:
                    AppMgr.InitializeSMSReportPrintDialog(this._Scanner, ref PrintBINDER); 
                    break;
                case GlobalEnumerations.ReportTypes.DefectMapView:
                    AppMgr.InitializeSingleBarcodeReport(GlobalEnumerations.ReportTypes.DefectMapView, this._DefaultPairingBarcode, ref PrintBINDER);
                    break;
                case GlobalEnumerations.ReportTypes.DLParsingReport:
                    AppMgr.InitializeDLParsingReportPrintDialog(this._Scanner, ref PrintBINDER); 
                    break;
                case GlobalEnumerations.ReportTypes.BiOpticReport:
                    AppMgr.InitializeBiOpticReportPrintDialog(this._Scanner, ref PrintBINDER);
                    break;
                case GlobalEnumerations.ReportTypes.NotificationReport:
                    AppMgr.InitializeSingleBarcodeReport(GlobalEnumerations.ReportTypes.NotificationReport, this._DefaultPairingBarcode, ref PrintBINDER); 
                    break;
                case GlobalEnumerations.ReportTypes.Statistics:
                    // Initialised from _StatisticsData, which only the statistics constructor
                    // sets.
                    AppMgr.InitializeStatisticsReportPrintDialog(this._StatisticsData, ref PrintBINDER);
                    break;
            }

            // Arms the timer. The refresh itself runs about 100 ms later, once the UI thread is
            // free to run the dispatcher callback.
            this.RefreshReport();
        }

        public void respondToPropertyChange(object sender, EventArgs e)
        {
            MessageBox.Show("Propr");
        }

        /// <summary>
        /// Called when this user control is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrintDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // Only DLParsingReport changes the title; every other type raises the event with
            // "Print". DialogTitle is a field, so the change remains if the control loads again.
            if (this._BarcodeReportType == GlobalEnumerations.ReportTypes.DLParsingReport)
                DialogTitle = "DL Parsing Preview";
            this.LoadDialogTitleValue(this.DialogTitle);
        }

        /// <summary>
        /// Called when this user control is unloaded (its dialog closed). The report object is
        /// shared, so a closed preview stops taking the documents made for the next one.
        /// </summary>
        private void PrintDialog_Unloaded(object sender, RoutedEventArgs e)
        {
            // A new delegate built from the same instance method compares equal to the one added
            // in InitPrint, so this line removes that subscription.
            ApplicationManager.GetManager().BarcodeReportObj.ReportGenCompleteEvent -= new ReportGenEventHandler(OnReportUpdate);
        }

        /// <summary>
        /// Changing this after construction affects only the later switches in PrintReport,
        /// SaveReport and RefreshReportAsync. The binder and tabs that CreateBinder set up stay as
        /// built for the first type.
        /// </summary>
        public GlobalEnumerations.ReportTypes BarcodeReportType
        {
            get
            {
                return this._BarcodeReportType;
            }
            set
            {
                this._BarcodeReportType = value;
            }
        }

        
        #endregion Methods ---------------------------------------------------------------------------------------

        #region Report Generation -------------------------------------------------------------------------------------

        private void GenerateReportAsync1()
        {//for testing only

            doc.DocumentPaginator.PageSize = new Size(816, 1056);

            PageContent page = new PageContent();
            FixedPage fixedPage = new FixedPage();
            fixedPage.Background = Brushes.White;
            fixedPage.Width = 816;
            fixedPage.Height = 1056;

            page.Child = fixedPage;

            TextBlock contosoAppNameTB = new TextBlock();
            contosoAppNameTB.Text = "NG123 Report Testing (Data Bound View)";
            contosoAppNameTB.FontSize = 24;
            contosoAppNameTB.FontFamily = new FontFamily("Arial");
            // The 96 dpi resolution of WPF means that Letter size paper of 8.5x11in would have a 
            // width of 816px and height of 1056px
            // Thus, to produce a 1 inch margin around all sides of the paper, we do the following:
            FixedPage.SetLeft(contosoAppNameTB, 72); //72 of 96 is 0.75 in., leaving 0.25 in margin on the left
            FixedPage.SetTop(contosoAppNameTB, 72);  //Same as above
            fixedPage.Children.Add(contosoAppNameTB);

            doc.Pages.Add(page);
        }

        private delegate void GenerateDocument(FixedDocument doc);
        private void GenerateReportAsync() //for Testing
        { //testing Only

            ApplicationManager AppMgr = ApplicationManager.GetManager();

            MemoryStream data = new MemoryStream();

            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new UpdateUI(UpdateReportUI), data);
        }

        private delegate void UpdateUI(MemoryStream doc);
        private void UpdateReportUI(MemoryStream stream)
        {
            PrintBINDER.Document = ReportDoc;
        }

        private void ReportGenComplete(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Timer callback that runs on a thread-pool thread. It blocks that thread on
        /// Dispatcher.Invoke so the whole refresh runs on the UI thread, which may touch the binder
        /// and the viewer. The chosen case calls the type's ApplicationManager refresh with the
        /// source object that the matching constructor stored.
        /// </summary>
        private void RefreshReportAsync(object sender)
        {
            

            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Windows.Threading.DispatcherOperationCallback(delegate( object arg )
            {
                ApplicationManager AppMgr  = ApplicationManager.GetManager();

                switch (this._BarcodeReportType)
                {
                    case GlobalEnumerations.ReportTypes.CustomBarCodes:
                    case GlobalEnumerations.ReportTypes.ReportMissedbarCodePrintOut:
                    case GlobalEnumerations.ReportTypes.FullBarcodeReport:
                        // This 300 ms sleep, like the others in this switch, runs inside the
                        // dispatcher callback. The UI thread therefore stays busy for that time
                        // before the cursor and the flag are cleared. The single-barcode cases
                        // have no sleep.
                        AppMgr.RefreshPrintDialog(this._Scanner, ref PrintBINDER);
                        Thread.Sleep(300);
                        break;
                    case GlobalEnumerations.ReportTypes.ConfigurationInfo:
                    case GlobalEnumerations.ReportTypes.HoldConfigurationResults:
                    case GlobalEnumerations.ReportTypes.PerformNowConfigurationResults:
                    case GlobalEnumerations.ReportTypes.RulesLibrary:
                    case GlobalEnumerations.ReportTypes.ActionsLibrary:
                    case GlobalEnumerations.ReportTypes.HostTransmitRules:
                    case GlobalEnumerations.ReportTypes.HostTransmitActions:
                    case GlobalEnumerations.ReportTypes.DataEditAdvanced:
                    case GlobalEnumerations.ReportTypes.DataEditTransmitControl:
                    case GlobalEnumerations.ReportTypes.DataEditKeyTransmit:
                    case GlobalEnumerations.ReportTypes.ManufSettings:
                    case GlobalEnumerations.ReportTypes.ReportSELFDESCRIBE:
                    case GlobalEnumerations.ReportTypes.ReportUPCSETTINGS:
                    case GlobalEnumerations.ReportTypes.ReportCOMPORTSETTINGS:
                    case GlobalEnumerations.ReportTypes.ErrorBarcodeReport:
                        AppMgr.RefreshSummaryReportPrintDialog(this._Scanner, ref PrintBINDER);
                        Thread.Sleep(300);
                        break;
                    case GlobalEnumerations.ReportTypes.ActivityReport:
                        // The staging, inventory and data-view refreshes take _ScannerConfigData,
                        // which only the config-data constructor sets.
                        AppMgr.RefreshStagingReportPrintDialog(this._ScannerConfigData, ref PrintBINDER);
                        Thread.Sleep(300);
                        break;
                    case GlobalEnumerations.ReportTypes.InventoryReport:
                        AppMgr.RefreshStagingScannerListReportPrintDialog(this._ScannerConfigData, ref PrintBINDER);
                        Thread.Sleep(300);
                        break;
                    case GlobalEnumerations.ReportTypes.OnlineInventoryReport:
                        AppMgr.RefreshOnlineStagingScannerListReportPrintDialog(this._ScannerConfigData, ref PrintBINDER);
                        Thread.Sleep(300);
                        break;
                    case GlobalEnumerations.ReportTypes.OfflineInventoryReport:
                        AppMgr.RefreshOfflineStagingScannerListReportPrintDialog(this._ScannerConfigData, ref PrintBINDER);
                        Thread.Sleep(300);
                        break;
                    case GlobalEnumerations.ReportTypes.DataEditFormat:
                    case GlobalEnumerations.ReportTypes.DataEditTruncation:
                    case GlobalEnumerations.ReportTypes.DataEditValidation:
                    case GlobalEnumerations.ReportTypes.DataEditSubstitution:
                    case GlobalEnumerations.ReportTypes.DataEditMacroPDF:
                    case GlobalEnumerations.ReportTypes.DataViewReport:
                        AppMgr.RefreshDataViewReportPrintDialog(this._ScannerConfigData, ref PrintBINDER);
                        Thread.Sleep(300);
                        break;
                    case GlobalEnumerations.ReportTypes.ReleaseNotePairingBarcode:
                        // The single-barcode refreshes read _DefaultPairingBarcode now, so a value
                        // changed while the timer was pending is the value used.
                        AppMgr.RefreshSingleBarcodeReport(GlobalEnumerations.ReportTypes.ReleaseNotePairingBarcode, this._DefaultPairingBarcode, ref PrintBINDER);
                        break;
                    case GlobalEnumerations.ReportTypes.SingleBarcodeReport:
                        AppMgr.RefreshSingleBarcodeReport(GlobalEnumerations.ReportTypes.SingleBarcodeReport, this._DefaultPairingBarcode, ref PrintBINDER);
                        break;
                    case GlobalEnumerations.ReportTypes.Understanding1DC:
                        AppMgr.RefreshSingleBarcodeReport(GlobalEnumerations.ReportTypes.Understanding1DC, this._DefaultPairingBarcode, ref PrintBINDER);
                        break;
                    case GlobalEnumerations.ReportTypes.Understanding2DC:
                        AppMgr.RefreshSingleBarcodeReport(GlobalEnumerations.ReportTypes.Understanding2DC, this._DefaultPairingBarcode, ref PrintBINDER);
                        break;
                    case GlobalEnumerations.ReportTypes.DefaultParamsSettings:
                        AppMgr.RefreshSingleBarcodeReport(GlobalEnumerations.ReportTypes.DefaultParamsSettings, this._DefaultPairingBarcode, ref PrintBINDER);
                        break;
                    case GlobalEnumerations.ReportTypes.USBOPOSBarCodes:
                    case GlobalEnumerations.ReportTypes.RebootBarcode:
                    case GlobalEnumerations.ReportTypes.SerialModeBarcode:
                        AppMgr.RefreshSingleBarcodeReport(this._BarcodeReportType, this._DefaultPairingBarcode, ref PrintBINDER);
                        break;
                    case GlobalEnumerations.ReportTypes.MenuCodesList:
                        AppMgr.RefreshSingleBarcodeReport(GlobalEnumerations.ReportTypes.MenuCodesList, this._DefaultPairingBarcode, ref PrintBINDER);
                        break;
                    case GlobalEnumerations.ReportTypes.MenuCodesSerialScan:
                        AppMgr.RefreshSingleBarcodeReport(GlobalEnumerations.ReportTypes.MenuCodesSerialScan, this._DefaultPairingBarcode, ref PrintBINDER);
                        break;
                    case GlobalEnumerations.ReportTypes.MenuCodesListRSM:
                        AppMgr.RefreshSingleBarcodeReport(GlobalEnumerations.ReportTypes.MenuCodesListRSM, this._DefaultPairingBarcode, ref PrintBINDER);
                        break;
                    case GlobalEnumerations.ReportTypes.DataViewRSMScannerSelectionPrint:
                        AppMgr.RefreshSingleBarcodeReport(GlobalEnumerations.ReportTypes.DataViewRSMScannerSelectionPrint, this._DefaultPairingBarcode, ref PrintBINDER);
                        // These six types put the binder's DocumentSequence straight into the
                        // viewer, replacing the wait document. The other cases leave the viewer
                        // unchanged here, so the wait document stays until another handler, such
                        // as OnReportUpdate, replaces it.
                        this.docViewer.Document = PrintBINDER.DocumentSequence;
                        break;
                    case GlobalEnumerations.ReportTypes.HistoryReport:
                        AppMgr.RefreshSingleBarcodeReport(GlobalEnumerations.ReportTypes.HistoryReport, this._DefaultPairingBarcode, ref PrintBINDER);
                        this.docViewer.Document = PrintBINDER.DocumentSequence;
                        break;
                    case GlobalEnumerations.ReportTypes.BatteryReport:
                        AppMgr.RefreshSingleBarcodeReport(GlobalEnumerations.ReportTypes.BatteryReport, this._DefaultPairingBarcode, ref PrintBINDER);
                        this.docViewer.Document = PrintBINDER.DocumentSequence;
                        break;
                    case GlobalEnumerations.ReportTypes.WirelessReport:
                        AppMgr.RefreshSingleBarcodeReport(GlobalEnumerations.ReportTypes.WirelessReport, this._DefaultPairingBarcode, ref PrintBINDER);
                        this.docViewer.Document = PrintBINDER.DocumentSequence;
                        break;
                    case GlobalEnumerations.ReportTypes.SMSReport:
                        AppMgr.RefreshSMSReportPrintDialog(this._Scanner, ref PrintBINDER);
                        Thread.Sleep(300);
                        break;
                    case GlobalEnumerations.ReportTypes.DefectMapView:
                        AppMgr.RefreshSingleBarcodeReport(GlobalEnumerations.ReportTypes.DefectMapView, this._DefaultPairingBarcode, ref PrintBINDER);
                        this.docViewer.Document = PrintBINDER.DocumentSequence;
                        break;
                    case GlobalEnumerations.ReportTypes.DLParsingReport:
                        AppMgr.RefreshDLParsingReportPrintDialog(this._Scanner, ref PrintBINDER);
                        Thread.Sleep(300);
                        break;
                    case GlobalEnumerations.ReportTypes.BiOpticReport:
                        AppMgr.RefreshBiOpticReportPrintDialog(this._Scanner, ref PrintBINDER);
                        Thread.Sleep(300);
                        break;
                    case GlobalEnumerations.ReportTypes.NotificationReport:
                        AppMgr.RefreshSingleBarcodeReport(GlobalEnumerations.ReportTypes.NotificationReport, this._DefaultPairingBarcode, ref PrintBINDER);
                        this.docViewer.Document = PrintBINDER.DocumentSequence;
                        break;
                    case GlobalEnumerations.ReportTypes.Statistics:
                        // Refreshed from _StatisticsData, the object that InitPrint also used.
                        AppMgr.RefreshStatisticsReportPrintDialog(this._StatisticsData, ref PrintBINDER);
                        Thread.Sleep(300);
                        break;
                }

                // The override cursor and the busy flag are cleared after the switch for every report
                // type, including types with no case here. A later RefreshReport can then start
                // again.
                Mouse.OverrideCursor = null;
                this.EnableCtrls();
                this.GeneratingReport = false;

                return null;
            }), null);
        }

        /// <summary>
        /// Every refresh starts here. The wait state appears at once, and then, unless a refresh is
        /// pending, the refresh is marked as running and a timer is armed to call
        /// RefreshReportAsync once after 100 ms. For example, two clicks 50 ms apart both show the
        /// wait document, but only the first arms a timer, whose callback uses the pairing value
        /// current when it runs.
        /// </summary>
        private void RefreshReport()
        {
            // The wait cursor and wait document stay up until RefreshReportAsync or OnReportUpdate
            // clears the override cursor and swaps in the real report.
            Mouse.OverrideCursor = Cursors.Wait;
            docViewer.Document = waitMsgDoc;
            System.Threading.Thread.Sleep(10);

            if (!this.GeneratingReport)
            {
                this.GeneratingReport = true;
                this.DisableCtrls();
                // A period of Timeout.Infinite makes the timer fire once. Its state is null, and
                // RefreshReportAsync reads the fields instead.
                rptTimer = new Timer(RefreshReportAsync, null, 100, Timeout.Infinite);
            }
        }

        private void DisableCtrls()
        {
            
        }

        private void EnableCtrls()
        {
           
        }

        /// <summary>
        /// Runs through the dispatcher to avoid error given by MultithreadApartmentStateException
        /// the problem with this is when entering the method via thread the this objects CurrentDispatcher
        /// is not the CurrentDispatcher of the thread it is running in.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnReportUpdate(object sender, NGReporter.ReportEventArgs e)
        {
            // Invoke is synchronous, so the thread that raised the event waits until the viewer
            // shows fixedDoc. The handler also clears the wait cursor and the busy flag, so either
            // it or RefreshReportAsync can end a refresh.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Windows.Threading.DispatcherOperationCallback(delegate(object arg)
            {
                ApplicationManager AppMgr = ApplicationManager.GetManager();

                docViewer.Document = AppMgr.BarcodeReportObj.fixedDoc;
                Mouse.OverrideCursor = null;
                this.GeneratingReport = false;

                return null;
            }), null);
        }

        public void OnCheckForUpdatesError(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds a new one-page Letter-size wait document at 96 dpi and shows it. RefreshReport
        /// instead reuses waitMsgDoc, which the report object built.
        /// </summary>
        public void DisplayWaitMsg()
        {
            // Set up the page to display on the remote console
            // ------------------------------------------------
            docViewer.Document = null;

            // This local doc hides the field of the same name, so each call gets its own document
            // and the field is untouched.
            FixedDocument doc = new FixedDocument();

            doc.DocumentPaginator.PageSize = new Size(816, 1056);

            PageContent page = new PageContent();
            FixedPage fixedPage = new FixedPage();
            fixedPage.Background = Brushes.White;
            fixedPage.Width = 816;
            fixedPage.Height = 1056;

            page.Child = fixedPage;

            TextBlock msgTB = new TextBlock();
            msgTB.Text = "Generating Report Please Wait...";
            msgTB.FontSize = 24;
            msgTB.FontFamily = new FontFamily("Arial");
            // The 96 dpi resolution of WPF means that Letter size paper of 8.5x11in would have a 
            // width of 816px and height of 1056px
            // Thus, to produce a 1 inch margin around all sides of the paper, we do the following:
            FixedPage.SetLeft(msgTB, 72); //72 of 96 is 0.75 in., leaving 0.25 in margin on the left
            FixedPage.SetTop(msgTB, 72);  //Same as above
            fixedPage.Children.Add(msgTB);

            doc.Pages.Add(page);

            docViewer.Document = doc;
        }

        #endregion Report Generation

        #region Control Events -------------------------------------------------------------------------------
        private void btnCloseBarcodeFmt_Click(object sender, RoutedEventArgs e)
        {
             
        }

        private void btnClosePageSetup_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void expConfigSettings_MouseLeave(object sender, MouseEventArgs e)
        {
           
        }

        private void ucNGCustomTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Configuration Settings Report tab - Report pane visibility
        /// This determines whether we see the config summary RTF pane on the left tab menu options(usually only for a config print and error report print)
        /// </summary>
        public Visibility ConfigSummaryTab
        {
            get
            {
                return _ConfigSummaryTab;
            }
            set
            {
                this._ConfigSummaryTab = value;

                // Collapsed does not collapse the expander. It shrinks the expander's width to 1
                // and leaves its Visibility as before, and CreateBinder's margin check relies on
                // that width. Any other value is copied into Visibility.
                if (this._ConfigSummaryTab != System.Windows.Visibility.Collapsed)
                {
                    this.NGReportTabMenu.expConfigRpt.Visibility = value;
                }
                else
                {
                    this.NGReportTabMenu.expConfigRpt.Width = 1;
                }
            }
        }

        /// <summary>
        /// Barcode Formatting Tab - Report pane visibility
        /// </summary>
        public Visibility BarcodeSettingsTab
        {
            get
            {
                return _BarcodeSettingsTab;
            }
            set
            {
                this._BarcodeSettingsTab = value;

                this.NGReportTabMenu.expBarcodeFmt.Visibility = value;

                // Becoming visible also expands the expander, so the barcode format options start
                // open.
                if (this.NGReportTabMenu.expBarcodeFmt.Visibility == System.Windows.Visibility.Visible)
                {
                    this.NGReportTabMenu.expBarcodeFmt.IsExpanded = true;
                }
            }
        }

        /// <summary>
        /// Page Settings menu - Report pane visibility
        /// </summary>
        public Visibility PageSettingsTab
        {
            get
            {
                return this._PageSettingsTab;
            }
            set
            {
                this._PageSettingsTab = value;

                // The value is copied unchanged; Collapsed removes the page setup expander from
                // layout, and Hidden keeps its space.
                this.NGReportTabMenu.expPageSetup.Visibility = value;
            }
        }

        /// <summary>
        /// Pairing Barcode tab visibility
        /// </summary>
        public Visibility PairingTab
        {
            get
            {
                return _PairingTab;
            }
            set
            {
                this._PairingTab = value;
                // The pairing row and the pairing control of the tab menu show together.
                this.pnlTabPairing.Visibility = value;
                this.NGReportTabMenu.ucPairingLayout.Visibility = value;
            }
        }

        private void grdTabMenu_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void pnlTabSummary_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void pnlTabPageSetup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void pnlTabBarcodeFmt_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void pnlTabPageSetup_Drop(object sender, DragEventArgs e)
        {

        }

        private void grdTabMenu_Loaded(object sender, RoutedEventArgs e)
        {

        }
        private void btnGenPairingBarcode_Click(object sender, RoutedEventArgs e)
        {
            // The text is taken as is, with no length or content check here, and an empty box
            // gives an empty pairing value for the next refresh.
            this._DefaultPairingBarcode = this.txtPairingBarcode.Text;
            this.RefreshReport();
        }

        private void pnlTabPageSetup_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void pnlTabBarcodeFmt_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void pnlTabSummary_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {

        }

        private void PrintButton_Click_1(object sender, RoutedEventArgs e)
        {
            // Sends this button to the same PrintReport switch that the button bar's print event
            // uses.
            this.PrintReport();
        }
        #endregion ------------------------------------------------------------------------------------------------------------
    }
}
