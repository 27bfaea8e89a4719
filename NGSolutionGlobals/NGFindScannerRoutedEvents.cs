namespace NGSolutionGlobals
{
    using System.Collections.Generic;
    using System.Windows;

    /// <summary>
    /// NGFindScannerRoutedEventArgs carries what a find-scanner page reports to its host: the
    /// action, the scanners it found, and for a discovered-scanner-list update the firmware and
    /// configuration chosen.
    /// </summary>
    public class NGFindScannerRoutedEventArgs : RoutedEventArgs
    {
        private GlobalEnumerations.FindScannerAction _FindScannerAction;
        private List<RSMScanner> _RSMScanners;
        private FirmwareUpdateItem _FirmwareUpdateData;

        public GlobalEnumerations.FindScannerAction FindScannerAction
        {
            get { return this._FindScannerAction; }
            set { this._FindScannerAction = value; }
        }

        public List<RSMScanner> RSMScanners
        {
            get { return this._RSMScanners; }
            set { this._RSMScanners = value; }
        }

        public FirmwareUpdateItem FirmwareUpdateData
        {
            get { return this._FirmwareUpdateData; }
            set { this._FirmwareUpdateData = value; }
        }
    }

    /// <summary>
    /// NGFindScannerRoutedEvents registers the NGFindScannerRoutedEvent that the find-scanner
    /// pages raise. This event bubbles up the element tree.
    /// </summary>
    public class NGFindScannerRoutedEvents : System.Windows.UIElement
    {
        /// <summary>
        /// NGFindScannerRoutedEvent is the event instance that is registered with the
        /// EventManager for routing.
        /// </summary>
        public static readonly RoutedEvent NGFindScannerRoutedEvent = EventManager.RegisterRoutedEvent("NGFindScannerRouted", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(NGFindScannerRoutedEvents));
    }
}
