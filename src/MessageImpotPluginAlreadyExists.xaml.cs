/*
 * A panel telling the user that an imported plug-in already exists. SetPlugInFileName fills the
 * name and firmware fields, Cancel is reported as the NGMessage routed event for a parent to act
 * on, and Copy puts the on-screen message and both field values on the clipboard.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace NGDialogs
{
    public partial class MessageImpotPluginAlreadyExists : UserControl
    {
        public MessageImpotPluginAlreadyExists()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(NGSolutionGlobals.GlobalEnumerations.MessageActionType.NGMessage_Cancel);
        }

        public void SetPlugInFileName(string FileName, string Firmware)
        {
            tbFileName.Text = FileName;
            // An empty string sets the firmware row height to zero, and the text is still assigned
            // afterwards; this method never sets the height back, so a later call with firmware
            // leaves the row collapsed.
            if (Firmware == "") firmwareRow.Height = new GridLength(0);
            tbFirmware.Text = Firmware;
        }

        private void RaiseNGMessageDialogRoutedEvent(NGSolutionGlobals.GlobalEnumerations.MessageActionType action)
        {
            NGMessageRoutedEventArgs eventArgs = new NGMessageRoutedEventArgs();
            eventArgs.Action = action;
            eventArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            RaiseEvent(eventArgs);
        }

        string copyMessage = "";
        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            // The copied text is the message shown on screen plus the current file name and firmware.
            copyMessage = tbkUserMessage.Text + "\r\n\r\nPlug-in name:" + tbFileName.Text
                + "\r\nFirmware:" + tbFirmware.Text;
            Clipboard.SetText(copyMessage);
        }
    }
}
