/*
 * Shows a list of scanners for the user to pick one, then reports the choice to the host through
 * events. The constructor fills the list with one CascadedScannerItem per scanner, each item
 * carrying its scanner as DataContext. Selecting an item stores that scanner and enables the
 * action button. The button or a double-click then raises either the firmware-update event or the
 * open-config event, chosen by the button's caption, and then raises CloseDialog. On load the
 * control hands its title to the host through LoadDialogTitleValue, so the host must subscribe to
 * these events before the control loads or is clicked.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for GetCascadedScannerList.xaml
    /// </summary>
    public partial class GetCascadedScannerList : UserControl
    {
        /// <summary>
        /// Holds the scanner the action applies to; it starts as a placeholder with empty strings
        /// and IPAddress.None and is replaced on each selection or double-click.
        /// </summary>
        private RSMScanner SelectedScanner = new RSMScanner("", "", System.Net.IPAddress.None);
        /// <summary>
        /// Title sent to the host when the control loads.
        /// </summary>
        private String DialogTitle = "Device Selection";

        public delegate void UpdateFirmwareforSelectedScannerDelegate(RSMScanner Scanner);

        public event UpdateFirmwareforSelectedScannerDelegate UpdateFWforSelectedScanner;
       
        public delegate void OpenConfigforSelectedScannerDelegate(RSMScanner Scanner);

        public event OpenConfigforSelectedScannerDelegate OpenConfigforSelectedScanner;

        public delegate void CloseDialogDelegate();

        public event CloseDialogDelegate CloseDialog;

        public delegate void LoadDialogTitleValueDelegate(String TitleValue);

        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;

        public GetCascadedScannerList(List<RSMScanner> Data)
        {
            InitializeComponent();
            InitList(Data);
        }

        /// <summary>
        /// The caption also sets the mode: only the exact text "UPDATE FIRMWARE" makes the button
        /// and a double-click request a firmware update, and any other caption set here sends the
        /// request to open the configuration instead.
        /// </summary>
        public void SetDialogMessage (String message, String btnCaption)
        {
            this.tblDialogMessage.Text = message;
            this.btnUpdateFW.Content = btnCaption;
        }

        private void btnUpdateFW_Click(object sender, RoutedEventArgs e)
        {
            if (btnUpdateFW.Content.ToString() == "UPDATE FIRMWARE")
                {
                    if (SelectedScanner != null)
                    {
                        UpdateFWforSelectedScanner(SelectedScanner);
                        CloseDialog();
                    }
                }
            else
            {
                if (SelectedScanner != null)
                {
                    OpenConfigforSelectedScanner(SelectedScanner);
                    CloseDialog();
                }
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }

        /// <summary>
        /// An empty list adds nothing, which leaves no item to select.
        /// </summary>
        private void InitList (List<RSMScanner> Data)
        {
            if (Data.Count > 0)
            {
                foreach (RSMScanner scanner in Data)
                {
                    //add the control and give it the scanner
                    CascadedScannerItem item = new CascadedScannerItem();
                    item.Margin = new Thickness(2,2,6,2);
                    item.DataContext = scanner;
                    spCascadedList.Items.Add(item);
                }
            }
        }

        private void spCascadedList_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Clearing the selection disables the action button but leaves SelectedScanner at its last
        /// value.
        /// </summary>
        private void spCascadedList_SelectionChanged (Object sender, SelectionChangedEventArgs e)
        {
            if (spCascadedList.SelectedItem != null)
            { 
                btnUpdateFW.IsEnabled = true;
                CascadedScannerItem item = (CascadedScannerItem)spCascadedList.SelectedItem;
                SelectedScanner = (RSMScanner)item.DataContext;
                item = null;
            }
            else
                btnUpdateFW.IsEnabled = false;
        }

        /// <summary>
        /// Reads the selected item directly instead of relying on SelectedScanner, then follows the
        /// same caption rule as the button; with nothing selected it does nothing.
        /// </summary>
        private void spCascadedList_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (btnUpdateFW.Content.ToString() == "UPDATE FIRMWARE")
            {
                {
                    if (spCascadedList.SelectedItem != null)
                    {
                        CascadedScannerItem item = (CascadedScannerItem)spCascadedList.SelectedItem;
                        SelectedScanner = (RSMScanner)item.DataContext;
                        item = null;

                        UpdateFWforSelectedScanner(SelectedScanner);
                        CloseDialog();
                    }
                }
            }
            else
            {
                if (spCascadedList.SelectedItem != null)
                {
                    CascadedScannerItem item = (CascadedScannerItem)spCascadedList.SelectedItem;
                    SelectedScanner = (RSMScanner)item.DataContext;
                    item = null;

                    OpenConfigforSelectedScanner(SelectedScanner);
                    CloseDialog();
                }
            }
        }

        private void ucGetCascadedScannerList_Loaded(object sender, RoutedEventArgs e)
        {
            LoadDialogTitleValue(DialogTitle);
        }
    }
}
