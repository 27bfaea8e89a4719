using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for MessageDeviceNotSupportedError.xaml
    /// </summary>
    public partial class MessageDeviceNotSupportedError : UserControl
    {
        public MessageDeviceNotSupportedError()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the spans' inlines, so a second call shows only the latest scanner.
        /// </summary>
        public void SetScannerDetails(string Model, string SerialNumber)
        {
            this.spnModel.Inlines.Clear();
            this.spnModel.Inlines.Add(Model);
            this.spnSerialNumber.Inlines.Clear();
            this.spnSerialNumber.Inlines.Add(SerialNumber);
        }

        /// <summary>
        /// Puts the product-release-settings wording, kept in collapsed text blocks, in place of
        /// the title and the reason at once, so the dialog reads the new title right after this call.
        /// </summary>
        public void SwitchToProductReleaseSettingsMode()
        {
            this.tbkMessageTitle.Text = this.tbkReleaseSettingsTitle.Text;
            this.spnReason.Inlines.Clear();
            this.spnReason.Inlines.Add(this.tbkReleaseSettingsMessage.Text);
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
