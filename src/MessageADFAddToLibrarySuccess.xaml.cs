using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for MessageADFAddToLibrarySuccess.xaml
    /// </summary>
    public partial class MessageADFAddToLibrarySuccess : UserControl
    {
        public MessageADFAddToLibrarySuccess()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Shows the rule name in the message at once; a later call
        /// replaces it. A null value shows nothing in its place.
        /// </summary>
        public void SetRuleName(string RuleName)
        {
            this.spnRuleName.Inlines.Clear();
            this.spnRuleName.Inlines.Add(new Run(RuleName));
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
