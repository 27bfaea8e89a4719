using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for MessageSMSNoConfigFileSelectedError.xaml
    /// </summary>
    public partial class MessageSMSNoConfigFileSelectedError : UserControl
    {
        public MessageSMSNoConfigFileSelectedError()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True shows the package wording, false the configuration wording. Title and message
        /// change at once, so the dialog reads the right title right after this call.
        /// </summary>
        public void setText(bool IsPackage)
        {
            if (IsPackage)
            {
                this.tbkMessageTitle.Text = this.tbkPackageTitle.Text;
                this.tbkUserMessage.Text = this.tbkPackageMessage.Text;
            }
            else
            {
                this.tbkMessageTitle.Text = this.tbkConfigurationTitle.Text;
                this.tbkUserMessage.Text = this.tbkConfigurationMessage.Text;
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
