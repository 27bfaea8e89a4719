using System.Windows.Controls;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for StagingFlashDriveHeader.xaml
    /// </summary>
    public partial class StagingFlashDriveHeader : UserControl
    {
        /// <summary>
        /// One device row of the staging flash drive list. The DataContext is the device's
        /// RSMScanner. The host checks btnHeader and shows StagingArrow for the selected device; the
        /// toggle button takes no clicks itself, so a click reaches the list and only the host
        /// changes its state.
        /// </summary>
        public StagingFlashDriveHeader()
        {
            InitializeComponent();
        }
    }
}
