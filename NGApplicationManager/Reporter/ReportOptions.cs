namespace NGReporter
{
    /// <summary>
    /// The report options a document is made with: the WPF-free copy of what the print options
    /// binder (NGPrint) holds.
    /// </summary>
    public class ReportOptions
    {
        private string _ConfigName = string.Empty;
        private string _BarcodeType = "Code 128";
        private bool _Captions = true;
        private bool _ChangedFromDefaults = true;
        private bool _ResetToDefaults = true;
        private int _BarcodesPerPage = 10;
        private bool _EraseAllRules = false;
        private bool _ParamScan = false;
        private bool _SummaryChangedFromDefaults = true;
        private bool _CableBasicReport = false;
        private bool _ImageSettingsReport = false;

        public ReportOptions()
        {
        }

        /// <summary>
        /// The name printed in the header
        /// </summary>
        public string ConfigName
        {
            get { return this._ConfigName; }
            set { this._ConfigName = value; }
        }

        /// <summary>
        /// The symbology of programming barcodes, by its name in NGPrint.BarcodeTypes
        /// </summary>
        public string BarcodeType
        {
            get { return this._BarcodeType; }
            set { this._BarcodeType = value; }
        }

        /// <summary>
        /// Print captions with the barcodes
        /// </summary>
        public bool Captions
        {
            get { return this._Captions; }
            set { this._Captions = value; }
        }

        /// <summary>
        /// Programming barcodes for the parameters changed from defaults only (else all)
        /// </summary>
        public bool ChangedFromDefaults
        {
            get { return this._ChangedFromDefaults; }
            set { this._ChangedFromDefaults = value; }
        }

        /// <summary>
        /// Start the programming barcodes with a reset-to-defaults barcode
        /// </summary>
        public bool ResetToDefaults
        {
            get { return this._ResetToDefaults; }
            set { this._ResetToDefaults = value; }
        }

        /// <summary>
        /// Most barcodes on one page
        /// </summary>
        public int BarcodesPerPage
        {
            get { return this._BarcodesPerPage; }
            set { this._BarcodesPerPage = value; }
        }

        /// <summary>
        /// Add an erase-all-rules barcode
        /// </summary>
        public bool EraseAllRules
        {
            get { return this._EraseAllRules; }
            set { this._EraseAllRules = value; }
        }

        /// <summary>
        /// All settings in one two-dimensional barcode
        /// </summary>
        public bool ParamScan
        {
            get { return this._ParamScan; }
            set { this._ParamScan = value; }
        }

        /// <summary>
        /// A settings summary lists the parameters changed from defaults only (else all)
        /// </summary>
        public bool SummaryChangedFromDefaults
        {
            get { return this._SummaryChangedFromDefaults; }
            set { this._SummaryChangedFromDefaults = value; }
        }

        /// <summary>
        /// The basic cable (USB OPOS) form of the programming barcodes: the host barcode comes first
        /// </summary>
        public bool CableBasicReport
        {
            get { return this._CableBasicReport; }
            set { this._CableBasicReport = value; }
        }

        /// <summary>
        /// The image settings (USB OPOS parameter) form: printed without resetting rules and groups
        /// </summary>
        public bool ImageSettingsReport
        {
            get { return this._ImageSettingsReport; }
            set { this._ImageSettingsReport = value; }
        }
    }
}
