using System;
using System.Collections.Generic;
using System.IO;

namespace NGSolutionGlobals
{
    /// <summary>
    /// The data of a statistics report: the scanner whose statistics it shows
    /// </summary>
    public class StatisticsReportData
    {
        private StatScanner _StatScanner;

        public StatisticsReportData(StatScanner statScanner)
        {
            this._StatScanner = statScanner;
        }

        public StatScanner StatScanner
        {
            get { return this._StatScanner; }
            set { this._StatScanner = value; }
        }
    }

    /// <summary>
    /// A scanner's statistics as read from a statistics file: the scanner, the time the
    /// statistics were taken, and the statistics themselves by name, in file order.
    /// </summary>
    public class StatScanner
    {
        #region Members
        private string _Model = string.Empty;
        private string _SerialNumber = string.Empty;
        private DateTime _TimeStamp;
        private List<KeyValuePair<string, string>> _Statistics = new List<KeyValuePair<string, string>>();
        #endregion

        #region Properties
        public string Model
        {
            get { return this._Model; }
            set { this._Model = value; }
        }

        public string SerialNumber
        {
            get { return this._SerialNumber; }
            set { this._SerialNumber = value; }
        }

        /// <summary>
        /// When the statistics were taken
        /// </summary>
        public DateTime TimeStamp
        {
            get { return this._TimeStamp; }
            set { this._TimeStamp = value; }
        }

        /// <summary>
        /// The statistics, name and value, in the order they were read
        /// </summary>
        public List<KeyValuePair<string, string>> Statistics
        {
            get { return this._Statistics; }
            set { this._Statistics = value; }
        }
        #endregion
    }

    /// <summary>
    /// A statistics file found in a folder. TimeStamp is DateTime.MinValue (year 1) when the file
    /// holds no time stamp.
    /// </summary>
    public class ScannerFileItem
    {
        #region Members
        private string _FilenameWithPath = string.Empty;
        private string _FilenameWithoutExtension = string.Empty;
        private DateTime _TimeStamp = DateTime.MinValue;
        #endregion

        #region Constructors
        /// <summary>
        /// Takes the file's full path; the name without extension is taken from it.
        /// </summary>
        public ScannerFileItem(string filenameWithPath, DateTime timeStamp)
        {
            this._FilenameWithPath = filenameWithPath;
            this._FilenameWithoutExtension = Path.GetFileNameWithoutExtension(filenameWithPath);
            this._TimeStamp = timeStamp;
        }
        #endregion

        #region Properties
        public string FilenameWithPath
        {
            get { return this._FilenameWithPath; }
            set { this._FilenameWithPath = value; }
        }

        /// <summary>
        /// The file name shown in the file list
        /// </summary>
        public string FilenameWithoutExtension
        {
            get { return this._FilenameWithoutExtension; }
            set { this._FilenameWithoutExtension = value; }
        }

        public DateTime TimeStamp
        {
            get { return this._TimeStamp; }
            set { this._TimeStamp = value; }
        }
        #endregion
    }
}
