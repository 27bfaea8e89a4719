/*
 * Lets the user pick a date format and a date separator for the scanner's parsing settings, shows
 * a live preview, and writes the choices back on Save. The constructor reads the separator and
 * format lists from the Scanner passed in, selects the separator already saved, and splits the
 * formats across two radio-button lists. Checking a format or changing the separator both end in
 * formatDate, which rebuilds the preview from selectedCustomDate and selectedDateSeparator. Save
 * copies the chosen items into DLParsingParameterCat, and both Save and Cancel report to the host
 * by raising NGMessageRoutedEvent with an action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using NGSolutionGlobals;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Text;
using NGApplicationManager;

namespace NGDialogs
{
    public partial class DLDateFormat : UserControl, INotifyPropertyChanged
    {
        #region Variables
        public string DialogName = "Custom Date Format";
        public List<string> SepList { get; private set; }
        public ObservableCollection<DLParsingField> DList { get; private set; }
        /// <summary>
        /// Replaced in the constructor by the scanner's own DateSeperators collection, so the empty
        /// collection made here is never shown.
        /// </summary>
        private ObservableCollection<DLParsingField> allSeparatorsFields = new ObservableCollection<DLParsingField>();
        /// <summary>
        /// Pattern text of the checked format radio button, such as DDMMYY; while it is null or
        /// empty, formatDate does nothing and Save leaves the format alone.
        /// </summary>
        string selectedCustomDate;
        /// <summary>
        /// Real separator text after mapping display names; null until a saved separator is matched
        /// or the user picks one, and Save writes the separator only when it is non-null, so the
        /// empty string for No Seperator still counts as chosen.
        /// </summary>
        string selectedDateSeparator;
        /// <summary>
        /// Placeholders with empty fields keep these from being null; Save copies them only after
        /// the matching string field has been set.
        /// </summary>
        DLParsingField SelectedDateItem = new DLParsingField("", "", "", "", GlobalEnumerations.DLFieldTypes.Separator);
        DLParsingField SelectedSepItem = new DLParsingField("", "", "", "", GlobalEnumerations.DLFieldTypes.Separator);
        public Scanner DOMScannerObj;
        private bool _IsCheckedDate = false;
        /// <summary>
        /// Raises PropertyChanged on every set, even when the value does not change.
        /// </summary>
        public bool IsCheckedDate 
        {
            get { return _IsCheckedDate; }
            set { _IsCheckedDate = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsCheckedDate"));
            }        
        }
        #endregion
        #region Constructor
        public DLDateFormat(ref object ScannerObj)
        {
            this.InitializeComponent();
            int i = 0;
            // Throws InvalidCastException if the object passed in is not a Scanner.
            DOMScannerObj = ((NGSolutionGlobals.Scanner)(ScannerObj));
            allSeparatorsFields = DOMScannerObj.DLParsingParameterCat.GlobalData.DateSeperators;
            ICollectionView view = System.Windows.Data.CollectionViewSource.GetDefaultView(allSeparatorsFields);
            // The default view is shared by every opening, so its grouping is set afresh.
            view.GroupDescriptions.Clear();
            view.GroupDescriptions.Add(new PropertyGroupDescription("FieldType"));
            this.SeparatorList_DateFormat.ItemsSource = view;
            // i tracks the position so Items[i] is the current item; only the first name match is
            // selected, and with no match nothing is selected and selectedDateSeparator stays
            // null.
            foreach (DLParsingField item in SeparatorList_DateFormat.Items)
            {
                if (item.Name == DOMScannerObj.DLParsingParameterCat.DateSeperator.Name)
                {
                    SeparatorList_DateFormat.SelectedItem = SeparatorList_DateFormat.Items[i];
                    // Stores the saved object itself rather than the list item, so Save without a
                    // new pick writes the same separator back.
                    SelectedSepItem = DOMScannerObj.DLParsingParameterCat.DateSeperator;
                    // Display names are mapped to real separator text. Keep this mapping the same
                    // as in SeparatorList_DateFormat_SelectionChanged.
                    if (item.Name == "No Seperator")
                    {
                        selectedDateSeparator = "";
                        break;
                    }
                    if (item.Name == "Space")
                    {
                        selectedDateSeparator = " ";
                        break;
                    }
                    selectedDateSeparator = item.Name;
                    break;
                }
                i++;
            }
            DList = DOMScannerObj.DLParsingParameterCat.GlobalData.DateFormats;
            CreateDateList();
        }
        #endregion
        /// <summary>
        /// The counter is bumped before the test, so formats 1 to 6 go to DateFields1 and the rest
        /// to DateFields2; with 10 formats that is 6 and 4, and with none both lists are empty.
        /// </summary>
        private void CreateDateList()
        {
            int CustomFormatCount = 0;
            ObservableCollection<DLParsingField> temp1 = new ObservableCollection<DLParsingField>();
            ObservableCollection<DLParsingField> temp2 = new ObservableCollection<DLParsingField>();
            foreach (DLParsingField DateFormat in DList)
            {
                CustomFormatCount++;
                if (CustomFormatCount < 7)
                {
                    temp1.Add(DateFormat);
                }
                else
                {
                    temp2.Add(DateFormat);
                }
            }

            this.DateFields1.ItemsSource = temp1;
            this.DateFields2.ItemsSource = temp2;
        }
        /// <summary>
        /// The radio button's DataContext is the format item Save stores, and its Content is the
        /// pattern text formatDate reads.
        /// </summary>
        private void rb_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton temp = ((RadioButton)sender);
            SelectedDateItem = (DLParsingField)temp.DataContext;
            selectedCustomDate = temp.Content.ToString();
            formatDate();
        }
        private void formatDate()
        {
            if (selectedCustomDate != null && selectedCustomDate != "")
            {
                string _selectedCustomDate = "";
                StringBuilder HeaderFormat = new StringBuilder();
                StringBuilder ExampleFormat = new StringBuilder();
                // Maps the pattern to a .NET custom date format: D becomes d, Y and C both become
                // y, M stays M, and other characters are copied, so DDMMYY becomes ddMMyy and
                // CCYYMMDD becomes yyyyMMdd.
                for (int i = 0; i < selectedCustomDate.Length; i++)
                {
                    if (selectedCustomDate[i] == 'D')
                    {
                        _selectedCustomDate += "d";
                    }
                    else if (selectedCustomDate[i] == 'M')
                    {
                        _selectedCustomDate += "M";
                    }
                    else if (selectedCustomDate[i] == 'Y')
                    {
                        _selectedCustomDate += "y";
                    }
                    else if (selectedCustomDate[i] == 'C')
                    {
                        _selectedCustomDate += "y";
                    }
                    else
                    {
                        _selectedCustomDate += selectedCustomDate[i];
                    }
                }
                _selectedCustomDate = System.DateTime.Now.ToString(_selectedCustomDate);
                // Reads the pattern two characters at a time and takes example characters from the
                // same positions, so it relies on an even-length pattern and formatted text
                // exactly as long as the pattern.
                for (int i = 0; i < selectedCustomDate.Length; i++)
                {
                    HeaderFormat.Append(selectedCustomDate[i]);
                    ExampleFormat.Append(_selectedCustomDate[i]);
                    i++;
                    HeaderFormat.Append(selectedCustomDate[i]);
                    ExampleFormat.Append(_selectedCustomDate[i]);
                    // A separator follows every pair except the last and any pair ending in C,
                    // which keeps century digits joined to the year; with separator / the pattern
                    // CCYYMMDD gives CCYY/MM/DD and DDMMYY gives DD/MM/YY.
                    if (i < selectedCustomDate.Length - 2 &&
                        selectedCustomDate[i] != 'C')
                    {
                        HeaderFormat.Append(selectedDateSeparator);
                        ExampleFormat.Append(selectedDateSeparator);
                    }
                }
                PreviewDate.Text = HeaderFormat.ToString();
                ExampleDate.Text = ExampleFormat.ToString();
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // Each setting is written only once it has been chosen or matched; otherwise the saved
            // value is left as it was.
            if (selectedCustomDate != null && selectedCustomDate != "")
            {
                DOMScannerObj.DLParsingParameterCat.DateFormat = SelectedDateItem;
            }
            if (selectedDateSeparator != null)
            {
                DOMScannerObj.DLParsingParameterCat.DateSeperator = SelectedSepItem;
            }
            // Raised after the writes, so handlers of DateFormatSaveClick already see the new
            // values.
            RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.DateFormatSaveClick);
        }
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Writes nothing back to DLParsingParameterCat; only reports CancelClick.
            RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.CancelClick);
        }
        /// <summary>
        /// Raises NGMessageRoutedEvent from this control with the given action, so an ancestor
        /// element handling that event decides what follows.
        /// </summary>
        private void RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType action)
        {
            NGMessageRoutedEventArgs newEventArgs = new NGMessageRoutedEventArgs();
            newEventArgs.Action = action;
            newEventArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// The highlighted separator, however it was chosen, is the one Save stores. Name is the
        /// separator's display name.
        /// </summary>
        private void SeparatorList_DateFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is null when the selection is cleared, and the previous separator is
            // then kept.
            DLParsingField temp = SeparatorList_DateFormat.SelectedItem as DLParsingField;
            if (temp == null)
            {
                return;
            }
            SelectedSepItem = temp;
            selectedDateSeparator = temp.Name;
            // Same display-name mapping as in the constructor; any other name is used as the
            // separator text itself.
            if (selectedDateSeparator == "No Seperator")
            {
                selectedDateSeparator = "";
            }
            else if (selectedDateSeparator == "Space")
            {
                selectedDateSeparator = " ";
            }
            formatDate();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Checks the radio button whose pattern equals the saved format name, so the dialog opens
        /// on the current format; setting IsChecked raises the button's Checked event.
        /// </summary>
        private void RadioButton_Loaded(object sender, RoutedEventArgs e)
        {
            RadioButton temp = ((RadioButton)sender);
            if (temp.Content.ToString() == DOMScannerObj.DLParsingParameterCat.DateFormat.Name)
            {
                temp.IsChecked = true;
            }
        }
    }
}
