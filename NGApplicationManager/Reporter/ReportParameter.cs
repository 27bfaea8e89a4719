/*
 * Holds one parameter's five strings for a report and tells whether its value differs from its
 * default; every field starts as an empty string, but the constructor and setters store whatever
 * they get, null included.
 */
using System;

namespace NGReporter
{
    /// <summary>
    /// One parameter of a configuration as a report shows it: its id, name, category, value and
    /// default value
    /// </summary>
    public class ReportParameter
    {
        private string _Id = string.Empty;
        private string _Name = string.Empty;
        private string _Category = string.Empty;
        private string _Value = string.Empty;
        private string _DefaultValue = string.Empty;

        public ReportParameter(string id, string name, string category, string value, string defaultValue)
        {
            this._Id = id;
            this._Name = name;
            this._Category = category;
            this._Value = value;
            this._DefaultValue = defaultValue;
        }

        public string Id
        {
            get { return this._Id; }
            set { this._Id = value; }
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

        public string Value
        {
            get { return this._Value; }
            set { this._Value = value; }
        }

        public string DefaultValue
        {
            get { return this._DefaultValue; }
            set { this._DefaultValue = value; }
        }

        /// <summary>
        /// The value differs from the default
        /// </summary>
        public bool IsChanged
        {
            // Null and empty count as the same, and the comparison is ordinal, so case matters: a
            // value of "True" against a default of "true" counts as changed, while null against ""
            // does not.
            get { return !string.Equals(this._Value ?? string.Empty, this._DefaultValue ?? string.Empty, StringComparison.Ordinal); }
        }
    }
}
