/*
 * Lets the user edit a timestamp held in month, day, year, hour and minute text boxes plus an
 * AM/PM radio pair, and reports the result through events instead of a return value. The
 * constructor fills the boxes from a six-part list, and Loaded asks the host to set the title.
 * Each TextChanged handler resets bad input to a default, moves focus forward after a complete
 * valid entry and re-runs CheckToEnableOKOption. OK joins the fields into one string for
 * EditDateTime and then raises CloseDialog, while Cancel raises only CloseDialog.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;



namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for StatisticsEditTimeStamp.xaml
    /// </summary>


    public partial class StatisticsEditTimeStamp : UserControl    {

        /// <summary>
        /// Called to close Edit Time Stamp dialog
        /// </summary>
        public event CloseDialogDelegate CloseDialog;
        public delegate void CloseDialogDelegate();

        /// <summary>
        /// Called when edit time stamp is done
        /// </summary>
        public event EditTimeStamp EditDateTime;
        public delegate void EditTimeStamp(string DateTime);

        /// <summary>
        /// Called to set dialog title
        /// </summary>
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;
        public delegate void LoadDialogTitleValueDelegate(string TitleValue);

        /// <summary>
        /// Suffix appended by btnOK_Click; it starts as AM and is changed only by the two radio
        /// button Checked handlers.
        /// </summary>
        private string AMPM = "AM";
        private string DialogTitle = "Edit Time Stamp";
        /// <summary>
        /// When not null, TimeStampInfo must hold at least six entries in the order month, day,
        /// year, hour, minute, AM/PM. Only the hour is trimmed, and a sixth entry that does not
        /// contain AM checks radioButton2, the PM button.
        /// </summary>
        public StatisticsEditTimeStamp(List<string> TimeStampInfo) : base()
        {
            
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(StatisticsEditTimeStamp_Loaded);
            if (TimeStampInfo != null) 
            {
                tbkMon.Text = TimeStampInfo[0];
                tbkDate.Text = TimeStampInfo[1];
                tbkYear.Text = TimeStampInfo[2];
                tbkTimeHours.Text = TimeStampInfo[3].Trim();
                tbkTimeMin.Text = TimeStampInfo[4];
                if (TimeStampInfo[5].Contains("AM"))
                    radioButton1.IsChecked = true;
                else
                    radioButton2.IsChecked = true;
            }
            
        }

        

        private void StatisticsEditTimeStamp_Loaded(object sender, RoutedEventArgs e)
        {
            // The event is invoked without a null check, so a handler must be attached to
            // LoadDialogTitleValue before the control is loaded.
            LoadDialogTitleValue(DialogTitle);
        }

        private void radioButton1_Checked(object sender, RoutedEventArgs e)
        {
            AMPM = "AM";
            CheckToEnableOKOption();
        }

        private void radioButton2_Checked(object sender, RoutedEventArgs e)
        {
            AMPM = "PM";
            CheckToEnableOKOption();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Fields are joined as typed, with no padding or trimming: month 3, day 07, year 2020,
            // hour 9 and minute 05 with PM give "3/07/2020, 9:05 PM".
            string DateTime = tbkMon.Text + "/" + tbkDate.Text + "/" + tbkYear.Text + ", " + tbkTimeHours.Text + ":" + tbkTimeMin.Text + " " + AMPM;
            // The edited value is raised before CloseDialog, so the host gets it before it is told
            // to close.
            EditDateTime(DateTime);
            CloseDialog();
        }

        private void tbkMon_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void tbkDate_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void tbkTimeHours_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void tbkTimeMin_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void tbkYear_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void tbkMon_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tbkMon.Text != "" && tbkMon.Text.Length > 0)
            {
                try
                {
                    // A valid two-character month such as 05 moves focus to the day box, while a
                    // single digit stays so a second digit can be typed.
                    int month = int.Parse(tbkMon.Text);
                    // Zero is accepted here although OK needs 1 to 12, so 00 stays but keeps OK
                    // disabled; 13 or non-numeric text is reset to 01.
                    if (month < 0 || month > 12)
                        tbkMon.Text = "01";
                    else if (tbkMon.Text.Trim().Length == 2)
                        Keyboard.Focus(tbkDate);
                }
                catch (Exception ex)
                {
                    tbkMon.Text = "01";
                }
            }
            // This also runs when the box is empty, so clearing the month disables OK.
            CheckToEnableOKOption();
        }

        private void tbkDate_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Skips the "DD" placeholder. An empty box disables OK.
            if (tbkDate.Text != "DD" && tbkDate.Text.Length > 0)
            {
                try
                {
                    int day = int.Parse(tbkDate.Text);
                    // Same rule as the month with a 0 to 31 range; a complete two-digit day moves
                    // focus to the year box.
                    if (day < 0 || day > 31)
                        tbkDate.Text = "01";
                    else if (tbkDate.Text.Trim().Length == 2)
                        Keyboard.Focus(tbkYear);
                }
                catch (Exception ex)
                {
                    tbkDate.Text = "01";
                }
            }
            CheckToEnableOKOption();

        }

        private void tbkYear_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tbkYear.Text != "YYYY")
            {
                try
                {
                    // Parsed only at four characters, so partial years are never reset. Years
                    // outside 1900 to the current year become "0001", which does not enable OK.
                    if (tbkYear.Text.Length == 4)
                    {
                        int yy = int.Parse(tbkYear.Text);
                        // A valid year such as 1950 moves focus to the hour box.
                        if ((yy < 1900) || (yy > DateTime.Now.Year))
                            tbkYear.Text = "0001";
                        else if (tbkYear.Text.Trim().Length == 4)
                            Keyboard.Focus(tbkTimeHours);
                    }
                }
                catch (Exception ex)
                {
                    tbkYear.Text = "0001";
                }
                // Not reached for the YYYY placeholder, so that text leaves the OK state
                // unchanged.
                CheckToEnableOKOption();
            }
        }

        private void tbkTimeHours_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The 00 placeholder and empty text skip both validation and the OK check.
            if (tbkTimeHours.Text != "00" && tbkTimeHours.Text.Length > 0)
            {
                try
                {
                    int hours = int.Parse(tbkTimeHours.Text);
                    // Hours from 0 to 12 are kept, and anything larger becomes 00. Hour is not
                    // part of the OK rule, so the check here only reflects the other fields.
                    if (hours < 0 || hours > 12)
                        tbkTimeHours.Text = "00";
                    else if (tbkTimeHours.Text.Trim().Length == 2)
                        Keyboard.Focus(tbkTimeMin);
                }
                catch (Exception ex)
                {
                    tbkTimeHours.Text = "00";
                }
                CheckToEnableOKOption();
            }
        }

        private void tbkTimeMin_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tbkTimeMin.Text != "00" && tbkTimeMin.Text.Length > 0)
            {
                try
                {
                    int minutes = int.Parse(tbkTimeMin.Text);
                    // Minutes from 0 to 59 are kept. Unlike the other boxes, a complete entry does
                    // not move focus, because this is the last field.
                    if (minutes < 0 || minutes > 59)
                        tbkTimeMin.Text = "00";
                }
                catch (Exception ex)
                {
                    tbkTimeMin.Text = "00";
                }
                CheckToEnableOKOption();
            }
        }


        /// <summary>
        /// OK needs a month from 1 to 12, a day from 1 to 31 and a year from 1900 to the current
        /// year, plus a selected AM or PM. Hour and minute may be empty.
        /// </summary>
        private void CheckToEnableOKOption()
        {
            if (IsInRange(tbkMon.Text, 1, 12) && IsInRange(tbkDate.Text, 1, 31) && IsInRange(tbkYear.Text, 1900, DateTime.Now.Year) && 
                ((radioButton1.IsChecked == true) || (radioButton2.IsChecked == true)))
                btnOK.IsEnabled = true;
            else
                btnOK.IsEnabled = false;
        }

        private bool IsInRange(string Text, int Min, int Max)
        {
            int val;
            // Empty or non-numeric text fails TryParse and counts as out of range; with 1900 and
            // the current year as bounds, 1950 passes but 0001 does not.
            return int.TryParse(Text, out val) && val >= Min && val <= Max;
        }
    }
}
