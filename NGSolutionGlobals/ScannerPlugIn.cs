using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace NGSolutionGlobals
{
    /// <summary>
    /// A plug-in: the scanner family it serves, its models and its firmware versions, newest first.
    /// </summary>
    public class ScannerPlugIn
    {
        #region Members
        private string _PluginName = string.Empty;
        private string _FullName = string.Empty;
        private string _Family = string.Empty;
        private string _Description = string.Empty;
        private string _PicturePath = string.Empty;
        private string _ReleaseNotes = string.Empty;
        private List<string> _Models = new List<string>();
        private GlobalEnumerations.ScannerPluginStatuses _Status = GlobalEnumerations.ScannerPluginStatuses.Installed;
        private bool _IsAvailable = false;
        private SortedDictionary<string, ScannerPlugInVersion> _ScannerPlugInVersionList = new SortedDictionary<string, ScannerPlugInVersion>(new FirmwareNewestFirstComparer());
        #endregion

        #region Properties
        /// <summary>
        /// The name that identifies the plug-in in its versions and in configuration files
        /// </summary>
        public string PluginName
        {
            get { return this._PluginName; }
            set { this._PluginName = value; }
        }

        /// <summary>
        /// The name shown to the user
        /// </summary>
        public string FullName
        {
            get { return this._FullName; }
            set { this._FullName = value; }
        }

        public string Family
        {
            get { return this._Family; }
            set { this._Family = value; }
        }

        public string Description
        {
            get { return this._Description; }
            set { this._Description = value; }
        }

        /// <summary>
        /// Full path of the picture file of the plug-in
        /// </summary>
        public string PicturePath
        {
            get { return this._PicturePath; }
            set { this._PicturePath = value; }
        }

        /// <summary>
        /// The picture read from PicturePath; null when there is no picture file.
        /// </summary>
        public BitmapSource Picture
        {
            get { return ScannerPlugInVersion.LoadPicture(this._PicturePath); }
        }

        public string ReleaseNotes
        {
            get { return this._ReleaseNotes; }
            set { this._ReleaseNotes = value; }
        }

        /// <summary>
        /// The scanner models the plug-in serves
        /// </summary>
        public List<string> Models
        {
            get { return this._Models; }
            set { this._Models = value; }
        }

        /// <summary>
        /// NotInstalled when the version a scanner runs is not installed
        /// </summary>
        public GlobalEnumerations.ScannerPluginStatuses Status
        {
            get { return this._Status; }
            set { this._Status = value; }
        }

        /// <summary>
        /// True when the product release settings offer the plug-in
        /// </summary>
        public bool IsAvailable
        {
            get { return this._IsAvailable; }
            set { this._IsAvailable = value; }
        }

        /// <summary>
        /// The versions keyed by firmware; Values lists them newest first.
        /// </summary>
        public SortedDictionary<string, ScannerPlugInVersion> ScannerPlugInVersionList
        {
            get { return this._ScannerPlugInVersionList; }
        }

        /// <summary>
        /// The version marked latest, or null when there is none
        /// </summary>
        public ScannerPlugInVersion LatestPlugIn
        {
            get
            {
                foreach (ScannerPlugInVersion version in this._ScannerPlugInVersionList.Values)
                {
                    if (version.IsLatest)
                    {
                        return version;
                    }
                }
                return null;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a copy with copies of the versions, so the plug-in and its versions can be marked
        /// for one scanner without changing this plug-in.
        /// </summary>
        public ScannerPlugIn Clone()
        {
            ScannerPlugIn copy = (ScannerPlugIn)this.MemberwiseClone();
            copy._ScannerPlugInVersionList = new SortedDictionary<string, ScannerPlugInVersion>(new FirmwareNewestFirstComparer());
            foreach (KeyValuePair<string, ScannerPlugInVersion> version in this._ScannerPlugInVersionList)
            {
                copy._ScannerPlugInVersionList.Add(version.Key, version.Value.Clone());
            }
            return copy;
        }
        #endregion
    }
}
