using System.ComponentModel;
using System.Windows.Documents;
using System.Windows.Media;

namespace NGSolutionGlobals
{
    /// <summary>
    /// The print options binder: the DataContext of a print preview. The option controls bind
    /// two-way to its properties; while AutoRefresh is on, a change of any report option raises
    /// RefreshReport so that the preview is generated again.
    /// </summary>
    public class NGPrint : INotifyPropertyChanged
    {
        #region Delegates ---------------------------------------------------------------
        /// <summary>
        /// Raised when a report option changes while AutoRefresh is on
        /// </summary>
        public delegate void RefreshReportDelegate();
        public event RefreshReportDelegate RefreshReport;

        /// <summary>
        /// Raised when any property changes, for the bindings
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion ---------------------------------------------------------------

        #region Lists offered by the option controls ---------------------------------------------------------------
        /// <summary>
        /// Symbologies a programming barcode can be printed in
        /// </summary>
        public static readonly string[] BarcodeTypeNames = new string[] { "Code 128", "Code 39", "PDF417", "QR Code", "Data Matrix", "Aztec" };

        /// <summary>
        /// Barcode sizes; the first is the default size of the symbology
        /// </summary>
        public static readonly string[] BarcodeFormatNames = new string[] { "Default", "Small", "Medium", "Large" };

        /// <summary>
        /// Numbers of barcodes a page may hold
        /// </summary>
        public static readonly int[] BarcodesPerPageValues = new int[] { 1, 2, 4, 6, 8, 10 };

        /// <summary>
        /// Paper sizes
        /// </summary>
        public static readonly string[] PageSizeNames = new string[] { "Letter", "Legal", "A4" };
        #endregion ---------------------------------------------------------------

        #region Members ---------------------------------------------------------------
        private GlobalEnumerations.ReportTypes _BarcodeReportType;
        private string _ConfigName = string.Empty;
        private ImageSource _HeaderImage;
        private bool _CableBasicReport = false;
        private bool _ImageSettingsReport = false;
        private string _PairingBarcode = string.Empty;
        private double _Zoom = 100;
        private bool _AutoRefresh = false;

        private string _BarcodeType = BarcodeTypeNames[0];
        private string _BarcodeFormat = BarcodeFormatNames[0];
        private bool _Captions = true;
        private bool _ChangedFromDefaults = true;
        private bool _BarcodeLayoutResetToDefaults = true;
        private int _BarcodesPerPage = 10;
        private bool _EraseAllRules = false;
        private bool _ParamScan = false;
        private bool _SummaryChangedFromDefaults = true;

        private string _PageSize = PageSizeNames[0];
        private bool _Landscape = false;
        private string _LeftMargin = "0.75";
        private string _RightMargin = "0.75";
        private string _TopMargin = "0.75";
        private string _BottomMargin = "0.75";

        private FixedDocument _Document;
        private FixedDocumentSequence _DocumentSequence;
        #endregion ---------------------------------------------------------------

        #region Ctor
        public NGPrint()
        {
        }
        #endregion ---------------------------------------------------------------

        #region Report identity (set by the preview before the report is initialized)
        /// <summary>
        /// The report this binder serves
        /// </summary>
        public GlobalEnumerations.ReportTypes BarcodeReportType
        {
            get { return this._BarcodeReportType; }
            set { this._BarcodeReportType = value; this.OnPropertyChanged("BarcodeReportType", false); }
        }

        /// <summary>
        /// The name printed in the report header
        /// </summary>
        public string ConfigName
        {
            get { return this._ConfigName; }
            set { this._ConfigName = value; this.OnPropertyChanged("ConfigName", false); }
        }

        /// <summary>
        /// The picture printed in the report header, or null
        /// </summary>
        public ImageSource HeaderImage
        {
            get { return this._HeaderImage; }
            set { this._HeaderImage = value; this.OnPropertyChanged("HeaderImage", false); }
        }

        /// <summary>
        /// The programming barcode report covers the basic cable settings only
        /// </summary>
        public bool CableBasicReport
        {
            get { return this._CableBasicReport; }
            set { this._CableBasicReport = value; this.OnPropertyChanged("CableBasicReport", true); }
        }

        /// <summary>
        /// The programming barcode report holds image settings, printed without resetting rules and groups
        /// </summary>
        public bool ImageSettingsReport
        {
            get { return this._ImageSettingsReport; }
            set { this._ImageSettingsReport = value; this.OnPropertyChanged("ImageSettingsReport", true); }
        }

        /// <summary>
        /// The value a pairing barcode encodes; the preview's Generate or Update button applies a
        /// new value, so changing it asks for no new report
        /// </summary>
        public string PairingBarcode
        {
            get { return this._PairingBarcode; }
            set { this._PairingBarcode = value; this.OnPropertyChanged("PairingBarcode", false); }
        }

        /// <summary>
        /// Preview zoom, in percent
        /// </summary>
        public double Zoom
        {
            get { return this._Zoom; }
            set { this._Zoom = value; this.OnPropertyChanged("Zoom", false); }
        }

        /// <summary>
        /// While true, a changed report option raises RefreshReport
        /// </summary>
        public bool AutoRefresh
        {
            get { return this._AutoRefresh; }
            set { this._AutoRefresh = value; this.OnPropertyChanged("AutoRefresh", false); }
        }
        #endregion ---------------------------------------------------------------

        #region Barcode settings
        /// <summary>
        /// The symbologies offered (items of the barcode type combo)
        /// </summary>
        public string[] BarcodeTypes
        {
            get { return BarcodeTypeNames; }
        }

        /// <summary>
        /// The symbology of the programming barcodes, one of BarcodeTypes
        /// </summary>
        public string BarcodeType
        {
            get { return this._BarcodeType; }
            set { this._BarcodeType = value; this.OnPropertyChanged("BarcodeType", true); }
        }

        /// <summary>
        /// The sizes offered (items of the format combo); the first is "Default"
        /// </summary>
        public string[] BarcodeFormats
        {
            get { return BarcodeFormatNames; }
        }

        /// <summary>
        /// The size of the barcodes, one of BarcodeFormats
        /// </summary>
        public string BarcodeFormat
        {
            get { return this._BarcodeFormat; }
            set { this._BarcodeFormat = value; this.OnPropertyChanged("BarcodeFormat", true); }
        }

        /// <summary>
        /// Print each barcode's caption (parameter name and value) beside it
        /// </summary>
        public bool Captions
        {
            get { return this._Captions; }
            set { this._Captions = value; this.OnPropertyChanged("Captions", true); }
        }

        /// <summary>
        /// Print barcodes only for the parameters changed from their defaults (else all)
        /// </summary>
        public bool ChangedFromDefaults
        {
            get { return this._ChangedFromDefaults; }
            set { this._ChangedFromDefaults = value; this.OnPropertyChanged("ChangedFromDefaults", true); }
        }

        /// <summary>
        /// Start the programming barcodes with a reset-to-defaults barcode
        /// </summary>
        public bool BarcodeLayoutResetToDefaults
        {
            get { return this._BarcodeLayoutResetToDefaults; }
            set { this._BarcodeLayoutResetToDefaults = value; this.OnPropertyChanged("BarcodeLayoutResetToDefaults", true); }
        }

        /// <summary>
        /// The numbers offered (items of the per-page combo)
        /// </summary>
        public int[] BarcodesPerPageList
        {
            get { return BarcodesPerPageValues; }
        }

        /// <summary>
        /// How many programming barcodes a page holds
        /// </summary>
        public int BarcodesPerPage
        {
            get { return this._BarcodesPerPage; }
            set { this._BarcodesPerPage = value; this.OnPropertyChanged("BarcodesPerPage", true); }
        }

        /// <summary>
        /// Add an erase-all-rules barcode before the programming barcodes
        /// </summary>
        public bool EraseAllRules
        {
            get { return this._EraseAllRules; }
            set { this._EraseAllRules = value; this.OnPropertyChanged("EraseAllRules", true); }
        }

        /// <summary>
        /// Pack all the settings into one two-dimensional barcode instead of one barcode per parameter
        /// </summary>
        public bool ParamScan
        {
            get { return this._ParamScan; }
            set { this._ParamScan = value; this.OnPropertyChanged("ParamScan", true); }
        }
        #endregion ---------------------------------------------------------------

        #region Configuration summary
        /// <summary>
        /// The summary lists only the parameters changed from their defaults
        /// </summary>
        public bool SummaryChangedFromDefaults
        {
            get { return this._SummaryChangedFromDefaults; }
            set
            {
                if (this._SummaryChangedFromDefaults == value)
                {
                    return;
                }
                this._SummaryChangedFromDefaults = value;
                this.OnPropertyChanged("SummaryAllParameters", false);
                this.OnPropertyChanged("SummaryChangedFromDefaults", true);
            }
        }

        /// <summary>
        /// The summary lists all parameters (the other choice of SummaryChangedFromDefaults)
        /// </summary>
        public bool SummaryAllParameters
        {
            get { return !this._SummaryChangedFromDefaults; }
            set { this.SummaryChangedFromDefaults = !value; }
        }
        #endregion ---------------------------------------------------------------

        #region Page settings
        /// <summary>
        /// The paper sizes offered (items of the size combo)
        /// </summary>
        public string[] PageSizes
        {
            get { return PageSizeNames; }
        }

        /// <summary>
        /// The paper size, one of PageSizes
        /// </summary>
        public string PageSize
        {
            get { return this._PageSize; }
            set { this._PageSize = value; this.OnPropertyChanged("PageSize", true); }
        }

        /// <summary>
        /// Landscape orientation
        /// </summary>
        public bool Landscape
        {
            get { return this._Landscape; }
            set
            {
                if (this._Landscape == value)
                {
                    return;
                }
                this._Landscape = value;
                this.OnPropertyChanged("Portrait", false);
                this.OnPropertyChanged("Landscape", true);
            }
        }

        /// <summary>
        /// Portrait orientation (the other choice of Landscape)
        /// </summary>
        public bool Portrait
        {
            get { return !this._Landscape; }
            set { this.Landscape = !value; }
        }

        /// <summary>
        /// Left margin, in inches, as typed (checked by ReportDef.ValidateMargins)
        /// </summary>
        public string LeftMargin
        {
            get { return this._LeftMargin; }
            set { this._LeftMargin = value; this.OnPropertyChanged("LeftMargin", true); }
        }

        /// <summary>
        /// Right margin, in inches
        /// </summary>
        public string RightMargin
        {
            get { return this._RightMargin; }
            set { this._RightMargin = value; this.OnPropertyChanged("RightMargin", true); }
        }

        /// <summary>
        /// Top margin, in inches
        /// </summary>
        public string TopMargin
        {
            get { return this._TopMargin; }
            set { this._TopMargin = value; this.OnPropertyChanged("TopMargin", true); }
        }

        /// <summary>
        /// Bottom margin, in inches
        /// </summary>
        public string BottomMargin
        {
            get { return this._BottomMargin; }
            set { this._BottomMargin = value; this.OnPropertyChanged("BottomMargin", true); }
        }
        #endregion ---------------------------------------------------------------

        #region Documents
        /// <summary>
        /// The last generated report
        /// </summary>
        public FixedDocument Document
        {
            get { return this._Document; }
            set { this._Document = value; this.OnPropertyChanged("Document", false); }
        }

        /// <summary>
        /// The last generated report as a sequence, for the viewer
        /// </summary>
        public FixedDocumentSequence DocumentSequence
        {
            get { return this._DocumentSequence; }
            set { this._DocumentSequence = value; this.OnPropertyChanged("DocumentSequence", false); }
        }
        #endregion ---------------------------------------------------------------

        #region Methods
        /// <summary>
        /// Tells the bindings a property changed; for a report option, also asks for a new report
        /// when AutoRefresh is on
        /// </summary>
        private void OnPropertyChanged(string propertyName, bool reportOption)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            if (reportOption && this._AutoRefresh && this.RefreshReport != null)
            {
                this.RefreshReport();
            }
        }
        #endregion ---------------------------------------------------------------
    }
}
