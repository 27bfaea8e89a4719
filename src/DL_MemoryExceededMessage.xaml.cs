/*
 * A message control with one cancel button; pressing it raises NGMessageRoutedEvent carrying
 * CancelClick for the host element to handle, and nothing else is stored or changed here.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using NGApplicationManager;
using NGSolutionGlobals;

namespace NGDialogs
{
    public partial class DL_MemoryExceededMessage : UserControl
    {
        public DL_MemoryExceededMessage()
        {
            InitializeComponent();
        }

        #region Save and Cancel
        /// <summary>
        /// No cleanup happens here; the host that handles NGMessageRoutedEvent acts on the
        /// CancelClick action.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.CancelClick);
        }

        #region Raise NGMessageDialogRoutedEvent
        private void RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType action)
        {
            NGMessageRoutedEventArgs newEventArgs = new NGMessageRoutedEventArgs();
            newEventArgs.Action = action;
            newEventArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            RaiseEvent(newEventArgs);
        }
        #endregion

        #endregion

    }
}
