/*
 * A warning control whose constructor shows one of two message texts, depending on the IsMultiple
 * flag. Its only button reports Cancel to the message dialog through an NGMessage routed event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for MessageSameFirmwareWarning.xaml
    /// </summary>
    public partial class MessageSameFirmwareWarning : UserControl
    {
        public MessageSameFirmwareWarning(bool IsMultiple)
        {
            InitializeComponent();
            // Exactly one of the two texts is visible: true shows tbkUserMessage1 and false shows
            // tbkUserMessage2; both are set explicitly, so the XAML defaults don't decide.
            if (IsMultiple)
            {
                this.tbkUserMessage1.Visibility = Visibility.Visible;
                this.tbkUserMessage2.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.tbkUserMessage1.Visibility = Visibility.Collapsed;
                this.tbkUserMessage2.Visibility = Visibility.Visible;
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
        /// <param name="action">An action type (ex. Continue or Cancel) to report back to the message dialog.</param>
        private void RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType action)
        {
            // The args carry both the chosen action and the shared NGMessageRoutedEvent identity,
            // so a listener for that event can read which action was picked.
            NGMessageRoutedEventArgs ngMessageRoutedEvntArgs = new NGMessageRoutedEventArgs();
            ngMessageRoutedEvntArgs.Action = action;
            ngMessageRoutedEvntArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            RaiseEvent(ngMessageRoutedEvntArgs);
        }
    }
}
