/*
 * Lists the statistics files ApplicationManager finds in a folder, lets the user pick one and type
 * a month/day/year hour:minute AM/PM time stamp, and hands the result to the host through events.
 * Selecting a file fills the fields from its stored TimeStamp, or with placeholders when it has
 * none. Each field's TextChanged handler resets bad input, moves focus on once the field is full,
 * and calls CheckToEnableImportOption, which alone enables Import. Import sends the path, the name
 * without extension and the time stamp through OpenStatsFile, then raises CloseDialog; only
 * LoadDialogTitleValue has a default handler, so the host must subscribe the rest.
 */
#region Namespace Inclusions

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using NGApplicationManager;

using NGSolutionGlobals;

#endregion

namespace NGDialogs
{
    #region Partial class StatisticsImportFiles

    public partial class StatisticsImportFiles : UserControl
    {
        #region Event Handlers
        public delegate void CloseDialogDelegate();

        /// <summary>
        /// Raised after Import whether or not a file was selected; it has no default handler, so
        /// raising it with no subscriber throws.
        /// </summary>
        public event CloseDialogDelegate CloseDialog;

        public delegate void LoadDialogTitleValueDelegate(string TitleValue);

        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;

        public delegate void OpenStatsFileDelegate(List<string> FileName);

        /// <summary>
        /// Receives FileDetails in the order path, name without extension, then the time stamp text
        /// or an empty string.
        /// </summary>
        public event OpenStatsFileDelegate OpenStatsFile;

        public delegate void BacktoFolderBrowser();

        /// <summary>
        /// Raised by Back; unlike Import, Back does not also raise CloseDialog.
        /// </summary>
        public event BacktoFolderBrowser FolderBrowser;

        #endregion Event Handlers

        #region Variables

        /// <summary>
        /// Appended to the time stamp at Import; follows the last checked radio button and starts
        /// as "AM".
        /// </summary>
        private String AMPM = "AM";

        private String FolderPath = "";

        private List<ScannerFileItem> ScannerFilesList = new List<ScannerFileItem>();

        public ApplicationManager DOMConfig;
        /// <summary>
        /// Receives the three entries each Import adds before the list is passed to OpenStatsFile.
        /// </summary>
        private List<String> FileDetails = new List<string>();
        /// <summary>
        /// Time stamp text built from the selected file, emptied when selection handling throws;
        /// SetTimeStamp's parameter of the same name hides it.
        /// </summary>
        private String Date = "";
        private String DialogTitle = "Time Stamp Statistics File";

        #endregion Variables

        #region Constructor

        public StatisticsImportFiles(String FolderPath)
        {
            this.InitializeComponent();
            this.FolderPath = FolderPath;
            GenerateEventHandlers();

            // An empty handler, so the raise in the Loaded handler does not throw a
            // NullReferenceException when the host never subscribes.
            this.LoadDialogTitleValue += (TitleValue) => { };

            DOMConfig = ApplicationManager.GetManager();
            // The list is bound once here, and the folder is not read again later.
            ScannerFilesList = DOMConfig.GetStatFilesFromFolder(this.FolderPath);
            lvFileList.ItemsSource = ScannerFilesList;
            // Preselects the first file when the folder has any, so the time fields can start from
            // that file's stamp.
            if (lvFileList != null && lvFileList.Items.Count > 0)
            {
                lvFileList.SelectedIndex = 0;
            }
        }

        private void GenerateEventHandlers()
        {
            Loaded += StatisticsImportFiles_Loaded;
        }

        #endregion

        private void StatisticsImportFiles_Loaded(object sender, RoutedEventArgs e)
        {
            LoadDialogTitleValue(DialogTitle);
        }

        #region Cancel / Import Button helpers
        private void btnImportStatsFile_Click(object sender, RoutedEventArgs e)
        {
            if (lvFileList.SelectedItem != null)
            {
                // Set before OpenStatsFile runs synchronously, so the host's handling of the file
                // happens under the wait cursor; this method does not restore it.
                Mouse.OverrideCursor = Cursors.Wait;
                String FileName = (this.lvFileList.SelectedItem as ScannerFileItem).FilenameWithPath;
                String FilenameWithoutExtension = (this.lvFileList.SelectedItem as ScannerFileItem).FilenameWithoutExtension;
                FileDetails.Add(FileName);
                FileDetails.Add(FilenameWithoutExtension);
                
                // A month still at "MM" means no stamp was typed or loaded. Example: 3, 15, 2020,
                // 2, 05 and PM give "3/15/2020, 2:05 PM".
                if (tbkMon.Text != null && tbkMon.Text != "MM")
                {
                    String timeStamp = tbkMon.Text + "/" + tbkDate.Text + "/" + tbkYear.Text + ", " + tbkTimeHours.Text + ":" + tbkTimeMin.Text + " " + AMPM;
                    FileDetails.Add(timeStamp);
                }

                else
                {
                    // An empty third entry stands for no time stamp.
                    FileDetails.Add("");
                }
                OpenStatsFile(FileDetails);
                
            }

            // Raised even with no selected file, so Import then only closes.
            CloseDialog();
        }

        private void btnBackStatsFile_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowser();
        }

        #endregion Cancel / Import Button helpers

        #region AM/PM Radio Button helpers

        /// <summary>
        /// radioButton1 is AM and radioButton2 is PM; either one being checked satisfies the AM/PM
        /// part of the Import check.
        /// </summary>
        private void radioButton1_Checked(object sender, RoutedEventArgs e)
        {
            AMPM = "AM";
            CheckToEnableImportOption();
        }

        private void radioButton2_Checked(object sender, RoutedEventArgs e)
        {
            AMPM = "PM";
            CheckToEnableImportOption();
        }

        #endregion AM/PM Radio Button helpers

        #region TextBox helpers
        #region MM/DD/YYYY helpers

        private void tbkMon_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The placeholder "MM" and the empty text left by GotFocus are skipped, so Import is
            // not re-checked for them. Non-numeric text makes int.Parse throw, and the catch
            // resets the month to "01".
            if (tbkMon.Text != "MM" && tbkMon.Text.Length > 0)
            {
                try
                {
                    int val = int.Parse(tbkMon.Text);
                    // Example: typing "1" then "3" gives 13, which is reset to "01". Zero passes
                    // here but fails IsInRange, so Import stays off. Setting Text raises
                    // TextChanged again, and "01" then passes and moves focus to the day.
                    if (val < 0 || val > 12)
                    {
                        tbkMon.Text = "01";
                    }
                    else if (tbkMon.Text.Trim().Length == 2)
                    {
                        Keyboard.Focus(tbkDate);
                    }
                }
                catch (Exception e1)
                {
                    tbkMon.Text = "01";
                }

                CheckToEnableImportOption();
            }
        }

        private void tbkDate_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tbkDate.Text != "DD" && tbkDate.Text.Length > 0)
            {
                try
                {
                    int val = int.Parse(tbkDate.Text);
                    // The day is checked only against 0 to 31, on its own: "32" resets to "01",
                    // and a full two-digit day moves focus to the year.
                    if (val < 0 || val > 31)
                    {
                        tbkDate.Text = "01";
                    }
                    else if (tbkDate.Text.Trim().Length == 2)
                    {
                        Keyboard.Focus(tbkYear);
                    }

                }
                catch (Exception e1)
                {
                    tbkDate.Text = "01";
                }

                CheckToEnableImportOption();
            }
        }

        /// <summary>
        /// The year is only checked once it has four characters, so partial typing is left alone. A
        /// year before 1900 or after the current year becomes "0001", which does not enable Import.
        /// </summary>
        private void tbkYear_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Unlike month and day, an empty year is not skipped, so Import is re-checked while
            // the year is cleared or partly typed; a partial year such as "20" fails IsInRange and
            // keeps Import off.
            if (tbkYear.Text != "YYYY")
            {
                try
                {

                    if (tbkYear.Text.Length == 4)
                    {
                        int val = int.Parse(tbkYear.Text);
                        // Example: "1899", or any year after the current one, becomes "0001";
                        // "1999" passes and moves focus to the hours.
                        if (val < 1900 || val > DateTime.Now.Year)
                        {
                            tbkYear.Text = "0001";
                        }
                        else if (tbkYear.Text.Trim().Length == 4)
                        {
                            Keyboard.Focus(tbkTimeHours);
                        }
                    }
                }
                catch (Exception e1)
                {
                    // Reached only when four characters fail int.Parse, such as "20a1", because
                    // parsing happens only at length four.
                    tbkYear.Text = "0001";
                }

                CheckToEnableImportOption();
            }
        }

        /// <summary>
        /// Import is enabled only with a selected file, a month from 1 to 12, a day from 1 to 31, a
        /// year from 1900 to the current year, and AM or PM chosen. Hours and minutes are not checked here.
        /// </summary>
        private void CheckToEnableImportOption()
        {
            // Placeholders such as "MM" fail TryParse in IsInRange, so an untouched field keeps
            // Import disabled.
            if ((lvFileList.SelectedItem != null) && IsInRange(tbkMon.Text, 1, 12) && IsInRange(tbkDate.Text, 1, 31) && IsInRange(tbkYear.Text, 1900, DateTime.Now.Year) && ((radioButton1.IsChecked == true) || (radioButton2.IsChecked == true)))
            {
                btnImportStatsFile.IsEnabled = true;
                togglebtnImportStatFileToolTip();
            }
            else
            {
                btnImportStatsFile.IsEnabled = false;
                togglebtnImportStatFileToolTip();
            }

        }

        private bool IsInRange(String Text, int Min, int Max)
        {
            int val;
            // Bounds are inclusive: ("12", 1, 12) is true, while ("13", 1, 12) and ("MM", 1, 12)
            // are false; null or empty text also fails TryParse.
            return int.TryParse(Text, out val) && val >= Min && val <= Max;
        }

        private void togglebtnImportStatFileToolTip()
        {
            if (btnImportStatsFile.IsEnabled)
            {
                btnImportStatsFile.ToolTip = null;
            }
            else
            {
                btnImportStatsFile.ToolTip = "Type in a time date stamp to proceed";
            }
        }
        #endregion MM/DD/YYYY helpers

        #region Hours Minute helpers
        private void tbkTimeHours_TextChanged(object sender, TextChangedEventArgs e)
        {
            // "00" is both the placeholder and the reset value, so after a reset the re-raised
            // TextChanged does nothing. Hours 0 to 12 are accepted, 13 resets to "00", and two
            // digits move focus to the minutes.
            if (tbkTimeHours.Text != "00" && tbkTimeHours.Text.Length > 0)
            {
                try
                {
                    int val = int.Parse(tbkTimeHours.Text);
                    if (val < 0 || val > 12)
                    {
                        tbkTimeHours.Text = "00";
                    }
                    else if (tbkTimeHours.Text.Trim().Length == 2)
                    {
                        Keyboard.Focus(tbkTimeMin);
                    }

                }
                catch (Exception e1)
                {
                    tbkTimeHours.Text = "00";
                }

                CheckToEnableImportOption();
            }
        }

        /// <summary>
        /// Minutes above 59 or non-numeric text reset to "00". A complete two-digit minute moves
        /// focus to AM and checks it when neither AM nor PM is checked, so a choice is always made
        /// before Import and a chosen PM is kept.
        /// </summary>
        private void tbkTimeMin_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tbkTimeMin.Text != "00" && tbkTimeMin.Text.Length > 0)
            {
                try
                {
                    int val = int.Parse(tbkTimeMin.Text);
                    // Example: "75" resets to "00"; "07" passes and moves focus to the AM button.
                    if (val < 0 || val > 59)
                    {
                        tbkTimeMin.Text = "00";
                    }
                    else if (tbkTimeMin.Text.Trim().Length == 2)
                    {
                        Keyboard.Focus(radioButton1);
                        if (radioButton1.IsChecked == false && radioButton2.IsChecked == false)
                        {
                            radioButton1.IsChecked = true;
                        }

                    }

                }
                catch (Exception e1)
                {
                    tbkTimeMin.Text = "00";
                }

                // Re-checked here too, since the AM choice just made can complete the conditions
                // for Import.
                CheckToEnableImportOption();
            }
        }
        #endregion Hours Minute helpers

        #endregion TextBox helpers
        
        #region LostFocus Helper
        /// <summary>
        /// A year left shorter than four characters becomes "0001", which CheckToEnableImportOption
        /// rejects.
        /// </summary>
        private void tbkYear_LostFocus(object sender, RoutedEventArgs e)
        {
            if (tbkYear.Text.Length < 4 || tbkYear.Text == "")
            {
                tbkYear.Text = "0001";
            }
        }
        #endregion

        #region SelectionChanged helpers
        private void lvFileList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // With nothing selected, Import is disabled here; the cast below then gives null,
                // reading TimeStamp throws, and the catch leaves Date empty with the fields
                // unchanged.
                if (lvFileList.SelectedItem == null)
                {
                    CheckToEnableImportOption();
                }
                
                ScannerFileItem selectedItem = (ScannerFileItem)lvFileList.SelectedItem;
                DateTime TimeStampValue = selectedItem.TimeStamp;
                // A year of 1 is DateTime's default value, taken to mean the file carries no
                // stamp.
                if (TimeStampValue.Year.ToString() != "1")
                {
                    // Written in the month/day/year, hour:minute AM/PM form SetTimeStamp reads,
                    // whatever the culture.
                    Date = selectedItem.TimeStamp.ToString("M/d/yyyy,h:mm tt", System.Globalization.CultureInfo.InvariantCulture);
                    // Example: 5 March 2020 at 14:07 gives "3/5/2020,2:07 PM", which fills 3, 5,
                    // 2020, 2 and 07 and checks PM.
                    SetTimeStamp(Date);
                    CheckToEnableImportOption();
                    
                }
                else
                {
                    // Puts the placeholders back, and because the text has neither AM nor PM, both
                    // radio buttons are cleared, so Import stays disabled until a stamp is typed.
                    SetTimeStamp("MM/DD/YYYY,00:00");
                    CheckToEnableImportOption();
                }

            }
            catch (Exception e2)
            {
                Date = "";
            }
        }

        /// <summary>
        /// Splits on ',' into date and time, then the date on '/' into month, day and year, and the
        /// time on ':' into hours and the rest, whose part before a space is the minutes. AM or PM
        /// is found anywhere in the whole text. Malformed text throws an index error that the empty
        /// catch absorbs, leaving the fields already set.
        /// </summary>
        private void SetTimeStamp(String Date)
        {
            try
            {
                char[] charSeparators = new char[] { '/', ':', ',', ' ' };
                String PartResult = (Date.Split(charSeparators[2]))[0];
                String[] Result = PartResult.Split(charSeparators[0]);
                String PartResult2 = (Date.Split(charSeparators[2]))[1];
                String[] Result2 = PartResult2.Split(charSeparators[1]);
                tbkMon.Text = Result[0];
                tbkDate.Text = Result[1];
                tbkYear.Text = Result[2];

                tbkTimeHours.Text = Result2[0];
                tbkTimeMin.Text = ((Result2[1]).Split(charSeparators[3]))[0];
                if (Date.Contains("pm") || Date.Contains("PM"))
                {
                    radioButton2.IsChecked = true;
                }
                else if (Date.Contains("am") || Date.Contains("AM"))
                {
                    radioButton1.IsChecked = true;
                }
                else
                {
                    radioButton1.IsChecked = false;
                    radioButton2.IsChecked = false;
                }
            }
            catch (Exception e3) { };
        }
        #endregion SelectionChanged helpers

        #region GotFocus helpers

        /// <summary>
        /// GotFocus clears a placeholder so typing starts on an empty field; the matching LostFocus
        /// fills an empty month or day with "01" and an empty hour or minute with "00".
        /// </summary>
        private void tbkMon_GotFocus(object sender, RoutedEventArgs e)
        {
            if (tbkMon.Text == "MM")
            {
                tbkMon.Text = "";
            }

        }

        private void tbkMon_LostFocus(object sender, RoutedEventArgs e)
        {
            if (tbkMon.Text == "")
            {
                tbkMon.Text = "01";
            }
        }

        private void tbkDate_GotFocus(object sender, RoutedEventArgs e)
        {
            if (tbkDate.Text == "DD")
            {
                tbkDate.Text = "";
            }
        }

        private void tbkTimeHours_LostFocus(object sender, RoutedEventArgs e)
        {
            if (tbkTimeHours.Text == "")
            {
                tbkTimeHours.Text = "00";
            }
        }

        private void tbkTimeMin_LostFocus(object sender, RoutedEventArgs e)
        {
            if (tbkTimeMin.Text == "")
            {
                tbkTimeMin.Text = "00";
            }
        }

        private void tbkYear_GotFocus(object sender, RoutedEventArgs e)
        {
            if (tbkYear.Text == "YYYY")
            {
                tbkYear.Text = "";
            }
        }

        private void tbkDate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (tbkDate.Text == "")
            {
                tbkDate.Text = "01";
            }
        }

        /// <summary>
        /// "00" counts as a placeholder here, so focusing an hour that was reset or loaded as "00"
        /// empties it.
        /// </summary>
        private void tbkTimeHours_GotFocus(object sender, RoutedEventArgs e)
        {
            if (tbkTimeHours.Text == "00")
            {
                tbkTimeHours.Text = "";
            }
        }

        private void tbkTimeMin_GotFocus(object sender, RoutedEventArgs e)
        {
            if (tbkTimeMin.Text == "00")
            {
                tbkTimeMin.Text = "";
            }
        }
        #endregion GotFocus helpers
    }
    #endregion Partial class StatisticsImportFiles
}
