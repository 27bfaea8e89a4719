namespace NGCheckForUpdates
{
    /// <summary>
    /// One update the check found: a plug-in the store lacks, a newer version of an installed
    /// plug-in or a newer application; what became of it is in Result.
    /// </summary>
    public class UpdateItem
    {
        /// <summary>
        /// What the update is
        /// </summary>
        public enum UpdateKinds
        {
            NewPlugIn,
            UpdatedPlugIn,
            Application
        }

        #region Members
        private UpdateKinds _Kind;
        private string _Name = string.Empty;
        private string _InstalledVersion = string.Empty;
        private string _OfferedVersion = string.Empty;
        private UpdatePlugInEntry _PlugIn;
        private UpdateApplicationEntry _Application;
        private string _PackageFile;
        private string _Result = "Found";
        #endregion

        #region Properties
        public UpdateKinds Kind
        {
            get { return this._Kind; }
            set { this._Kind = value; }
        }

        /// <summary>
        /// The plug-in's name, or "Application"
        /// </summary>
        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }

        /// <summary>
        /// The latest installed firmware of the plug-in or the application's version; empty for a new
        /// plug-in
        /// </summary>
        public string InstalledVersion
        {
            get { return this._InstalledVersion; }
            set { this._InstalledVersion = value; }
        }

        /// <summary>
        /// The latest firmware or the application version the service offers
        /// </summary>
        public string OfferedVersion
        {
            get { return this._OfferedVersion; }
            set { this._OfferedVersion = value; }
        }

        /// <summary>
        /// The manifest's entry of a plug-in update, or null
        /// </summary>
        public UpdatePlugInEntry PlugIn
        {
            get { return this._PlugIn; }
            set { this._PlugIn = value; }
        }

        /// <summary>
        /// The manifest's entry of the application update, or null
        /// </summary>
        public UpdateApplicationEntry Application
        {
            get { return this._Application; }
            set { this._Application = value; }
        }

        /// <summary>
        /// The downloaded package, once downloaded
        /// </summary>
        public string PackageFile
        {
            get { return this._PackageFile; }
            set { this._PackageFile = value; }
        }

        /// <summary>
        /// Found, Downloaded, Installed, Staged, or the failure
        /// </summary>
        public string Result
        {
            get { return this._Result; }
            set { this._Result = value; }
        }
        #endregion
    }
}
