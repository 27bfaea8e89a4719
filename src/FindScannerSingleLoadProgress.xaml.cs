using System.Windows;
using System.Windows.Controls;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for FindScannerSingleLoadProgress.xaml
    /// </summary>
    public partial class FindScannerSingleLoadProgress : UserControl
    {
        public delegate void RebootDelegate();
        /// <summary>
        /// Raised without a null check, so the host has to subscribe before the reboot button can
        /// be shown.
        /// </summary>
        public event RebootDelegate Reboot;

        /// <summary>
        /// Shows the progress of a batch load. It inherits the page's FindMultipleScannerData as
        /// DataContext and binds the header, configuration name, batch progress, error and buttons to
        /// it.
        /// </summary>
        public FindScannerSingleLoadProgress()
        {
            InitializeComponent();
        }

        private void btnReboot_Click(object sender, RoutedEventArgs e)
        {
            this.Reboot();
        }
    }
}
