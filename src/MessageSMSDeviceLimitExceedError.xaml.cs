using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for MessageSMSDeviceLimitExceedError.xaml
    /// </summary>
    public partial class MessageSMSDeviceLimitExceedError : UserControl
    {
        private bool _IsFlashDrive = false;

        public MessageSMSDeviceLimitExceedError()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True shows the flash-drive wording instead of the package wording. The text changes as
        /// soon as the value is set.
        /// </summary>
        public bool IsFlashDrive
        {
            get
            {
                return this._IsFlashDrive;
            }
            set
            {
                this._IsFlashDrive = value;
                if (value)
                {
                    this.tbkUserMessage.Visibility = Visibility.Collapsed;
                    this.tbkFlashDriveMessage.Visibility = Visibility.Visible;
                }
                else
                {
                    this.tbkUserMessage.Visibility = Visibility.Visible;
                    this.tbkFlashDriveMessage.Visibility = Visibility.Collapsed;
                }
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
