/*
 * A choice panel: the USB, RS232 and Cancel handlers each turn a click into a MessageActionType
 * value and raise it through the shared NGMessage routed event for a parent to handle. The copy
 * button joins the panel's text blocks into one string and puts it on the clipboard.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace NGDialogs
{
    public partial class MessageGetParameterChoice : UserControl
    {
        public MessageGetParameterChoice()
        {
            InitializeComponent();
        }

        private void btnUSB_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(NGSolutionGlobals.GlobalEnumerations.MessageActionType.NGMessage_USB);
        }

        private void btnRS232_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(NGSolutionGlobals.GlobalEnumerations.MessageActionType.NGMessage_RS232);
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

        /// <summary>
        /// Holds the last copied text, which is rebuilt in full on each copy click, so nothing from
        /// an earlier copy carries over.
        /// </summary>
        string copyMessage = "";
        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            // Two headings, each with three points: a double CRLF separates a heading from its
            // points and from the next heading, and a single CRLF separates the points.
            copyMessage = tbkUserMessage.Text + "\r\n\r\n" + UserMsg1Point1.Text + "\r\n" + UserMsg1Point2.Text +
                          "\r\n" + UserMsg1Point3.Text + "\r\n\r\n" + tbkUserMessage2.Text + "\r\n\r\n" + UserMsg2Point1.Text + "\r\n" +
                          UserMsg2Point2.Text + "\r\n" + UserMsg2Point3.Text;
            Clipboard.SetText(copyMessage);
        }
    }
}
