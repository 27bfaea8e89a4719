using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for MessageADFRemoveLastActionWarning.xaml
    /// </summary>
    public partial class MessageADFRemoveLastActionWarning : UserControl
    {
        public MessageADFRemoveLastActionWarning()
        {
            this.InitializeComponent();
        }

        #region Ui Event Handling
        /// <summary>
        /// Yes and No are reported as a bubbling routed event; the caller reads the answer from
        /// the dialog's ActionType.
        /// </summary>
        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.Yes);
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.No);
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
