/*
 * A list of ADFActionGroup entries that adds nothing beyond an empty constructor.
 */
using System.Collections.Generic;
using NGSolutionGlobals;

namespace NGDialogs
{
    public class ADFActionBINDER : List<ADFActionGroup>
    {
        #region Constructor
        public ADFActionBINDER()
        {   
        }
        #endregion
    }
}
