using System;
using System.Net;

namespace NGSolutionGlobals
{
    /// <summary>
    /// A scanner reached through the RSM link (USB, cascaded or network), as discovery reports it.
    /// The report stamps (TimeStamp, DateTimeStamp, Activity) are written by the pages that log
    /// activity; they do so on clones, which Clone makes independent of this object.
    /// </summary>
    public class RSMScanner
    {
        #region Members
        private string _SerialNumber = string.Empty;
        private string _Model = string.Empty;
        private string _Firmware = string.Empty;
        private string _ConfigName = string.Empty;
        private bool _IsRSM2 = false;
        private int _Id = 0;
        private int _ParentScannerID = 0;
        private ScannerPlugInVersion _PlugIn;
        private ScannerPlugInVersion _LatestPlugIn;
        private GlobalEnumerations.ScannerCommunicationMode _ScannerType = GlobalEnumerations.ScannerCommunicationMode.Communication_Unkown;
        private string _TimeStamp = string.Empty;
        private DateTime _DateTimeStamp;
        private string _Activity = string.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// The address is not kept; callers pass null or IPAddress.None.
        /// </summary>
        public RSMScanner(string serial, string model, IPAddress address)
        {
            this._SerialNumber = serial;
            this._Model = model;
        }
        #endregion

        #region Properties
        public string SerialNumber
        {
            get { return this._SerialNumber; }
            set { this._SerialNumber = value; }
        }

        public string Model
        {
            get { return this._Model; }
            set { this._Model = value; }
        }

        /// <summary>
        /// Firmware the scanner runs
        /// </summary>
        public string Firmware
        {
            get { return this._Firmware; }
            set { this._Firmware = value; }
        }

        /// <summary>
        /// Name of the configuration loaded in the scanner
        /// </summary>
        public string ConfigName
        {
            get { return this._ConfigName; }
            set { this._ConfigName = value; }
        }

        public bool IsRSM2
        {
            get { return this._IsRSM2; }
            set { this._IsRSM2 = value; }
        }

        /// <summary>
        /// Identifier of the scanner within one discovery
        /// </summary>
        public int Id
        {
            get { return this._Id; }
            set { this._Id = value; }
        }

        /// <summary>
        /// Id of the scanner this one is cascaded behind; 0 or less for a root scanner
        /// </summary>
        public int ParentScannerID
        {
            get { return this._ParentScannerID; }
            set { this._ParentScannerID = value; }
        }

        /// <summary>
        /// Plug-in version matching the firmware the scanner runs
        /// </summary>
        public ScannerPlugInVersion PlugIn
        {
            get { return this._PlugIn; }
            set { this._PlugIn = value; }
        }

        /// <summary>
        /// Newest installed plug-in version for the scanner's model
        /// </summary>
        public ScannerPlugInVersion LatestPlugIn
        {
            get { return this._LatestPlugIn; }
            set { this._LatestPlugIn = value; }
        }

        public GlobalEnumerations.ScannerCommunicationMode ScannerType
        {
            get { return this._ScannerType; }
            set { this._ScannerType = value; }
        }

        /// <summary>
        /// Time of the logged activity as text, for reports
        /// </summary>
        public string TimeStamp
        {
            get { return this._TimeStamp; }
            set { this._TimeStamp = value; }
        }

        public DateTime DateTimeStamp
        {
            get { return this._DateTimeStamp; }
            set { this._DateTimeStamp = value; }
        }

        /// <summary>
        /// The logged activity; for a staging flash drive file entry, the file's full path
        /// </summary>
        public string Activity
        {
            get { return this._Activity; }
            set { this._Activity = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a copy whose fields can be changed without changing this scanner. The plug-in
        /// versions are shared plug-in data and stay shared.
        /// </summary>
        public RSMScanner Clone()
        {
            return (RSMScanner)this.MemberwiseClone();
        }
        #endregion
    }
}
