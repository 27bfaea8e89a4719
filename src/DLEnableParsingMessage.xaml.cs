/*
 * Shows a message with a cbDoNotShow checkbox and a confirm button, and reports the user's answer
 * to its host by raising NGMessageRoutedEvent; the control itself keeps no state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using NGApplicationManager;
using NGSolutionGlobals;

namespace NGDialogs
{
    public partial class DLEnableParsingMessage : UserControl
    {
        public DLEnableParsingMessage()
        {
            InitializeComponent();
        }

        #region Save and Cancel
        /// <summary>
        /// IsChecked is a bool?, and the == true test alone already rejects null; a ticked box
        /// sends DropBoxSetupYes, while an unticked or undetermined box sends CancelClick.
        /// </summary>
        private void btnPopupConfrim_Click(object sender, RoutedEventArgs e)
        {
            if (cbDoNotShow.IsChecked == true && cbDoNotShow.IsChecked != null)
            {
                RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.DropBoxSetupYes);

            }
            else
            {
                RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.CancelClick);
            }
        }
        private void RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType action)
        {
            NGMessageRoutedEventArgs newEventArgs = new NGMessageRoutedEventArgs();
            newEventArgs.Action = action;
            newEventArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            RaiseEvent(newEventArgs);
        }

        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

    }
}
