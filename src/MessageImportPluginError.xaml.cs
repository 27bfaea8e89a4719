/*
 * An error panel that names a plug-in file that failed to import; the host fills in the name
 * through SetPlugInFileName, and a Cancel click is reported upward as the NGMessage routed event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace NGDialogs
{
    public partial class MessageImportPluginError : UserControl
    {
        public MessageImportPluginError()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(NGSolutionGlobals.GlobalEnumerations.MessageActionType.NGMessage_Cancel);
        }

        public void SetPlugInFileName(string FileName)
        {
            // Clearing first means a repeated call replaces the shown name instead of appending to
            // it.
            spnFileName.Inlines.Clear();
            spnFileName.Inlines.Add(FileName);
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
