/*
 * An error panel naming a file judged invalid: SetFileName writes the name into an inline span,
 * and the Cancel click travels up as the NGMessage routed event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace NGDialogs
{
    public partial class MessageInvalidFileError : UserControl
    {
        public MessageInvalidFileError()
        {
            InitializeComponent();
        }

        public void SetFileName(string FileName)
        {
            // The span's inlines are cleared before the name is added, so each call shows exactly
            // one name, the latest.
            spnFileName.Inlines.Clear();
            spnFileName.Inlines.Add(FileName);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(NGSolutionGlobals.GlobalEnumerations.MessageActionType.NGMessage_Cancel);
        }

        private void RaiseNGMessageDialogRoutedEvent(NGSolutionGlobals.GlobalEnumerations.MessageActionType action)
        {
            NGMessageRoutedEventArgs eventArgs = new NGMessageRoutedEventArgs();
            eventArgs.Action = action;
            eventArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            RaiseEvent(eventArgs);
        }
    }
}
