using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for MessageFileNotFoundError.xaml
    /// </summary>
    public partial class MessageFileNotFoundError : UserControl
    {
        /// <summary>
        /// Open and Save pick the wording for opening or saving, kept in collapsed text blocks;
        /// any other category keeps the general message.
        /// </summary>
        public MessageFileNotFoundError(GlobalEnumerations.IOCategory Category)
        {
            InitializeComponent();
            switch (Category)
            {
                case GlobalEnumerations.IOCategory.Open:
                    this.tbkUserMessage.Text = this.tbkOpenMessage.Text;
                    break;
                case GlobalEnumerations.IOCategory.Save:
                    this.tbkUserMessage.Text = this.tbkSaveMessage.Text;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Lets the hosting dialog read the title set in XAML.
        /// </summary>
        public string GetMessageTitle()
        {
            return tbkMessageTitle.Text;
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
