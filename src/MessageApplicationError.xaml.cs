/*
 * Code-behind for an application error panel. When Cancel is pressed, the panel raises a routed
 * event that carries the chosen action, so an enclosing element can handle the choice without the
 * panel holding a reference to its host.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace NGDialogs
{
    #region Message Dialog Window (Application Error)

    /// <summary>
    /// Interaction logic for MessageApplicationError.xaml
    /// </summary>
    public partial class MessageApplicationError : UserControl
    {
        public MessageApplicationError()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGMessageDialogRoutedEvent(NGSolutionGlobals.GlobalEnumerations.MessageActionType.Cancel);
        }

        /// <summary>
        /// Puts the action and the event identity into one argument object. RaiseEvent then routes
        /// it from this control, so any element listening for NGMessageRoutedEvent receives the
        /// action.
        /// </summary>
        private void RaiseNGMessageDialogRoutedEvent(NGSolutionGlobals.GlobalEnumerations.MessageActionType action)
        {
            NGMessageRoutedEventArgs arg = new NGMessageRoutedEventArgs();
            arg.Action = action;                        
            // The RoutedEvent must be set before RaiseEvent, because WPF cannot route arguments
            // that have no event.
            arg.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            RaiseEvent(arg);
        }

    }

    #endregion
}
