/*
 * Shows a text list of scanner model names that callers add to with AddModel. The user can save
 * the list to a text file or dismiss it. Saving asks for a path through a save dialog that is
 * given the location, extension and filter read from the application's settings. The text box
 * contents are then written through the application manager. Cancel raises a message routed event
 * with the dismiss action.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.IO;

using NGSolutionGlobals;
using NGApplicationManager;

namespace NGDialogs
{
    public partial class SupportedModelList : UserControl
    {
        public SupportedModelList()
        {
            // Required to initialize variables
            InitializeComponent();
        }
                
        private void btnSaveToFile_Click(object sender, RoutedEventArgs e)
        {
            string FilePath = string.Empty;
            GlobalEnumerations.IOReturnCodes Result;

            // The default file name is "Models" followed by the configured extension, and the same
            // extension setting is also passed separately.
            FilePath = NGCommonDialogs.SaveModelList(ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/miscellaneous/location"), "Models" + ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/miscellaneous/extension"), ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/miscellaneous/extension"), ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/miscellaneous/filter"));

            // A null path skips the save and shows no message.
            if(FilePath != null)
            {
                Result = ApplicationManager.GetManager().SaveAsTextFile(FilePath, txtModelList.Text);
                switch(Result)
                {
                    // Only success passes without a message. Every other result, including any
                    // code not listed here, shows the same error.
                    case GlobalEnumerations.IOReturnCodes.Success:
                        break;
                    case GlobalEnumerations.IOReturnCodes.Path_Not_Found:
                    case GlobalEnumerations.IOReturnCodes.File_Not_Found:
                    case GlobalEnumerations.IOReturnCodes.Failure:
                        MessageBox.Show("File save error");
                        break;
                    case GlobalEnumerations.IOReturnCodes.Denied:
                        MessageBox.Show("File save error");
                        break;
                    case GlobalEnumerations.IOReturnCodes.Bad_File_Name:
                        MessageBox.Show("File save error");
                        break;
                    default:
                        MessageBox.Show("File save error");
                        break;
                }
            }
        }

        /// <summary>
        /// Adds a model name to the text box
        /// </summary>
        /// <param name="ModelName">The name/model number of the scanner found by the discovery process</param>
        public void AddModel(string ModelName)
        {
            // The first model goes in on its own, and each later one starts on a new line, so the
            // text never begins with a blank line. For example, adding A then B gives A, a
            // newline, then B.
            if (txtModelList.Text.Length == 0)
            {
                txtModelList.Text = ModelName;
            }
            else
            {
                txtModelList.Text += Environment.NewLine + ModelName;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Raises the message event with Dismiss_List instead of closing anything itself.
            RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.Dismiss_List);
        }

        /// <summary>
        /// Raises the NGDialogRoutedEvent.
        /// </summary>
        /// <param name="action">The return data and signature of an NGMessage's routed event.</param>
        private void RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType action)
        {
            // Builds the message event arguments with the action and raises the event from this
            // control.
            NGMessageRoutedEventArgs RoutedEventArgs = new NGMessageRoutedEventArgs();
            RoutedEventArgs.Action = action;
            RoutedEventArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            this.RaiseEvent(RoutedEventArgs);
        }
    }
}
