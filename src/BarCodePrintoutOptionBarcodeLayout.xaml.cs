/*
 * An option panel that announces its title on load and ties two checkboxes together. Unchecking
 * "layout changed from defaults" forces "start with reset" on and locks it. Checking it again
 * unlocks the reset box and restores the state it had before being forced.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace NGDialogs
{
    public partial class BarCodePrintoutOptionBarcodeLayout : UserControl
    {
        #region DClaration
        string DialogTitle = "Bar code layout print options";

        /// <summary>
        /// Holds the reset box's state from just before it was forced on, so that state can be put
        /// back. It is bool? because IsChecked can be null.
        /// </summary>
        bool? lastCheckedState = false;
        #endregion
        #region Events
        public delegate void LoadDialogTitleValueDelegate(string TitleValue);
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;
        #endregion
        #region Construction
        public BarCodePrintoutOptionBarcodeLayout()
        {
            InitializeComponent();
            GenerateEventHandlers();

            LoadDialogTitleValue += delegate(string TitleValue) { };
        }
        #endregion

        private void GenerateEventHandlers()
        {
            this.Loaded += new RoutedEventHandler(BarCodePrintoutOptionBarcodeLayout_Loaded);
        }
        private void BarCodePrintoutOptionBarcodeLayout_Loaded(object sender, RoutedEventArgs e)
        {
            LoadDialogTitleValue(DialogTitle);
        }

        private void chkPrintBarcodesLayoutChangedFromDefaults_Click(object sender, RoutedEventArgs e)
        {
            // Only an explicit false takes this branch; a null (indeterminate) state unlocks and
            // restores like a check.
            if (chkPrintBarcodesLayoutChangedFromDefaults.IsChecked == false)
            {
                // This is saved before the override below. For example, if reset was unchecked,
                // unchecking the defaults box stores false and forces reset to true, and checking
                // the defaults box again puts reset back to false.
                lastCheckedState = chkPrintBarcodesLayoutStartWithReset.IsChecked;

                this.chkPrintBarcodesLayoutStartWithReset.IsChecked = true;
                this.chkPrintBarcodesLayoutStartWithReset.IsEnabled = false;
            }
            else
            {
                this.chkPrintBarcodesLayoutStartWithReset.IsEnabled = true;
                this.chkPrintBarcodesLayoutStartWithReset.IsChecked = lastCheckedState;
            }
        }

    }
}
