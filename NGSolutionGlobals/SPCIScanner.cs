using System;

namespace NGSolutionGlobals
{
    /// <summary>
    /// A scanner reached over a serial (RS232) port
    /// </summary>
    public class SPCIScanner
    {
        #region Members
        private int _PortNumber = 0;
        private string _SerialNumber = string.Empty;
        private string _Model = string.Empty;
        private string _Firmware = string.Empty;
        private ScannerPlugInVersion _PlugIn;
        private object _UserState;
        private string _TimeStamp = string.Empty;
        private DateTime _DateTimeStamp;
        private string _Activity = string.Empty;
        #endregion

        #region Constructors
        public SPCIScanner()
        {
        }

        public SPCIScanner(int portNumber)
        {
            this._PortNumber = portNumber;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Number of the COM port the scanner answers on
        /// </summary>
        public int PortNumber
        {
            get { return this._PortNumber; }
            set { this._PortNumber = value; }
        }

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

        public string Firmware
        {
            get { return this._Firmware; }
            set { this._Firmware = value; }
        }

        /// <summary>
        /// The plug-in version the user chose for the scanner
        /// </summary>
        public ScannerPlugInVersion PlugIn
        {
            get { return this._PlugIn; }
            set { this._PlugIn = value; }
        }

        /// <summary>
        /// Token of the operation running on the scanner, handed back by its events
        /// </summary>
        public object UserState
        {
            get { return this._UserState; }
            set { this._UserState = value; }
        }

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

        public string Activity
        {
            get { return this._Activity; }
            set { this._Activity = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a copy whose fields can be changed without changing this scanner; the plug-in
        /// version and the user state object stay shared.
        /// </summary>
        public SPCIScanner Clone()
        {
            return (SPCIScanner)this.MemberwiseClone();
        }
        #endregion
    }
}
