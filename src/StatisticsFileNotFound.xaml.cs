/*
 * Shows a prompt for a missing statistics file whose two buttons pass the user's choice to
 * enclosing elements through NGMessageRoutedEvent: OK sends StatisticsFileClear and Cancel sends
 * CancelClear.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using NGSolutionGlobals;


namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for StatisticsFileNotFound.xaml
    /// </summary>
    public partial class StatisticsFileNotFound : UserControl
    {
        

        public StatisticsFileNotFound()
            : base()
        {
            InitializeComponent();
        }


        private void ClearOkButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.StatisticsFileClear);
        }

        private void ClearCancelButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType.CancelClear);
        }

        /// <summary>
        /// Builds the routed event args with the chosen action and raises them from this control,
        /// so a handler higher in the element tree can act on them.
        /// </summary>
        private void RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType action)
        {
            NGMessageRoutedEventArgs args = new NGMessageRoutedEventArgs();
            args.Action = action;
            args.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            RaiseEvent(args);
        }
    }
}
