using NGReporter;
using NGSolutionGlobals;

namespace NGApplicationManager
{
    /// <summary>
    /// The reports part of the manager: what the print previews call to set up, generate, print and
    /// save their reports. Initialize* prepares the options binder (keeping what the preview set on
    /// it), Refresh* makes the report's content from its input and the options and draws it into
    /// BarcodeReportObj (fixedDoc and ReportGenCompleteEvent) or, for the print-only views, into the
    /// binder's DocumentSequence; Print* prints the last document, Save* writes it as RTF or CSV.
    /// </summary>
    public partial class ApplicationManager
    {
        #region Private Fields
        /// <summary>
        /// The shared NGReporter.Report, kept as object so that this class holds no field of a
        /// type that needs WPF
        /// </summary>
        private object _BarcodeReportObj;
        #endregion

        #region Public Properties
        /// <summary>
        /// The report generator the previews share; it raises ReportGenCompleteEvent with each new
        /// document
        /// </summary>
        public Report BarcodeReportObj
        {
            get
            {
                if (this._BarcodeReportObj == null)
                {
                    this._BarcodeReportObj = new Report();
                }
                return (Report)this._BarcodeReportObj;
            }
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Programming barcodes of a configuration. The image settings form prints without erasing
        /// rules.
        /// </summary>
        public void InitializePrintDialog(Scanner scanner, ref NGPrint printBinder)
        {
            if (printBinder.ImageSettingsReport)
            {
                printBinder.EraseAllRules = false;
            }
            this.ClearDocuments(printBinder);
        }

        public void InitializeSummaryReportPrintDialog(Scanner scanner, ref NGPrint printBinder)
        {
            this.ClearDocuments(printBinder);
        }

        /// <summary>
        /// The session lists are portrait only (the preview hides the orientation)
        /// </summary>
        public void InitializeStagingReportPrintDialog(ref NGPrint printBinder)
        {
            this.InitializeListReport(printBinder);
        }

        public void InitializeStagingScannerListReportPrintDialog(ref NGPrint printBinder)
        {
            this.InitializeListReport(printBinder);
        }

        public void InitializeOnlineStagingScannerListReportPrintDialog(ref NGPrint printBinder)
        {
            this.InitializeListReport(printBinder);
        }

        public void InitializeOfflineStagingScannerListReportPrintDialog(ref NGPrint printBinder)
        {
            this.InitializeListReport(printBinder);
        }

        public void InitializeDataViewReportPrintDialog(ref NGPrint printBinder)
        {
            this.InitializeListReport(printBinder);
        }

        /// <summary>
        /// A single-barcode sheet or print-only view: the binder takes the pairing value
        /// </summary>
        public void InitializeSingleBarcodeReport(GlobalEnumerations.ReportTypes reportType, string pairingBarcode, ref NGPrint printBinder)
        {
            printBinder.PairingBarcode = pairingBarcode;
            this.ClearDocuments(printBinder);
        }

        public void InitializeSMSReportPrintDialog(Scanner scanner, ref NGPrint printBinder)
        {
            this.ClearDocuments(printBinder);
        }

        public void InitializeDLParsingReportPrintDialog(Scanner scanner, ref NGPrint printBinder)
        {
            this.ClearDocuments(printBinder);
        }

        public void InitializeBiOpticReportPrintDialog(Scanner scanner, ref NGPrint printBinder)
        {
            this.ClearDocuments(printBinder);
        }

        public void InitializeStatisticsReportPrintDialog(StatisticsReportData statisticsData, ref NGPrint printBinder)
        {
            this.ClearDocuments(printBinder);
        }
        #endregion

        #region Refresh
        /// <summary>
        /// Programming barcodes: one per parameter of the configuration (changed ones or all), after
        /// the reset and erase-rules barcodes when asked
        /// </summary>
        public void RefreshPrintDialog(Scanner scanner, ref NGPrint printBinder)
        {
            ReportOptions options = ReportOptionsOf(printBinder);
            this.Generate(ReportContent.ProgrammingBarcodeReport(printBinder.BarcodeReportType, ReportContent.ParametersOf(scanner), options), printBinder);
        }

        /// <summary>
        /// Settings summary: each parameter's name and value (changed ones or all)
        /// </summary>
        public void RefreshSummaryReportPrintDialog(Scanner scanner, ref NGPrint printBinder)
        {
            this.GenerateSettings(printBinder.BarcodeReportType, scanner, printBinder);
        }

        public void RefreshStagingReportPrintDialog(ReportConfigData reportData, ref NGPrint printBinder)
        {
            this.Generate(ReportContent.ActivityReport(GlobalEnumerations.ReportTypes.ActivityReport, reportData), printBinder);
        }

        public void RefreshStagingScannerListReportPrintDialog(ReportConfigData reportData, ref NGPrint printBinder)
        {
            this.Generate(ReportContent.ActivityReport(GlobalEnumerations.ReportTypes.InventoryReport, reportData), printBinder);
        }

        public void RefreshOnlineStagingScannerListReportPrintDialog(ReportConfigData reportData, ref NGPrint printBinder)
        {
            this.Generate(ReportContent.ActivityReport(GlobalEnumerations.ReportTypes.OnlineInventoryReport, reportData), printBinder);
        }

        public void RefreshOfflineStagingScannerListReportPrintDialog(ReportConfigData reportData, ref NGPrint printBinder)
        {
            this.Generate(ReportContent.ActivityReport(GlobalEnumerations.ReportTypes.OfflineInventoryReport, reportData), printBinder);
        }

        /// <summary>
        /// Data view and data editing reports: the settings of the configuration they describe
        /// </summary>
        public void RefreshDataViewReportPrintDialog(ReportConfigData reportData, ref NGPrint printBinder)
        {
            this.GenerateSettings(printBinder.BarcodeReportType, reportData.DataViewScannerObj, printBinder);
        }

        /// <summary>
        /// A single-barcode sheet, or a print-only view whose document goes to the binder's
        /// DocumentSequence
        /// </summary>
        public void RefreshSingleBarcodeReport(GlobalEnumerations.ReportTypes reportType, string pairingBarcode, ref NGPrint printBinder)
        {
            string serialModeBarcode = ReportContent.UsesSerialModeBarcode(reportType) ? this.SPCIControl.SerialModeBarcode : string.Empty;
            ReportModel model = ReportContent.BarcodeSheet(reportType, pairingBarcode, serialModeBarcode, ReportOptionsOf(printBinder));

            if (IsDocumentSequenceView(reportType))
            {
                printBinder.DocumentSequence = this.BarcodeReportObj.GenerateSequence(model, printBinder);
            }
            else
            {
                this.Generate(model, printBinder);
            }
        }

        public void RefreshSMSReportPrintDialog(Scanner scanner, ref NGPrint printBinder)
        {
            this.GenerateSettings(GlobalEnumerations.ReportTypes.SMSReport, scanner, printBinder);
        }

        public void RefreshDLParsingReportPrintDialog(Scanner scanner, ref NGPrint printBinder)
        {
            this.GenerateSettings(GlobalEnumerations.ReportTypes.DLParsingReport, scanner, printBinder);
        }

        public void RefreshBiOpticReportPrintDialog(Scanner scanner, ref NGPrint printBinder)
        {
            this.GenerateSettings(GlobalEnumerations.ReportTypes.BiOpticReport, scanner, printBinder);
        }

        public void RefreshStatisticsReportPrintDialog(StatisticsReportData statisticsData, ref NGPrint printBinder)
        {
            this.Generate(ReportContent.StatisticsReport(statisticsData), printBinder);
        }
        #endregion

        #region Print
        public void PrintBarcodeReport()
        {
            this.BarcodeReportObj.Print();
        }

        public void PrintSummaryBarcodeReport()
        {
            this.BarcodeReportObj.Print();
        }

        public void PrintStagingReport()
        {
            this.BarcodeReportObj.Print();
        }

        public void PrintStagingScannerListReport()
        {
            this.BarcodeReportObj.Print();
        }

        public void PrintOnlineStagingScannerListReport()
        {
            this.BarcodeReportObj.Print();
        }

        public void PrintOfflineStagingScannerListReport()
        {
            this.BarcodeReportObj.Print();
        }

        public void PrintSingleBarcodeReport()
        {
            this.BarcodeReportObj.Print();
        }

        public void PrintDataViewReport()
        {
            this.BarcodeReportObj.Print();
        }

        public void PrintSMSBarcodeReport()
        {
            this.BarcodeReportObj.Print();
        }

        public void PrintDLParsingReport()
        {
            this.BarcodeReportObj.Print();
        }

        public void PrintBiOpticReport()
        {
            this.BarcodeReportObj.Print();
        }
        #endregion

        #region Save
        public void SaveBarcodeReport(string path)
        {
            this.BarcodeReportObj.SaveRtf(path);
        }

        public void SaveSummaryReport(string path)
        {
            this.BarcodeReportObj.SaveRtf(path);
        }

        public void SaveStagingReport(string path)
        {
            this.BarcodeReportObj.SaveCsv(path);
        }

        public void SaveStagingScannerListReport(string path)
        {
            this.BarcodeReportObj.SaveCsv(path);
        }

        public void SaveOnlineStagingScannerListReport(string path)
        {
            this.BarcodeReportObj.SaveCsv(path);
        }

        public void SaveOfflineStagingScannerListReport(string path)
        {
            this.BarcodeReportObj.SaveCsv(path);
        }

        public void SaveSingleBarcodeReport(string path)
        {
            this.BarcodeReportObj.SaveRtf(path);
        }

        public void SaveDataViewReport(string path)
        {
            this.BarcodeReportObj.SaveRtf(path);
        }

        public void SaveSMSReport(string path)
        {
            this.BarcodeReportObj.SaveRtf(path);
        }

        public void SaveDLParsingReport(string path)
        {
            this.BarcodeReportObj.SaveRtf(path);
        }

        public void SaveBiOpticReport(string path)
        {
            this.BarcodeReportObj.SaveRtf(path);
        }
        #endregion

        #region Utilities
        /// <summary>
        /// The options of the binder, as the content is made with them
        /// </summary>
        private static ReportOptions ReportOptionsOf(NGPrint printBinder)
        {
            ReportOptions options = new ReportOptions();
            options.ConfigName = printBinder.ConfigName;
            options.BarcodeType = printBinder.BarcodeType;
            options.Captions = printBinder.Captions;
            options.ChangedFromDefaults = printBinder.ChangedFromDefaults;
            options.ResetToDefaults = printBinder.BarcodeLayoutResetToDefaults;
            options.BarcodesPerPage = printBinder.BarcodesPerPage;
            options.EraseAllRules = printBinder.EraseAllRules;
            options.ParamScan = printBinder.ParamScan;
            options.SummaryChangedFromDefaults = printBinder.SummaryChangedFromDefaults;
            options.CableBasicReport = printBinder.CableBasicReport;
            options.ImageSettingsReport = printBinder.ImageSettingsReport;
            return options;
        }

        /// <summary>
        /// The print-only views, whose preview shows the binder's DocumentSequence
        /// </summary>
        private static bool IsDocumentSequenceView(GlobalEnumerations.ReportTypes reportType)
        {
            switch (reportType)
            {
                case GlobalEnumerations.ReportTypes.HistoryReport:
                case GlobalEnumerations.ReportTypes.BatteryReport:
                case GlobalEnumerations.ReportTypes.WirelessReport:
                case GlobalEnumerations.ReportTypes.DataViewRSMScannerSelectionPrint:
                case GlobalEnumerations.ReportTypes.DefectMapView:
                case GlobalEnumerations.ReportTypes.NotificationReport:
                    return true;
                default:
                    return false;
            }
        }

        private void InitializeListReport(NGPrint printBinder)
        {
            printBinder.Portrait = true;
            this.ClearDocuments(printBinder);
        }

        private void ClearDocuments(NGPrint printBinder)
        {
            printBinder.Document = null;
            printBinder.DocumentSequence = null;
        }

        private void GenerateSettings(GlobalEnumerations.ReportTypes reportType, Scanner scanner, NGPrint printBinder)
        {
            ReportOptions options = ReportOptionsOf(printBinder);
            this.Generate(ReportContent.SettingsReport(reportType, ReportContent.ParametersOf(scanner), options.SummaryChangedFromDefaults, options.ConfigName), printBinder);
        }

        private void Generate(ReportModel model, NGPrint printBinder)
        {
            printBinder.Document = this.BarcodeReportObj.Generate(model, printBinder);
        }
        #endregion
    }
}
