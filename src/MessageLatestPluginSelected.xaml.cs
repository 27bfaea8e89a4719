/*
 * A notice about the chosen plug-in version compared with the newest one. The constructor takes
 * the compatibility state and empties one of two explanatory spans, and Cancel and Continue clicks
 * become the two actions raised through the NGMessage routed event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace NGDialogs
{
    public partial class MessageLatestPluginSelected : UserControl
    {
        public MessageLatestPluginSelected(NGSolutionGlobals.GlobalEnumerations.CompatiblePluginVersionStates PluginState)
        {
            InitializeComponent();
            // InitializeComponent must run first, so that both spans exist before one of them is
            // emptied.
            switch (PluginState)
            {
                case NGSolutionGlobals.GlobalEnumerations.CompatiblePluginVersionStates.Older_Then_Newest_Install:
                case NGSolutionGlobals.GlobalEnumerations.CompatiblePluginVersionStates.Older_Then_Newest_Noinstall:
                // Default shares the Older branch, so any state not listed here clears
                // olderVersionInformation just as both Older states do.
                default:
                    olderVersionInformation.Inlines.Clear();
                    break;

                // Both Newer states clear newerVersionInformation and leave
                // olderVersionInformation as it is.
                case NGSolutionGlobals.GlobalEnumerations.CompatiblePluginVersionStates.Newer_Then_Newest_Install:
                case NGSolutionGlobals.GlobalEnumerations.CompatiblePluginVersionStates.Newer_Then_Newest_Noinstall:
                    newerVersionInformation.Inlines.Clear();
                    break;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(NGSolutionGlobals.GlobalEnumerations.MessageActionType.NGMessage_Cancel);
        }

        private void btnContinue_Click(object sender, RoutedEventArgs e)
        {
            // This handler and Cancel are the panel's two outcomes, and each reaches the parent
            // only as the Action value on the routed event.
            RaiseNGMessageDialogRoutedEvent(NGSolutionGlobals.GlobalEnumerations.MessageActionType.NGMessage_Continue);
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
