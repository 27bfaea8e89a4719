/*
 * Asks the user to confirm a reset to defaults. Both buttons raise the same routed
 * NGMessageRoutedEvent from this control, differing only in its Action, so an ancestor that
 * handles the event decides what happens.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using NGSolutionGlobals;

namespace NGDialogs
{
    public partial class DL_ResetToDefaultsMessage: UserControl
    {
        public DL_ResetToDefaultsMessage()
        {
            InitializeComponent();
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.RESET_TO_DEFAULTS);
        }
        
        //Raises the routed ngmessagedialog event
        private void RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType action)
        {
            // The args carry only the action and the routed event identity; RaiseEvent sets this
            // control as the source.
            NGMessageRoutedEventArgs newEventArgs = new NGMessageRoutedEventArgs();
            newEventArgs.Action = action;
            newEventArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;

            RaiseEvent(newEventArgs);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.CANCEL);
        }

    }
}
