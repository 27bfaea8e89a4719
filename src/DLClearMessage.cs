using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Manufacturing sheet clear verification...
    /// </summary>

    public partial class DLClearMessage : UserControl
    {
        public DLClearMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OK reports ClearSheet rather than Continue, so the host can tell a sheet clear apart
        /// from other dialogs' confirmations.
        /// </summary>
        private void ClearOkButton_Click(object sender, RoutedEventArgs e) {
            RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.ClearSheet);
        }

        private void ClearCancelButton_Click(object sender, RoutedEventArgs e) {
            RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.Cancel);
        }

        /// <summary>
        /// Raise a custom NGMessage routed event.
        /// </summary>
        /// <param name="action">An action type (ex. Continue or Cancel) to report back to the message dialog.</param>
        private void RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType action)
        {
            NGMessageRoutedEventArgs ngMessageRoutedEvntArgs = new NGMessageRoutedEventArgs();
            ngMessageRoutedEvntArgs.Action = action;
            ngMessageRoutedEvntArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            RaiseEvent(ngMessageRoutedEvntArgs);
        }
    }
}
