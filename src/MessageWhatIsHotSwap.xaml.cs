/*
 * Shows an informational message about hot swap whose Cancel button raises the bubbling
 * NGMessageRoutedEvent with the Cancel action.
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

    public partial class MessageWhatIsHotSwap : UserControl
    {
        public MessageWhatIsHotSwap()
        {
            this.InitializeComponent();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.Cancel);
        }

        /// <summary>
        /// Fills a fresh argument object with the action and the registered routed event before
        /// raising it, so the arguments are never reused between clicks.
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
