/*
 * Shows a yes/no warning whose text depends on the data-modify mode: SetMode empties one of two
 * text spans, and each button raises a routed event carrying the chosen action to whatever handles
 * it on this control or above it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.IO.IsolatedStorage;
using NGSolutionGlobals;
using static NGSolutionGlobals.GlobalEnumerations;

namespace NGDialogs
    {
    public partial class MessageADFBackToSimpleWarning : UserControl
        {
        public MessageADFBackToSimpleWarning()
            {
            InitializeComponent();
            }

        /// <summary>
        /// Clearing inlines cannot be undone, so call this once per instance; any mode other than
        /// Simple empties spnSimple.
        /// </summary>
        public void SetMode(ModifyDataMode Mode)
            {
            if (Mode == ModifyDataMode.Simple)
                {
                spnPrefixSuffix.Inlines.Clear();
                }
            else
                {
                spnSimple.Inlines.Clear();
                }
            }

        private void btnNo_Click(object sender, RoutedEventArgs e)
            {
            RaiseNGMessageDialogRoutedEvent(MessageActionType.No);
            }

        private void btnYes_Click(object sender, RoutedEventArgs e)
            {
            RaiseNGMessageDialogRoutedEvent(MessageActionType.Yes);
            }

        private void RaiseNGMessageDialogRoutedEvent(MessageActionType action)
            {
            NGMessageRoutedEventArgs messageArgs = new NGMessageRoutedEventArgs();
            messageArgs.Action = action;
            // WPF's RaiseEvent needs RoutedEvent set beforehand, otherwise it throws.
            messageArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            this.RaiseEvent(messageArgs);
            }
        }
    }
