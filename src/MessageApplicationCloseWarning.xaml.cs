using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for MessageApplicationCloseWarning.xaml
    /// </summary>
    public partial class MessageApplicationCloseWarning : UserControl
    {
        public MessageApplicationCloseWarning()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Shows the configuration name in the message at once; a later call
        /// replaces it. A null value shows nothing in its place.
        /// </summary>
        public void SetConfigurationName(string ConfigurationName)
        {
            this.spnConfigurationName.Inlines.Clear();
            this.spnConfigurationName.Inlines.Add(new Run(ConfigurationName));
        }

        #region Ui Event Handling
        /// <summary>
        /// Yes saves, No closes without saving, Cancel keeps the application open; the caller
        /// reads the answer from the dialog's ActionType.
        /// </summary>
        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.Yes);
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.No);
        }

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
