/*
 * A user control that, once loaded, reports its fixed title "Debug console" through the
 * LoadDialogTitleValue event to whatever has subscribed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for DebugConsole.xaml
    /// </summary>
    public partial class DebugConsole : UserControl
    {
        public delegate void LoadDialogTitleValueDelegate(String TitleValue);
        public DebugConsole()
        {
            InitializeComponent();
            // An empty handler is attached first, so the event is never null and the Invoke in
            // Debug_Loaded cannot throw when no host has subscribed.
            LoadDialogTitleValue += new LoadDialogTitleValueDelegate((TitleValue) =>
            {

            });
           
            this.GenerateEventHandlers();
        }
        #region Dialog Loading

        private string DialogTitle = "Debug console";

        private void GenerateEventHandlers() {
            this.Loaded += new RoutedEventHandler(this.Debug_Loaded);
        }

        /// <summary>
        /// Runs on each Loaded event and passes DialogTitle to every subscriber, the empty default
        /// one included.
        /// </summary>
        private void Debug_Loaded(object sender, RoutedEventArgs e) {
            LoadDialogTitleValue.Invoke(DialogTitle);
        }
       
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;
        #endregion
    }
}
