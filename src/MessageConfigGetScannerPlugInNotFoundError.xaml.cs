using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for MessageConfigGetScannerPlugInNotFoundError.xaml
    /// </summary>
    public partial class MessageConfigGetScannerPlugInNotFoundError : UserControl
    {
        public MessageConfigGetScannerPlugInNotFoundError()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Shows the scanner's model, firmware and serial number at once; a later call replaces
        /// them. A null value shows nothing in its place.
        /// </summary>
        public void SetScannerDetails(string Model, string Firmware, string SerialNumber)
        {
            this.spnModel.Inlines.Clear();
            this.spnModel.Inlines.Add(new Run(Model));
            this.spnFirmware.Inlines.Clear();
            this.spnFirmware.Inlines.Add(new Run(Firmware));
            this.spnSerialNumber.Inlines.Clear();
            this.spnSerialNumber.Inlines.Add(new Run(SerialNumber));
        }

        #region Ui Event Handling
        /// <summary>
        /// The only action is Cancel, which closes the message.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.Cancel);
        }
        #endregion

        /// <summary>
        /// Raise a custom NGMessage routed event.
        /// </summary>
        /// <param name="action">The action type to report back to the message dialog.</param>
        private void RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType action)
        {
            NGMessageRoutedEventArgs ngMessageRoutedEvntArgs = new NGMessageRoutedEventArgs();
            ngMessageRoutedEvntArgs.Action = action;
            ngMessageRoutedEvntArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            this.RaiseEvent(ngMessageRoutedEvntArgs);
        }
    }
}
