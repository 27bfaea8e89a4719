/*
 * Shows a save warning that names a rule and turns each Yes, No and Cancel click into one
 * NGMessageRoutedEvent carrying the matching MessageActionType. A hosting element can react to the
 * choice without referencing the buttons.
 */
namespace NGDialogs
{
    using Microsoft.Win32;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using NGSolutionGlobals;

    public partial class MessageADFSaveRuleWarning : UserControl
    {
        public MessageADFSaveRuleWarning()
        {
            this.InitializeComponent();
        }

        public void SetRuleName(string RuleName)
        {
            // Clearing first makes a repeated call replace the shown name rather than append
            // another one after it.
            this.spnRuleName.Inlines.Clear();
            this.spnRuleName.Inlines.Add(RuleName);
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.No);
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.Yes);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.Cancel);
        }

        /// <summary>
        /// All three click handlers go through here; raising from this control lets the bubbling
        /// event travel up to whichever ancestor handles it.
        /// </summary>
        private void RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType action)
        {
            NGMessageRoutedEventArgs messageArgs = new NGMessageRoutedEventArgs();
            messageArgs.Action = action;
            messageArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            this.RaiseEvent(messageArgs);
        }
    }
}
