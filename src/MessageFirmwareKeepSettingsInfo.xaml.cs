using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for MessageFirmwareKeepSettingsInfo.xaml
    /// </summary>
    public partial class MessageFirmwareKeepSettingsInfo : UserControl
    {
        /// <summary>
        /// IsMultiple shows the wording for several scanners and hides the one for a single
        /// scanner; exactly one of the two messages is visible.
        /// </summary>
        public MessageFirmwareKeepSettingsInfo(bool IsMultiple)
        {
            InitializeComponent();
            if (IsMultiple)
            {
                this.tbkUserMessage.Visibility = Visibility.Visible;
                this.tbkUserMessage2.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.tbkUserMessage.Visibility = Visibility.Collapsed;
                this.tbkUserMessage2.Visibility = Visibility.Visible;
            }
        }

        #region Ui Event Handling
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.Cancel);
        }
        #endregion

        /// <summary>
        /// Raise a custom NGMessage routed event.
        /// </summary>
        /// <param name="action">An action type (ex. Cancel) to report back to the message dialog.</param>
        private void RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType action)
        {
            // RoutedEvent must be set before RaiseEvent; without it WPF throws.
            NGMessageRoutedEventArgs ngMessageRoutedEvntArgs = new NGMessageRoutedEventArgs();
            ngMessageRoutedEvntArgs.Action = action;
            ngMessageRoutedEvntArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            RaiseEvent(ngMessageRoutedEvntArgs);
        }
    }
}
