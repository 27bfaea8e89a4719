using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for FindScannerSingleUpdateFirmwareProgress.xaml
    /// </summary>
    public partial class FindScannerSingleUpdateFirmwareProgress : UserControl
    {
        /// <summary>
        /// Shows the progress of a firmware update. It has no state of its own: it inherits the
        /// page's ScannerUpdateData as DataContext and binds the message, percentage, barber pole,
        /// timeout message, warning, connection error and cancel button to it.
        /// </summary>
        public FindScannerSingleUpdateFirmwareProgress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cancel asks the host to cancel: ConfigPopupDialog stops the page's listeners, cancels the
        /// running update and closes.
        /// </summary>
        private void btnCancelUpdate_Click(object sender, RoutedEventArgs e)
        {
            NGFindScannerRoutedEventArgs args = new NGFindScannerRoutedEventArgs();
            args.FindScannerAction = GlobalEnumerations.FindScannerAction.Cancel;
            args.RoutedEvent = NGFindScannerRoutedEvents.NGFindScannerRoutedEvent;
            this.RaiseEvent(args);
        }
    }
}
