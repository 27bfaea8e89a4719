/*
 * A message panel whose only handler reports a cancel choice by raising the shared NGMessage
 * routed event, so a containing element can read the Action and react to the panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace NGDialogs
{
    public partial class MessageDataViewImageLogFullWarning : UserControl
    {
        public MessageDataViewImageLogFullWarning()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(NGSolutionGlobals.GlobalEnumerations.MessageActionType.NGMessage_Cancel);
        }

        private void RaiseNGMessageDialogRoutedEvent(NGSolutionGlobals.GlobalEnumerations.MessageActionType action)
        {
            NGMessageRoutedEventArgs eventArgs = new NGMessageRoutedEventArgs();
            eventArgs.Action = action;
            // RaiseEvent needs the RoutedEvent set on the args and rejects args that lack one.
            eventArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            RaiseEvent(eventArgs);
        }
    }
}
