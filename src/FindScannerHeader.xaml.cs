/*
 * Shows one scanner's picture, plugin name, firmware display name and family, and opens a modal
 * message dialog with that plugin's family update list when the model list button is clicked.
 * SetScanner must be called first, because both Init and ShowModelList read the stored scanner's
 * Plugin.
 */
using NGSolutionGlobals;
using System.Windows;
using System.Windows.Controls;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for FindScannerHeader.xaml
    /// </summary>
    public partial class FindScannerHeader : UserControl
    {
        private Scanner _ScannerObject;
        public FindScannerHeader()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Read-only, so SetScanner is the only way to change the scanner, and it also refreshes
        /// the display.
        /// </summary>
        public Scanner ScannerObject
        {
            get
            {
                return this._ScannerObject;
            }
        }
        public void SetScanner(Scanner scanner)
        {
            _ScannerObject = scanner;
            this.Init();
        }
        private void Init()
        {
            // Every value comes through Plugin with no null checks, so a scanner and plugin must
            // already be present.
            imgScanner.Source = _ScannerObject.Plugin.Picture;
            tbkPluginHeaderFamilyLabel.Text = _ScannerObject.Plugin.PluginName;
            tbkPluginHeaderFirwareVersion.Text = _ScannerObject.Plugin.FirmwareDisplayName;
            tbkPluginHeaderModelLable.Text = _ScannerObject.Plugin.Family;
        }
        private void ShowModelList()
        {
            MessageDialog messageDialog = new MessageDialog();
            messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FamilyUpdatedList,_ScannerObject.Plugin);
            // The as cast leaves Owner null if the manager's MainWindowObject is not a Window.
            messageDialog.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;
            
            // Blocks until the user closes the dialog.
            messageDialog.ShowDialog();
            messageDialog = null;
        }

        private void btnModelList_Click(object sender, RoutedEventArgs e)
        {
            this.ShowModelList();
        }
    }
}
