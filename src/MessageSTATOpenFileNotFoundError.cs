using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for MessageSTATOpenFileNotFoundError.xaml
    /// </summary>
    public partial class MessageSTATOpenFileNotFoundError : UserControl
    {
        /// <summary>
        /// Message only; the one outcome is Cancel.
        /// </summary>
        public MessageSTATOpenFileNotFoundError()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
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
