using System.Collections.Generic;

namespace NGSolutionGlobals
{
    /// <summary>
    /// A scanner configuration: the plug-in version it is for, its name, the file it was read from or
    /// written to, and the value of each parameter. State tells when it could not be read.
    /// </summary>
    public class Scanner
    {
        #region Members
        private ScannerPlugInVersion _Plugin;
        private string _ConfigName = string.Empty;
        private string _ConfigFileName = string.Empty;
        private GlobalEnumerations.ScannerObjectStates _State = GlobalEnumerations.ScannerObjectStates.Valid;
        private bool _IsRSM2 = false;
        private List<ScannerParameter> _Parameters = new List<ScannerParameter>();
        private DLParsingParameterCategory _DLParsingParameterCat = new DLParsingParameterCategory();
        #endregion

        #region Properties
        /// <summary>
        /// The plug-in version the configuration is for
        /// </summary>
        public ScannerPlugInVersion Plugin
        {
            get { return this._Plugin; }
            set { this._Plugin = value; }
        }

        /// <summary>
        /// The family of the plug-in; empty when there is no plug-in
        /// </summary>
        public string Family
        {
            get { return this._Plugin == null ? string.Empty : this._Plugin.Family; }
        }

        /// <summary>
        /// The name of the configuration
        /// </summary>
        public string ConfigName
        {
            get { return this._ConfigName; }
            set { this._ConfigName = value; }
        }

        /// <summary>
        /// The file the configuration was read from or last written to
        /// </summary>
        public string ConfigFileName
        {
            get { return this._ConfigFileName; }
            set { this._ConfigFileName = value; }
        }

        public GlobalEnumerations.ScannerObjectStates State
        {
            get { return this._State; }
            set { this._State = value; }
        }

        /// <summary>
        /// True when the scanner the configuration was read from speaks RSM 2
        /// </summary>
        public bool IsRSM2
        {
            get { return this._IsRSM2; }
            set { this._IsRSM2 = value; }
        }

        /// <summary>
        /// The parameters of the configuration with their values, in the plug-in's order
        /// </summary>
        public List<ScannerParameter> Parameters
        {
            get { return this._Parameters; }
            set { this._Parameters = value; }
        }

        /// <summary>
        /// The driver licence parsing data of the configuration
        /// </summary>
        public DLParsingParameterCategory DLParsingParameterCat
        {
            get { return this._DLParsingParameterCat; }
            set { this._DLParsingParameterCat = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The value of each parameter, by parameter id
        /// </summary>
        public Dictionary<string, string> GetParameterValues()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (ScannerParameter parameter in this._Parameters)
            {
                values[parameter.ParamID] = parameter.Value;
            }
            return values;
        }
        #endregion
    }

    /// <summary>
    /// A parameter of a configuration: its definition in the plug-in (id, name, category, default and
    /// the values allowed; no values listed means any value) and the value the configuration holds.
    /// </summary>
    public class ScannerParameter
    {
        #region Members
        private string _ParamID = string.Empty;
        private string _Name = string.Empty;
        private string _Category = string.Empty;
        private string _DefaultValue = string.Empty;
        private List<string> _AllowedValues = new List<string>();
        private string _Value = string.Empty;
        #endregion

        #region Properties
        public string ParamID
        {
            get { return this._ParamID; }
            set { this._ParamID = value; }
        }

        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }

        public string Category
        {
            get { return this._Category; }
            set { this._Category = value; }
        }

        public string DefaultValue
        {
            get { return this._DefaultValue; }
            set { this._DefaultValue = value; }
        }

        public List<string> AllowedValues
        {
            get { return this._AllowedValues; }
            set { this._AllowedValues = value; }
        }

        public string Value
        {
            get { return this._Value; }
            set { this._Value = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// True when the value is one the parameter allows
        /// </summary>
        public bool Allows(string value)
        {
            return this._AllowedValues.Count == 0 || this._AllowedValues.Contains(value);
        }

        /// <summary>
        /// Returns a copy holding its own value; the allowed values stay shared.
        /// </summary>
        public ScannerParameter Clone()
        {
            return (ScannerParameter)this.MemberwiseClone();
        }
        #endregion
    }
}
