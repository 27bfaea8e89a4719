/*
 * Holds one rule's editable settings as plain get/set properties with no checks: a name, a size,
 * lists of barcode types and lengths, the chosen length and condition as indexes, a match string
 * with its position list and chosen index, and an editable flag. The only logic is the
 * constructor, which stores the ADFRule it is given as BaseRule. Every other value starts at its
 * field default. The list getters return the stored list itself, so a caller that adds to one
 * changes this object's state.
 */
using System.Collections.Generic;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// This class stores the editable settings of a rule
    /// </summary>
    public class ADFRuleData
    {
        private string _RuleName = string.Empty;
        private string _RuleSize = string.Empty;
        /// <summary>
        /// Each list starts empty rather than null, so callers can add to it at once without
        /// creating one.
        /// </summary>
        private List<BarcodeType> _BarcodeTypes = new List<BarcodeType>();
        private List<string> _BarcodeLength = new List<string>();
        /// <summary>
        /// Stays null until the constructor stores the rule it was given.
        /// </summary>
        private ADFRule _BaseRule = null;
        /// <summary>
        /// A new settings object is not editable until a caller sets this.
        /// </summary>
        private bool _Editable = false;

        // The length index is set to -1 to help determine dirty settings
        private int _BarcodeLengthIndex = -1;
        private List<string> _BarcodeLengthCondition = new List<string>();
        /// <summary>
        /// default value is -1 so it can be determined if settings are dirty
        /// </summary>
        private int _BarcodeLengthConditionIndex = -1;
        private string _StringToMatch = string.Empty;
        private List<string> _StringToMatchPosition = new List<string>();
        /// <summary>
        /// Unlike the two other selection indexes, which start at -1, this one starts at 1, even
        /// though the position list is still empty when the object is built.
        /// </summary>
        private int _StringToMatchSelectedIndex = 1;
        
        public ADFRuleData(ADFRule BaseRule)
        {
            // Assigns through the property, so a null rule is stored as given.
            this.BaseRule = BaseRule;
        }

        public ADFRule BaseRule
        {
            get { return _BaseRule; }
            set { _BaseRule = value; }
        }


        public string RuleName
        {
            get { return _RuleName; }
            set { _RuleName = value; }
        }

        public string RuleSize
        {
            get { return _RuleSize; }
            set { _RuleSize = value; }
        }

        public List<BarcodeType> BarcodeTypes
        {
            get { return _BarcodeTypes; }
            set { _BarcodeTypes = value; }
        }

        public List<string> BarcodeLength
        {
            get { return _BarcodeLength; }
            set { _BarcodeLength = value; }
        }

        public int BarcodeLengthIndex
        {
            get { return _BarcodeLengthIndex; }
            set { _BarcodeLengthIndex = value; }
        }

        public List<string> BarcodeLengthCondition
        {
            get { return _BarcodeLengthCondition; }
            set { _BarcodeLengthCondition = value; }
        }

        public int BarcodeLengthConditionIndex
        {
            get { return _BarcodeLengthConditionIndex; }
            set { _BarcodeLengthConditionIndex = value; }
        }

        //Match string region
        public string StringToMatch
        {
            get { return _StringToMatch; }
            set { _StringToMatch = value; }
        }

        public List<string> StringToMatchPosition
        {
            get { return _StringToMatchPosition; }
            set { _StringToMatchPosition = value; }
        }

        public int StringToMatchSelectedIndex
        {
            get { return _StringToMatchSelectedIndex; }
            set { _StringToMatchSelectedIndex = value; }
        }

        // End of match string region

        public bool Editable
        {
            get { return _Editable; }
            set { _Editable = value; }
        }


    }
}
