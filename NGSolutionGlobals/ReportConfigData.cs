using System;
using System.Collections.Generic;

namespace NGSolutionGlobals
{
    /// <summary>
    /// The data of an activity report: the session's totals and dates, and the scanners logged in
    /// it (RSMScanner or SPCIScanner entries, in the order they were logged). The data view's
    /// reports take the scanner configuration they describe.
    /// </summary>
    public class ReportConfigData
    {
        #region Members
        private int _ScannerTotal = 0;
        private int _UpdateFailTotal = 0;
        private int _UpdateSuccessTotal = 0;
        private DateTime _SessionStartDate;
        private DateTime _SessionEndDate;
        private List<object> _ReportScanItem = new List<object>();
        private Scanner _DataViewScannerObj;
        #endregion

        #region Constructor
        public ReportConfigData()
        {
        }
        #endregion

        #region Properties
        public int ScannerTotal
        {
            get { return this._ScannerTotal; }
            set { this._ScannerTotal = value; }
        }

        public int UpdateFailTotal
        {
            get { return this._UpdateFailTotal; }
            set { this._UpdateFailTotal = value; }
        }

        public int UpdateSuccessTotal
        {
            get { return this._UpdateSuccessTotal; }
            set { this._UpdateSuccessTotal = value; }
        }

        public DateTime SessionStartDate
        {
            get { return this._SessionStartDate; }
            set { this._SessionStartDate = value; }
        }

        public DateTime SessionEndDate
        {
            get { return this._SessionEndDate; }
            set { this._SessionEndDate = value; }
        }

        /// <summary>
        /// The logged scanner entries; callers add RSMScanner and SPCIScanner clones
        /// </summary>
        public List<object> ReportScanItem
        {
            get { return this._ReportScanItem; }
            set { this._ReportScanItem = value; }
        }

        /// <summary>
        /// The configuration a data view report describes
        /// </summary>
        public Scanner DataViewScannerObj
        {
            get { return this._DataViewScannerObj; }
            set { this._DataViewScannerObj = value; }
        }
        #endregion
    }
}
