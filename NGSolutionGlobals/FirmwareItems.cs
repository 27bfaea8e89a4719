namespace NGSolutionGlobals
{
    /// <summary>
    /// The firmware version picked in the firmware selection dialog
    /// </summary>
    public class SelectFirmwareItem
    {
        private string _Firmware = string.Empty;
        private string _FirmwareUri = string.Empty;
        private ScannerPlugInVersion _PlugInVersion;

        /// <summary>
        /// The firmware as the dialog displayed it
        /// </summary>
        public string Firmware
        {
            get { return this._Firmware; }
            set { this._Firmware = value; }
        }

        /// <summary>
        /// Path of the firmware file
        /// </summary>
        public string FirmwareUri
        {
            get { return this._FirmwareUri; }
            set { this._FirmwareUri = value; }
        }

        public ScannerPlugInVersion PlugInVersion
        {
            get { return this._PlugInVersion; }
            set { this._PlugInVersion = value; }
        }
    }

    /// <summary>
    /// What the firmware page hands its host in discovered-scanner-list mode: the firmware file,
    /// the configuration file and what to do with the settings, and the plug-in version.
    /// </summary>
    public class FirmwareUpdateItem
    {
        private string _FirmwareFileUri = string.Empty;
        private string _ConfigurationFileUri = string.Empty;
        private ScannerPlugInVersion _PlugInVersionObject;
        private GlobalEnumerations.ConfigurationTypes _ConfigurationType;

        public string FirmwareFileUri
        {
            get { return this._FirmwareFileUri; }
            set { this._FirmwareFileUri = value; }
        }

        public string ConfigurationFileUri
        {
            get { return this._ConfigurationFileUri; }
            set { this._ConfigurationFileUri = value; }
        }

        public ScannerPlugInVersion PlugInVersionObject
        {
            get { return this._PlugInVersionObject; }
            set { this._PlugInVersionObject = value; }
        }

        public GlobalEnumerations.ConfigurationTypes ConfigurationType
        {
            get { return this._ConfigurationType; }
            set { this._ConfigurationType = value; }
        }
    }
}
