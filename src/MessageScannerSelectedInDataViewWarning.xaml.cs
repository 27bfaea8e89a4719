/*
 * Shows a warning whose only action, Cancel, is reported by raising NGMessageRoutedEvent with the
 * Cancel action for an ancestor to handle.
 */
namespace NGDialogs
{
    using Microsoft.Win32;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using NGSolutionGlobals;

    public partial class MessageScannerSelectedInDataViewWarning : UserControl
    {
        public MessageScannerSelectedInDataViewWarning()
        {
            this.InitializeComponent();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.Cancel);
        }

        /// <summary>
        /// Builds the arguments with the given action and the shared routed event, then raises them
        /// from this control so they bubble upward.
        /// </summary>
        private void RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType action)
        {
            NGMessageRoutedEventArgs messageArgs = new NGMessageRoutedEventArgs();
            messageArgs.Action = action;
            messageArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            this.RaiseEvent(messageArgs);
        }
    }
}
