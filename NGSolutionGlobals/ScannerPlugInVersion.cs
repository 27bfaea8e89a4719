using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;

namespace NGSolutionGlobals
{
    /// <summary>
    /// One firmware version of a plug-in: what the version is, the files that flash it, its models,
    /// release notes and the parameter definitions a configuration of it holds. Two versions are equal
    /// when they are the same firmware of the same plug-in; one is lower than another when it is an
    /// older firmware of the same plug-in.
    /// </summary>
    public class ScannerPlugInVersion
    {
        #region Members
        private string _FirmwareDisplayName = string.Empty;
        private string _Firmware = string.Empty;
        private string _PluginName = string.Empty;
        private string _FullName = string.Empty;
        private string _Family = string.Empty;
        private string _PicturePath = string.Empty;
        private string _ReleaseNotes = string.Empty;
        private List<string> _Models = new List<string>();
        private Dictionary<GlobalEnumerations.ScannerPluginFileTypes, string> _FilePaths = new Dictionary<GlobalEnumerations.ScannerPluginFileTypes, string>();
        private GlobalEnumerations.FirmwareDownloadCapabilities _FirmwareDownloadCapability = GlobalEnumerations.FirmwareDownloadCapabilities.Optional;
        private GlobalEnumerations.NGPluginTypes _Type = GlobalEnumerations.NGPluginTypes.Good;
        private bool _IsAvailable = false;
        private bool _IsLatest = false;
        private bool _IsConnected = false;
        private GlobalEnumerations.CompatiblePluginVersionStates _CompatiblePluginState = GlobalEnumerations.CompatiblePluginVersionStates.Older_Then_Newest_Install;
        private List<ScannerParameter> _ParameterDefinitions = new List<ScannerParameter>();
        #endregion

        #region Properties
        /// <summary>
        /// The name of the version shown to the user
        /// </summary>
        public string FirmwareDisplayName
        {
            get { return this._FirmwareDisplayName; }
            set { this._FirmwareDisplayName = value; }
        }

        /// <summary>
        /// The firmware as the scanner reports it
        /// </summary>
        public string Firmware
        {
            get { return this._Firmware; }
            set { this._Firmware = value; }
        }

        /// <summary>
        /// The name of the plug-in the version belongs to
        /// </summary>
        public string PluginName
        {
            get { return this._PluginName; }
            set { this._PluginName = value; }
        }

        /// <summary>
        /// The full name of the version; for a custom build, the name of the build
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
            get { return LoadPicture(this._PicturePath); }
        }

        public string ReleaseNotes
        {
            get { return this._ReleaseNotes; }
            set { this._ReleaseNotes = value; }
        }

        /// <summary>
        /// The scanner models the version supports
        /// </summary>
        public List<string> Models
        {
            get { return this._Models; }
            set { this._Models = value; }
        }

        /// <summary>
        /// Full path of each file of the version, by its type
        /// </summary>
        public Dictionary<GlobalEnumerations.ScannerPluginFileTypes, string> FilePaths
        {
            get { return this._FilePaths; }
            set { this._FilePaths = value; }
        }

        public GlobalEnumerations.FirmwareDownloadCapabilities FirmwareDownloadCapability
        {
            get { return this._FirmwareDownloadCapability; }
            set { this._FirmwareDownloadCapability = value; }
        }

        /// <summary>
        /// Good, Beta or Custom build
        /// </summary>
        public GlobalEnumerations.NGPluginTypes Type
        {
            get { return this._Type; }
            set { this._Type = value; }
        }

        /// <summary>
        /// True when the product release settings offer the version
        /// </summary>
        public bool IsAvailable
        {
            get { return this._IsAvailable; }
            set { this._IsAvailable = value; }
        }

        /// <summary>
        /// True for the newest version of the plug-in
        /// </summary>
        public bool IsLatest
        {
            get { return this._IsLatest; }
            set { this._IsLatest = value; }
        }

        /// <summary>
        /// True when the version is the firmware the connected scanner runs
        /// </summary>
        public bool IsConnected
        {
            get { return this._IsConnected; }
            set { this._IsConnected = value; }
        }

        /// <summary>
        /// How the connected scanner's firmware stands to the newest version of the plug-in, and
        /// whether a version of it is installed
        /// </summary>
        public GlobalEnumerations.CompatiblePluginVersionStates CompatiblePluginState
        {
            get { return this._CompatiblePluginState; }
            set { this._CompatiblePluginState = value; }
        }

        /// <summary>
        /// The parameters a configuration of the version holds, with their default values
        /// </summary>
        public List<ScannerParameter> ParameterDefinitions
        {
            get { return this._ParameterDefinitions; }
            set { this._ParameterDefinitions = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a copy whose flags can be set for one scanner without changing this version. The
        /// lists and file paths are plug-in data and stay shared.
        /// </summary>
        public ScannerPlugInVersion Clone()
        {
            return (ScannerPlugInVersion)this.MemberwiseClone();
        }

        /// <summary>
        /// Compares two firmware names part by part: runs of digits as numbers, other runs as text.
        /// Negative when a is older than b, 0 when they are the same name, positive when a is newer.
        /// </summary>
        public static int CompareFirmware(string a, string b)
        {
            a = a ?? string.Empty;
            b = b ?? string.Empty;
            int i = 0;
            int j = 0;
            while (i < a.Length && j < b.Length)
            {
                if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
                {
                    int startA = i;
                    int startB = j;
                    while (i < a.Length && char.IsDigit(a[i]))
                    {
                        i++;
                    }
                    while (j < b.Length && char.IsDigit(b[j]))
                    {
                        j++;
                    }
                    string numberA = a.Substring(startA, i - startA).TrimStart('0');
                    string numberB = b.Substring(startB, j - startB).TrimStart('0');
                    if (numberA.Length != numberB.Length)
                    {
                        return numberA.Length < numberB.Length ? -1 : 1;
                    }
                    int result = string.CompareOrdinal(numberA, numberB);
                    if (result != 0)
                    {
                        return result < 0 ? -1 : 1;
                    }
                }
                else
                {
                    if (a[i] != b[j])
                    {
                        return a[i] < b[j] ? -1 : 1;
                    }
                    i++;
                    j++;
                }
            }
            int remainder = (a.Length - i).CompareTo(b.Length - j);
            if (remainder != 0)
            {
                return remainder;
            }
            // Names that differ only in leading zeros are still two firmwares.
            int ordinal = string.CompareOrdinal(a, b);
            return ordinal == 0 ? 0 : (ordinal < 0 ? -1 : 1);
        }

        /// <summary>
        /// The picture of a plug-in or version, read from its file; null when the file is missing.
        /// </summary>
        internal static BitmapSource LoadPicture(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }
            BitmapImage picture = new BitmapImage();
            picture.BeginInit();
            picture.CacheOption = BitmapCacheOption.OnLoad;
            picture.UriSource = new Uri(path, UriKind.Absolute);
            picture.EndInit();
            picture.Freeze();
            return picture;
        }

        public override bool Equals(object obj)
        {
            ScannerPlugInVersion other = obj as ScannerPlugInVersion;
            if (other == null)
            {
                return false;
            }
            return this._PluginName == other._PluginName && this._Firmware == other._Firmware;
        }

        public override int GetHashCode()
        {
            return (this._PluginName + "|" + this._Firmware).GetHashCode();
        }

        public override string ToString()
        {
            return this._FirmwareDisplayName;
        }
        #endregion

        #region Operators
        /// <summary>
        /// The same firmware of the same plug-in; two nulls are equal.
        /// </summary>
        public static bool operator ==(ScannerPlugInVersion a, ScannerPlugInVersion b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }
            return a.Equals(b);
        }

        public static bool operator !=(ScannerPlugInVersion a, ScannerPlugInVersion b)
        {
            return !(a == b);
        }

        /// <summary>
        /// An older firmware of the same plug-in. False when either is null or they belong to
        /// different plug-ins.
        /// </summary>
        public static bool operator <(ScannerPlugInVersion a, ScannerPlugInVersion b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null) || a._PluginName != b._PluginName)
            {
                return false;
            }
            return CompareFirmware(a._Firmware, b._Firmware) < 0;
        }

        /// <summary>
        /// A newer firmware of the same plug-in. False when either is null or they belong to
        /// different plug-ins.
        /// </summary>
        public static bool operator >(ScannerPlugInVersion a, ScannerPlugInVersion b)
        {
            return b < a;
        }
        #endregion
    }

    /// <summary>
    /// Orders firmware names newest first, the order of a plug-in's version list.
    /// </summary>
    public class FirmwareNewestFirstComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            return ScannerPlugInVersion.CompareFirmware(y, x);
        }
    }
}
