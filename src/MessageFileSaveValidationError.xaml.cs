/*
 * A WPF user control that shows a file-save validation message, taking its title from a different
 * XAML text block depending on the IO category passed at construction. Its Cancel button raises
 * the shared NG message routed event with the Delete action, which a host on the element tree can
 * handle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using static NGSolutionGlobals.GlobalEnumerations;

namespace NGDialogs
{
    public partial class MessageFileSaveValidationError : UserControl
    {
        /// <summary>
        /// Set only by the parameterised constructor; it chooses which title text block
        /// GetMessageTitle reads.
        /// </summary>
        private IOCategory _Category;
        /// <summary>
        /// With this constructor _Category keeps the enum's default value, and GetMessageTitle
        /// returns whatever the switch gives for that value.
        /// </summary>
        public MessageFileSaveValidationError()
        {
            InitializeComponent();
        }

        public MessageFileSaveValidationError(IOCategory Category)
        {
            InitializeComponent();
            _Category = Category;
        }

        public string GetMessageTitle()
        {
            // Each listed category returns the text of its own XAML title block; any other
            // category falls through to the fixed "File IO error" string.
            switch (_Category)
            {
                case IOCategory.Configuration:
                    return tbkConfiurationMessageTitle.Text;
                case IOCategory.Model:
                    return tbkModelListMessageTitle.Text;
                case IOCategory.Plugin:
                    return tbkPluginMessageTitle.Text;
                case IOCategory.Rule:
                    return tbkRuleImportMessageTitle.Text;
                case IOCategory.RuleExport:
                    return tbkRuleExportMessageTile.Text;
                case IOCategory.RuleLibrary:
                    return tbkRuleLibraryMessageTitle.Text;
                case IOCategory.Image:
                    return tbkImageMessageTitle.Text;
                case IOCategory.SMSMessage:
                    return tbkSMSMessageTitle.Text;

                default:
                    return "File IO error";
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel is reported as the Delete action, so listeners act on Delete.
            RaiseNGMessageDialogRoutedEvent(MessageActionType.Delete);
        }

        /// <summary>
        /// Puts the action and the shared routed event ID into the args, then raises them from this
        /// control.
        /// </summary>
        private void RaiseNGMessageDialogRoutedEvent(MessageActionType action)
        {
            NGMessageRoutedEventArgs newEventArgs = new NGMessageRoutedEventArgs();
            newEventArgs.Action = action;
            newEventArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            RaiseEvent(newEventArgs);
        }
    }
}
