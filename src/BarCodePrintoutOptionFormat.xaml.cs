/*
 * A format option panel that announces its title on load through the same LoadDialogTitleValue
 * pattern as the other option panels. When the user closes the form value dropdown with its first
 * entry selected, it writes "Default" into the combo box text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Data;

namespace NGDialogs
{
    public partial class BarCodePrintoutOptionFormat : UserControl
    {
        #region DClaration
        string DialogTitle = "Barcode print option format";
        #endregion
        #region Events
        public delegate void LoadDialogTitleValueDelegate(string TitleValue);
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;
        #endregion
        #region Construction
        public BarCodePrintoutOptionFormat()
        {
            InitializeComponent();
            GenerateEventHandlers();

            // This keeps the event non-null, so the Loaded handler can invoke it without a null
            // check.
            LoadDialogTitleValue += delegate(string TitleValue) { };
        }
        #endregion
        private void GenerateEventHandlers()
        {
            this.Loaded += new RoutedEventHandler(BarCodePrintoutOptionFormat_Loaded);
        }
        private void BarCodePrintoutOptionFormat_Loaded(object sender, RoutedEventArgs e)
        {
            LoadDialogTitleValue(DialogTitle);
        }

        private void cmbPrintBarcodesFormatFormValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }




        private void cmbPrintBarcodesFormatFormValue_Drop(object sender, DragEventArgs e)
        {

        }

        private void cmbPrintBarcodesFormatFormValue_DropDownClosed(object sender, EventArgs e)
        {
            // Because this runs on DropDownClosed, it also applies when the list is opened and
            // closed without the selection changing. Index 0 is the first item; -1 (nothing
            // selected) and any other index leave the text as it is.
            if (cmbPrintBarcodesFormatFormValue.SelectedIndex == 0)
            {
                cmbPrintBarcodesFormatFormValue.Text = "Default";
            }
        }

        private void cmbPrintBarcodesFormatFormValue_SourceUpdated(object sender, DataTransferEventArgs e)
        {

        }


    }
}
