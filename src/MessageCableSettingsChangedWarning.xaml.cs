/*
 * Backs a message panel whose only button, Cancel, is reported as an NGMessageRoutedEvent so that
 * an ancestor handling that event can read the chosen action.
 */
using System.Windows;
using System.Windows.Controls;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for MessageCableSettingsChangedWarning.xaml
    /// </summary>
    public partial class MessageCableSettingsChangedWarning : UserControl
    {
        public MessageCableSettingsChangedWarning()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGMessageDialogRoutedEvent(NGSolutionGlobals.GlobalEnumerations.MessageActionType.Cancel);
        }

        private void RaiseNGMessageDialogRoutedEvent(NGSolutionGlobals.GlobalEnumerations.MessageActionType action)
        {
            NGMessageRoutedEventArgs arg = new NGMessageRoutedEventArgs();
            arg.Action = action;
            // RaiseEvent needs RoutedEvent set or WPF throws; the handler reads the chosen Action
            // from these args.
            arg.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            RaiseEvent(arg);
        }
    } 
}
