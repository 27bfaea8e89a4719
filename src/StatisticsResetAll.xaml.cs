/*
 * Asks for confirmation before a reset: OK is enabled while the checkbox is checked and disabled
 * when it is unchecked, and OK or Cancel raises NGMessageRoutedEvent carrying ResetAllOK or
 * ResetAllCancel. The control does not close itself; whatever handles the routed event acts on the
 * answer.
 */
#region Namespace Inclusions

using System;
using System.Windows;
using System.Windows.Controls;

using NGSolutionGlobals;

#endregion Namespace Inclusions

namespace NGDialogs
{
    public partial class StatisticsResetAll : UserControl
    {
        public StatisticsResetAll()
        {
            InitializeComponent();
        }

        #region checkbox
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            ClearOkButton.IsEnabled = true;
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            ClearOkButton.IsEnabled = false;
        }
        #endregion checkbox

        #region Buttons events
        private void ClearOkButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.ResetAllOK);
        }
        private void ClearCancelButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.ResetAllCancel);
        }
        #endregion Buttons events

        #region Routed event

        /// <summary>
        /// Builds the arguments with the action and raises them from this control, so the handler
        /// up the tree tells OK from Cancel by Action alone.
        /// </summary>
        private void RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType action)
        {
            NGMessageRoutedEventArgs ngMessageRoutedEventArgs = new NGMessageRoutedEventArgs();
            ngMessageRoutedEventArgs.Action = action;
            ngMessageRoutedEventArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            RaiseEvent(ngMessageRoutedEventArgs);
        }

        #endregion Routed event
    }
}
