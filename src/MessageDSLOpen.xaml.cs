using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for MessageDSLOpen.xaml
    /// </summary>
    public partial class MessageDSLOpen : UserControl
    {
        public MessageDSLOpen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Puts the direct-access wording, kept in collapsed text blocks, in place of the title and
        /// the message at once, so the dialog reads the new title right after this call.
        /// </summary>
        public void SwitchToDirectAccessMode()
        {
            this.tbkMessageTitle.Text = this.tbkDirectAccessTitle.Text;
            this.tbkUserMessage.Text = this.tbkDirectAccessMessage.Text;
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
