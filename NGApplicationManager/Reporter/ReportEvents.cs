using System;

namespace NGReporter
{
    /// <summary>
    /// Raised by Report when a report document has been generated
    /// </summary>
    public delegate void ReportGenEventHandler(object sender, ReportEventArgs e);

    /// <summary>
    /// Arguments of ReportGenCompleteEvent
    /// </summary>
    public class ReportEventArgs : EventArgs
    {
        public ReportEventArgs()
        {
        }
    }
}
