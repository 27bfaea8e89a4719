using System.Collections.Generic;
using System.Xml.Serialization;

namespace NGCompositeControls
{
    /// <summary>
    /// The kinds of value a parameter holds; each has its own editor in NGDOMParser.
    /// </summary>
    public enum ParameterType
    {
        Boolean,
        Integer,
        Text,
        Choice
    }

    /// <summary>
    /// A parameter tree as stored in XML (the preferences file): a list of entries, each holding a
    /// group or a parameter in Item.
    /// </summary>
    [XmlRoot("parameters")]
    public class ParameterDocument
    {
        private List<ParameterItem> _Items = new List<ParameterItem>();

        [XmlElement("item")]
        public List<ParameterItem> Items
        {
            get { return this._Items; }
            set { this._Items = value; }
        }
    }

    /// <summary>
    /// One entry of a ParameterDocument: Item is a ParameterGroup or a Parameter.
    /// </summary>
    public class ParameterItem
    {
        private object _Item;

        [XmlElement("group", typeof(ParameterGroup))]
        [XmlElement("parameter", typeof(Parameter))]
        public object Item
        {
            get { return this._Item; }
            set { this._Item = value; }
        }
    }

    /// <summary>
    /// A named group of parameters; NGDOMParser shows each group as a page. Items holds
    /// ParameterGroup and Parameter objects in document order.
    /// </summary>
    public class ParameterGroup
    {
        private string _ID = string.Empty;
        private string _Caption = string.Empty;
        private List<object> _Items = new List<object>();

        [XmlAttribute("id")]
        public string ID
        {
            get { return this._ID; }
            set { this._ID = value; }
        }

        [XmlAttribute("caption")]
        public string Caption
        {
            get { return this._Caption; }
            set { this._Caption = value; }
        }

        [XmlElement("group", typeof(ParameterGroup))]
        [XmlElement("parameter", typeof(Parameter))]
        public List<object> Items
        {
            get { return this._Items; }
            set { this._Items = value; }
        }
    }

    /// <summary>
    /// A parameter: its ID, caption, kind, default and current value (as invariant text), the
    /// range of an Integer and the choices of a Choice.
    /// </summary>
    public class Parameter
    {
        private string _ParamID = string.Empty;
        private string _Caption = string.Empty;
        private string _Description = string.Empty;
        private ParameterType _Type = ParameterType.Text;
        private string _DefaultValue = string.Empty;
        private string _CurrentValue = string.Empty;
        private int _Minimum;
        private int _Maximum;
        private List<string> _Choices = new List<string>();

        [XmlAttribute("id")]
        public string ParamID
        {
            get { return this._ParamID; }
            set { this._ParamID = value; }
        }

        [XmlAttribute("caption")]
        public string Caption
        {
            get { return this._Caption; }
            set { this._Caption = value; }
        }

        [XmlAttribute("description")]
        public string Description
        {
            get { return this._Description; }
            set { this._Description = value; }
        }

        [XmlAttribute("type")]
        public ParameterType Type
        {
            get { return this._Type; }
            set { this._Type = value; }
        }

        [XmlAttribute("default")]
        public string DefaultValue
        {
            get { return this._DefaultValue; }
            set { this._DefaultValue = value; }
        }

        [XmlAttribute("current")]
        public string CurrentValue
        {
            get { return this._CurrentValue; }
            set { this._CurrentValue = value; }
        }

        [XmlAttribute("min")]
        public int Minimum
        {
            get { return this._Minimum; }
            set { this._Minimum = value; }
        }

        [XmlAttribute("max")]
        public int Maximum
        {
            get { return this._Maximum; }
            set { this._Maximum = value; }
        }

        [XmlElement("choice")]
        public List<string> Choices
        {
            get { return this._Choices; }
            set { this._Choices = value; }
        }

        /// <summary>
        /// Only an Integer writes its range.
        /// </summary>
        public bool ShouldSerializeMinimum()
        {
            return this._Type == ParameterType.Integer;
        }

        public bool ShouldSerializeMaximum()
        {
            return this._Type == ParameterType.Integer;
        }

        public void SetCurrentValue(string value)
        {
            this._CurrentValue = value;
        }
    }
}
