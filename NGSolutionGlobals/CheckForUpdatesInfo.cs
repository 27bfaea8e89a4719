namespace NGSolutionGlobals
{
    /// <summary>
    /// What a check for updates is started for: one plug-in version, a scanner model with its
    /// plug-in, or a firmware; and whether the updater skips its introduction.
    /// </summary>
    public class CheckForUpdatesInfo
    {
        /// <summary>
        /// Prompt shows the introduction and waits for Continue; Skip starts the check at once.
        /// </summary>
        public enum CheckForUpdatesMode
        {
            Prompt,
            Skip
        }

        #region Members
        private GlobalEnumerations.CheckForUpdatesType _UpdateType;
        private ScannerPlugInVersion _PluginVersion;
        private string _Model = string.Empty;
        private string _Firmware = string.Empty;
        private CheckForUpdatesMode _AutoInstallMode = CheckForUpdatesMode.Prompt;
        #endregion

        #region Properties
        public GlobalEnumerations.CheckForUpdatesType UpdateType
        {
            get { return this._UpdateType; }
            set { this._UpdateType = value; }
        }

        public ScannerPlugInVersion PluginVersion
        {
            get { return this._PluginVersion; }
            set { this._PluginVersion = value; }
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

        public CheckForUpdatesMode AutoInstallMode
        {
            get { return this._AutoInstallMode; }
            set { this._AutoInstallMode = value; }
        }
        #endregion
    }
}
