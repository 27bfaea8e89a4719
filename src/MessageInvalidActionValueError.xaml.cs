/*
 * An error panel for an invalid action value. Through SetDataType it collapses whichever of its
 * two text blocks does not match the value's data type, and its Cancel click is raised as the
 * NGMessage routed event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace NGDialogs
{
    public partial class MessageInvalidActionValueError : UserControl
    {
        public MessageInvalidActionValueError()
        {
            InitializeComponent();
        }

        public void SetDataType(string Type)
        {
            // The match ignores case, so "char" or "Char" collapses tbkString. Any other type,
            // including an empty one, collapses tbkChar instead, and a null Type throws at
            // ToUpper.
            if (Type.ToUpper().Equals("CHAR"))
            {
                tbkString.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                tbkChar.Visibility = System.Windows.Visibility.Collapsed;
            }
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
