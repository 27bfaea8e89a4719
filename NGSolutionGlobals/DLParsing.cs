using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace NGSolutionGlobals
{
    /// <summary>
    /// One field of driver licence parsing, such as a date format ("MMDDCCYY") or a date
    /// separator ("/", "Space", "No Seperator"). The lists group fields by FieldType.
    /// </summary>
    public class DLParsingField
    {
        #region Members
        private string _Name = string.Empty;
        private string _Value = string.Empty;
        private string _ParameterID = string.Empty;
        private GlobalEnumerations.DLFieldTypes _FieldType;
        #endregion

        #region Constructor
        public DLParsingField(string name, string value, string description, string parameterID, GlobalEnumerations.DLFieldTypes fieldType)
        {
            this._Name = name;
            this._Value = value;
            this._ParameterID = parameterID;
            this._FieldType = fieldType;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The name shown, which for date formats is the pattern itself
        /// </summary>
        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }

        /// <summary>
        /// The value the scanner stores for the field
        /// </summary>
        public string Value
        {
            get { return this._Value; }
            set { this._Value = value; }
        }

        /// <summary>
        /// The scanner parameter the field belongs to
        /// </summary>
        public string ParameterID
        {
            get { return this._ParameterID; }
            set { this._ParameterID = value; }
        }

        public GlobalEnumerations.DLFieldTypes FieldType
        {
            get { return this._FieldType; }
            set { this._FieldType = value; }
        }
        #endregion
    }

    /// <summary>
    /// The driver licence parsing lists a plug-in offers: the date formats and the date
    /// separators to choose from.
    /// </summary>
    public class DLParsingGlobalData
    {
        private ObservableCollection<DLParsingField> _DateFormats = new ObservableCollection<DLParsingField>();
        private ObservableCollection<DLParsingField> _DateSeperators = new ObservableCollection<DLParsingField>();

        public ObservableCollection<DLParsingField> DateFormats
        {
            get { return this._DateFormats; }
            set { this._DateFormats = value; }
        }

        public ObservableCollection<DLParsingField> DateSeperators
        {
            get { return this._DateSeperators; }
            set { this._DateSeperators = value; }
        }
    }

    /// <summary>
    /// The driver licence parsing category of a configuration: the lists of its plug-in and the
    /// date format and separator the configuration holds. A category over the configuration's
    /// parameters keeps no choice of its own: its date format and separator are the fields whose
    /// Value their parameter (ParameterID) holds, and setting one sets that parameter, so the
    /// configuration saves and reads them with its parameters.
    /// </summary>
    public class DLParsingParameterCategory
    {
        private DLParsingGlobalData _GlobalData = new DLParsingGlobalData();
        private List<ScannerParameter> _Parameters;
        private DLParsingField _DateFormat;
        private DLParsingField _DateSeperator;

        public DLParsingParameterCategory()
        {
        }

        /// <summary>
        /// The category over a configuration's parameters (the list itself, not a copy)
        /// </summary>
        public DLParsingParameterCategory(DLParsingGlobalData globalData, List<ScannerParameter> parameters)
        {
            this._GlobalData = globalData;
            this._Parameters = parameters;
        }

        public DLParsingGlobalData GlobalData
        {
            get { return this._GlobalData; }
            set { this._GlobalData = value; }
        }

        /// <summary>
        /// One of GlobalData.DateFormats; null when the parameter holds none of them
        /// </summary>
        public DLParsingField DateFormat
        {
            get { return (this._Parameters == null) ? this._DateFormat : this.FieldOfParameter(this._GlobalData.DateFormats); }
            set
            {
                this._DateFormat = value;
                this.SetParameter(value);
            }
        }

        /// <summary>
        /// One of GlobalData.DateSeperators; null when the parameter holds none of them
        /// </summary>
        public DLParsingField DateSeperator
        {
            get { return (this._Parameters == null) ? this._DateSeperator : this.FieldOfParameter(this._GlobalData.DateSeperators); }
            set
            {
                this._DateSeperator = value;
                this.SetParameter(value);
            }
        }

        /// <summary>
        /// The first of the fields whose parameter holds the field's Value, or null
        /// </summary>
        private DLParsingField FieldOfParameter(IEnumerable<DLParsingField> fields)
        {
            foreach (DLParsingField field in fields)
            {
                ScannerParameter parameter = this.FindParameter(field.ParameterID);
                if (parameter != null && parameter.Value == field.Value)
                {
                    return field;
                }
            }
            return null;
        }

        private void SetParameter(DLParsingField field)
        {
            ScannerParameter parameter = (field == null) ? null : this.FindParameter(field.ParameterID);
            if (parameter != null)
            {
                parameter.Value = field.Value;
            }
        }

        private ScannerParameter FindParameter(string parameterID)
        {
            if (this._Parameters != null)
            {
                foreach (ScannerParameter parameter in this._Parameters)
                {
                    if (parameter.ParamID == parameterID)
                    {
                        return parameter;
                    }
                }
            }
            return null;
        }
    }
}
