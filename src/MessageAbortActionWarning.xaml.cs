using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for MessageAbortActionWarning.xaml
    /// </summary>
    public partial class MessageAbortActionWarning : UserControl
    {
        public MessageAbortActionWarning()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// True keeps the abort text and title; false keeps the restore text and puts the restore
        /// title in tbkMessageTitle, so the dialog reads the right title right after this call.
        /// </summary>
        public void SetPopupText(bool IsAbort)
        {
            if (IsAbort)
            {
                this.spnRestore.Inlines.Clear();
            }
            else
            {
                this.spnAbort.Inlines.Clear();
                this.tbkMessageTitle.Text = this.tbkRestoreMessageTitle.Text;
            }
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
