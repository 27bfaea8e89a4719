using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;


namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for MessageFolderExistsError.xaml
    /// </summary>
    public partial class MessageFolderExistsError : UserControl
    {
        public MessageFolderExistsError()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lets the hosting dialog read the title set in XAML.
        /// </summary>
        public string GetMessageTitle()
        {
            return tbkMessageTitle.Text;
        }

        #region Ui Event Handling
        /// <summary>
        /// Continue and Cancel are reported as a bubbling routed event rather than a direct
        /// callback, so any ancestor that listens can act on the choice.
        /// </summary>
        private void btnContinue_Click (object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.Continue);
        }

        private void btnCancel_Click (object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.Cancel);
        }
        #endregion

        /// <summary>
        /// Raise a custom NGMessage routed event.
        /// </summary>
        /// <param name="action">An action type (ex. Continue or Cancel) to report back to the message dialog.</param>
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
