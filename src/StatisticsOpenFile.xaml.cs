/*
 * First page of the import flow: the user clicks one of two toggle buttons, brHeader1 for a flash
 * drive or brHeader2 for the scanner destination, and Next reports that choice through
 * SelectedDrive and then raises CloseDialog. Double-clicking a toggle does the same at once, and
 * Cancel only raises CloseDialog. The title is sent through LoadDialogTitleValue when the control
 * loads; SelectedDrive and CloseDialog have no default handler, so the host must subscribe them.
 */
#region Namespace Inclusions

using System;
using System.Windows;
using System.Windows.Controls;

using NGApplicationManager;

using NGSolutionGlobals;

#endregion Namespace Inclusions

namespace NGDialogs
{
    public partial class StatisticsOpenFile : UserControl
    {
        #region Variables

        #region Dialog Title
        private String DialogTitle = "Import Staging Files";
        #endregion Dialog Title

        #region Flash Drive selected
        /// <summary>
        /// Set by whichever toggle was clicked last and read by Next; if it is still false, Next
        /// reports ScannerDestination.
        /// </summary>
        private bool FlashDriveSelected;
        #endregion Flash Drive selected
        #endregion Variables

        #region Constructor

        public StatisticsOpenFile()
        {
            InitializeComponent();
            GenerateEventHandlers();
            
            // An empty handler keeps the Loaded raise from throwing when the host does not
            // subscribe.
            LoadDialogTitleValue += (TitleValue) => { };
        }

        #endregion Constructor

        #region events
        public delegate void LoadDialogTitleValueDelegate(String TitleValue);

        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;

        public delegate void SelectedDriveDelegate(GlobalEnumerations.StagingStorageType DriveType);

        public event SelectedDriveDelegate SelectedDrive;

        public delegate void CloseDialogDelegate();

        public event CloseDialogDelegate CloseDialog;

        #endregion events

        #region Event handler setup

        private void GenerateEventHandlers()
        {
            Loaded += StatisticsOpenFile_Loaded;
        }
       #endregion

       #region Event handlers

        private void StatisticsOpenFile_Loaded(object sender, RoutedEventArgs e)
        {
            LoadDialogTitleValue(DialogTitle);
        }
        #endregion Event handlers

        #region cancel / next button functions

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Both branches are followed by CloseDialog, so the host receives the drive type
            // before the close.
            if (FlashDriveSelected)SelectedDrive(GlobalEnumerations.StagingStorageType.FlashDrive);
            else                   SelectedDrive(GlobalEnumerations.StagingStorageType.ScannerDestination);
            CloseDialog();
        }
        #endregion cancel / next button functions

        #region Routed event

        /// <summary>
        /// Raises NGMessageRoutedEvent from this control with the given action, so an element up
        /// the tree that handles it receives the action.
        /// </summary>
        private void RaiseNGMessageDialogRoutedEvent(GlobalEnumerations.MessageActionType action)
        {
            NGMessageRoutedEventArgs ngMessageRoutedEventArgs = new NGMessageRoutedEventArgs();
            ngMessageRoutedEventArgs.Action = action;
            ngMessageRoutedEventArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            RaiseEvent(ngMessageRoutedEventArgs);
        }
        #endregion Routed event

        #region TogleButton's Events
        private void brHeader1_Click(object sender, RoutedEventArgs e)
        {
            FlashDriveSelected = true;
            btnNext.IsEnabled = true;
            // IsChecked is bool?: when the click unchecks the toggle, !false == true disables
            // Next, while an indeterminate null leaves it enabled. FlashDriveSelected is set first
            // in either case.
            if (!brHeader1.IsChecked == true)
            {
                btnNext.IsEnabled = false;
            }
        }

        private void brHeader2_Click(object sender, RoutedEventArgs e)
        {
            FlashDriveSelected = false;
            btnNext.IsEnabled = true;
            if (!brHeader2.IsChecked == true)
            {
                btnNext.IsEnabled = false;
            }
        }

        private void brHeader1_Checked(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Unchecks the toggle when focus moves away but leaves btnNext and FlashDriveSelected as
        /// they were, so Next still uses the last clicked choice.
        /// </summary>
        private void brHeader1_LostFocus(object sender, RoutedEventArgs e)
        {
            brHeader1.IsChecked = false;
        }

        private void brHeader2_LostFocus(object sender, RoutedEventArgs e)
        {
            brHeader2.IsChecked = false;
        }

        /// <summary>
        /// A double-click skips Next and its enabled state, reports the scanner destination and
        /// closes at once.
        /// </summary>
        private void brHeader2_PreviewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SelectedDrive(GlobalEnumerations.StagingStorageType.ScannerDestination);
            CloseDialog();
        }

        private void brHeader1_PreviewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SelectedDrive(GlobalEnumerations.StagingStorageType.FlashDrive);
            CloseDialog();
        }

        private void brHeader2_Checked(object sender, RoutedEventArgs e)
        {

        }
        #endregion
    }
}
