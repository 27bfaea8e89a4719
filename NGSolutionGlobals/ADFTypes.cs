using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace NGSolutionGlobals
{
    /// <summary>
    /// An ADF rule: the plug-in's ADF data it is written against, and the code types it applies
    /// to (none means any code type).
    /// </summary>
    public class ADFRule
    {
        private ADFGlobalData _GlobalData;
        private List<ADFBarcode> _SelectedBarcodes = new List<ADFBarcode>();

        public ADFRule(ADFGlobalData globalData)
        {
            this._GlobalData = globalData;
        }

        public ADFGlobalData GlobalData
        {
            get { return this._GlobalData; }
            set { this._GlobalData = value; }
        }

        /// <summary>
        /// The code types the rule applies to, taken from GlobalData.BarcodeTypes
        /// </summary>
        public List<ADFBarcode> SelectedBarcodes
        {
            get { return this._SelectedBarcodes; }
            set { this._SelectedBarcodes = value; }
        }
    }

    /// <summary>
    /// The ADF data of a plug-in that every rule shares: the action library, the special keys
    /// (control characters 0x00-0x20), the code types and the key-code groups.
    /// </summary>
    public class ADFGlobalData
    {
        private ADFActionLibrary _ActionLibrary = new ADFActionLibrary();
        private List<ADFActionValue> _SpecialKeys = new List<ADFActionValue>();
        private Dictionary<string, ADFBarcode> _BarcodeTypes = new Dictionary<string, ADFBarcode>();
        private Dictionary<string, ADFKeyCodeGroup> _KeyCodeGroups = new Dictionary<string, ADFKeyCodeGroup>();

        public ADFActionLibrary ActionLibrary
        {
            get { return this._ActionLibrary; }
            set { this._ActionLibrary = value; }
        }

        /// <summary>
        /// The control characters a CHAR or STRING value may hold, in code order
        /// </summary>
        public List<ADFActionValue> SpecialKeys
        {
            get { return this._SpecialKeys; }
            set { this._SpecialKeys = value; }
        }

        /// <summary>
        /// The code types, by name
        /// </summary>
        public Dictionary<string, ADFBarcode> BarcodeTypes
        {
            get { return this._BarcodeTypes; }
            set { this._BarcodeTypes = value; }
        }

        /// <summary>
        /// The key-code groups, by name: "Control Characters", "Function Keys", "Special Keys"
        /// </summary>
        public Dictionary<string, ADFKeyCodeGroup> KeyCodeGroups
        {
            get { return this._KeyCodeGroups; }
            set { this._KeyCodeGroups = value; }
        }
    }

    /// <summary>
    /// The actions a rule can take, in groups
    /// </summary>
    public class ADFActionLibrary
    {
        private Dictionary<string, ADFActionGroup> _ActionGroups = new Dictionary<string, ADFActionGroup>();

        /// <summary>
        /// The action groups, by name, in the order they are shown
        /// </summary>
        public Dictionary<string, ADFActionGroup> ActionGroups
        {
            get { return this._ActionGroups; }
            set { this._ActionGroups = value; }
        }
    }

    /// <summary>
    /// A group of the action library
    /// </summary>
    public class ADFActionGroup : INotifyPropertyChanged
    {
        private string _Name = string.Empty;
        private bool _IsExpanded = false;
        private ObservableCollection<ADFAction> _ADFActions = new ObservableCollection<ADFAction>();

        public event PropertyChangedEventHandler PropertyChanged;

        public ADFActionGroup(string name)
        {
            this._Name = name;
        }

        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }

        /// <summary>
        /// Whether the group's tree item is open
        /// </summary>
        public bool IsExpanded
        {
            get { return this._IsExpanded; }
            set
            {
                this._IsExpanded = value;

                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("IsExpanded"));
                }
            }
        }

        /// <summary>
        /// The group's actions; replacing an entry updates the tree
        /// </summary>
        public ObservableCollection<ADFAction> ADFActions
        {
            get { return this._ADFActions; }
            set { this._ADFActions = value; }
        }
    }

    /// <summary>
    /// A value an action offers, or a special key. The lists show the caption.
    /// </summary>
    public class ADFActionValue
    {
        private int _Value;
        private string _Caption = string.Empty;
        private string _Description = string.Empty;

        public ADFActionValue(int value, string caption)
        {
            this._Value = value;
            this._Caption = caption;
        }

        public int Value
        {
            get { return this._Value; }
            set { this._Value = value; }
        }

        public string Caption
        {
            get { return this._Caption; }
            set { this._Caption = value; }
        }

        public string Description
        {
            get { return this._Description; }
            set { this._Description = value; }
        }

        /// <summary>
        /// The value as hex text, such as "0x09"
        /// </summary>
        public string AsciiCodeHex
        {
            get { return "0x" + this._Value.ToString("X2"); }
        }

        public override string ToString()
        {
            return this._Caption;
        }
    }

    /// <summary>
    /// A key a prefix, suffix or clear-entry code, or a KEYCODE action, can send. KeyCodeASCII
    /// identifies it.
    /// </summary>
    public class ADFKeyCode
    {
        private string _Name = string.Empty;
        private int _KeyCodeASCII;

        public ADFKeyCode(string name, int keyCodeASCII, int scanCode, int modifier, string description, int parameterValue)
        {
            this._Name = name;
            this._KeyCodeASCII = keyCodeASCII;
        }

        /// <summary>
        /// The key's name, as the lists show it
        /// </summary>
        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }

        public int KeyCodeASCII
        {
            get { return this._KeyCodeASCII; }
            set { this._KeyCodeASCII = value; }
        }

        public override string ToString()
        {
            return this._Name;
        }
    }

    /// <summary>
    /// A group of key codes, shown on the tab of the same name
    /// </summary>
    public class ADFKeyCodeGroup
    {
        private string _Name = string.Empty;
        private Dictionary<string, ADFKeyCode> _KeyCodes = new Dictionary<string, ADFKeyCode>();

        public ADFKeyCodeGroup(string name)
        {
            this._Name = name;
        }

        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }

        /// <summary>
        /// The group's key codes, by name, in the order they are shown
        /// </summary>
        public Dictionary<string, ADFKeyCode> KeyCodes
        {
            get { return this._KeyCodes; }
            set { this._KeyCodes = value; }
        }
    }

    /// <summary>
    /// A code type (symbology) a rule can apply to
    /// </summary>
    public class ADFBarcode
    {
        private string _Name = string.Empty;

        public ADFBarcode(string name)
        {
            this._Name = name;
        }

        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }
    }
}
