/*
 * Warning message control that adapts its title and text spans to a firmware comparison result and
 * reports the user's choice. Yes and No buttons raise the message routed event carrying Yes or
 * NoToAll for the host to act on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;
namespace NGDialogs
{



    public partial class MessageCompatibleConfigWarning : UserControl
    {
        public MessageCompatibleConfigWarning()
        {
            InitializeComponent();
        }

        public void SetFirmwareState(GlobalEnumerations.FirmwareCompareReturnCodes FirmwareState)
        {
            // Codes other than the two handled leave the title and both spans as they were.
            switch (FirmwareState)
            {

                case GlobalEnumerations.FirmwareCompareReturnCodes.NewerPlugInFound:
                {
                    tbkMessageTitle.Text="Warning – Older matching plug-in found";
                    // Clearing spnNew removes that span's text for this case, leaving spnOld's
                    // text in place; the other case clears spnOld instead.
                    spnNew.Inlines.Clear();
                    break;
                }
                case GlobalEnumerations.FirmwareCompareReturnCodes.OlderPlugInFound:
                {
                    tbkMessageTitle.Text="Warning – Newer matching plug-in found";
                    spnOld.Inlines.Clear(); 
                    break;
                }
            }
        }



        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            // The No button answers NoToAll, not a single No.
            RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.NoToAll);
        }
        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.Yes);
        }
        private void RaiseNGMessageDialogRoutedEvent( GlobalEnumerations.MessageActionType action)
        {

            NGMessageRoutedEventArgs ea_args = new NGMessageRoutedEventArgs();
            ea_args.Action=action;
            ea_args.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            this.RaiseEvent(ea_args);
        }
    }
}
