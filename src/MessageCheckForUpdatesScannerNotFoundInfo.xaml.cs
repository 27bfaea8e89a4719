using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for MessageCheckForUpdatesScannerNotFoundInfo.xaml
    /// </summary>
    public partial class MessageCheckForUpdatesScannerNotFoundInfo : UserControl
    {
        /// <summary>
        /// Lists each plug-in version, one to a line, in the dictionary's key order.
        /// </summary>
        public MessageCheckForUpdatesScannerNotFoundInfo(SortedDictionary<string, ScannerPlugInVersion> PluginVersions)
        {
            InitializeComponent();
            foreach (KeyValuePair<string, ScannerPlugInVersion> PluginVersion in PluginVersions)
            {
                if (this.tbkPluginVersions.Inlines.Count > 0)
                {
                    this.tbkPluginVersions.Inlines.Add(new System.Windows.Documents.LineBreak());
                }
                this.tbkPluginVersions.Inlines.Add(PluginVersion.Value.PluginName + " " + PluginVersion.Value.FirmwareDisplayName);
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
