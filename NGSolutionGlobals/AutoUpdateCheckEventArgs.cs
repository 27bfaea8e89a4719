using System;

namespace NGSolutionGlobals
{
    /// <summary>
    /// Raised by the automatic update check when it has a result to offer the user; the "updates
    /// available" message is shown with it.
    /// </summary>
    public class AutoUpdateCheckEventArgs : EventArgs
    {
    }
}
