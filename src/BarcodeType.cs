/*
 * Holds one barcode type as a group name, a code name and a selected flag. The constructor sets
 * all three values, and the properties read or replace them later. Nothing here checks them, so
 * null names are stored as given.
 */
#region Using directives

using System;



#endregion

namespace NGDialogs
{
    /// <summary>
    /// Summary description for BarcodeType.
    /// </summary>
    public class BarcodeType
    {
        #region Class Members
        private String _GroupName;
        private String _CodeName;
        /// <summary>
        /// This flag is also a public field, so writing to it directly or through IsSelected
        /// changes the same value.
        /// </summary>
        public bool _IsSelected;
        #endregion

        #region Constructors

        /// <summary>
        /// The selected flag lets a caller create an entry that already starts checked.
        /// </summary>
        public BarcodeType(String groupName, String codeName, bool selected)
        {
            this._GroupName = groupName;
            this._CodeName = codeName;
            this._IsSelected = selected;
        }

        #endregion

        #region Properties

        public String GroupName
        {
            get
            {
                return _GroupName;
            }
            set
            {
                _GroupName = value;
            }
        }

        public String CodeName
        {
            get
            {
                return _CodeName;
            }
            set
            {
                _CodeName = value;
            }
        }

        public bool IsSelected
        {
            get
            {
                return _IsSelected;
            }
            set
            {
                _IsSelected = value;
            }
        }

        #endregion

    }
}
