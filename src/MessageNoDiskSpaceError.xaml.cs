using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for MessageNoDiskSpaceError.xaml
    /// </summary>
    public partial class MessageNoDiskSpaceError : UserControl
    {
        /// <summary>
        /// The category picks the title; it is shown in tbkMessageTitle at once.
        /// </summary>
        private GlobalEnumerations.IOCategory _Category;

        public MessageNoDiskSpaceError(GlobalEnumerations.IOCategory Category)
        {
            this.InitializeComponent();
            this._Category = Category;
            this.tbkMessageTitle.Text = this.GetMessageTitle();
        }

        /// <summary>
        /// Titles come from collapsed TextBlocks in the XAML. Categories not listed here get the
        /// fixed fallback.
        /// </summary>
        public string GetMessageTitle()
        {
            switch (this._Category)
            {
                case GlobalEnumerations.IOCategory.Configuration:
                    return this.tbkConfigurationMessageTitle.Text;
                case GlobalEnumerations.IOCategory.Model:
                    return this.tbkModelListMessageTitle.Text;
                case GlobalEnumerations.IOCategory.Plugin:
                    return this.tbkPluginMessageTitle.Text;
                case GlobalEnumerations.IOCategory.Rule:
                    return this.tbkRuleMessageTitle.Text;
                case GlobalEnumerations.IOCategory.RuleExport:
                    return this.tbkRuleExportMessageTitle.Text;
                case GlobalEnumerations.IOCategory.RuleLibrary:
                    return this.tbkRuleLibraryMessageTitle.Text;
                case GlobalEnumerations.IOCategory.Image:
                    return this.tbkImageMessageTitle.Text;
                case GlobalEnumerations.IOCategory.SMSMessage:
                    return this.tbkSMSMessageTitle.Text;

                default:
                    return "No disk space";
            }
        }

        #region Ui Event Handling
        /// <summary>
        /// The only action is Cancel, which closes the message.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.Cancel);
        }
        #endregion

        /// <summary>
        /// Raise a custom NGMessage routed event.
        /// </summary>
        /// <param name="action">The action type to report back to the message dialog.</param>
        private void RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType action)
        {
            NGMessageRoutedEventArgs ngMessageRoutedEvntArgs = new NGMessageRoutedEventArgs();
            ngMessageRoutedEvntArgs.Action = action;
            ngMessageRoutedEvntArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            this.RaiseEvent(ngMessageRoutedEvntArgs);
        }
    }
}
