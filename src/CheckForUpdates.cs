#region Using directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Reflection;

using Microsoft.Win32;

using NGSolutionGlobals;

using NGCheckForUpdates;
using NGApplicationManager;

using System.Windows.Data;

#endregion

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for CheckForUpdates.xaml
    /// </summary>
    public partial class CheckForUpdates : UserControl
    {
        /// <summary>
        /// The current state of the updater dialog - used to show/hide proper buttons
        /// </summary>
        protected GlobalEnumerations.CheckForUpdatesScreenState CurrentScreenState;

        /// <summary>
        /// Shared by every instance and kept across dialogs, so the last Finish decides the value;
        /// both constructors reset it to false.
        /// </summary>
        static private bool _restartRequired = false;

        /// <summary>
        /// True only when the user accepted the restart prompt in ShowRestartUtilityMsg; read after
        /// the dialog closes.
        /// </summary>
        public static bool RestartRequired 
        {
            get { return _restartRequired; }
            set { _restartRequired = value; }
        }

        /// <summary>
        /// Backing delegate for LoadDialogTitleValue; it starts with an empty handler so that
        /// invoking it in Update_Loaded never throws when no one has subscribed.
        /// </summary>
        LoadDialogTitleValueDelegate _LoadDialogTitleValue;
        NGCheckForUpdates.CheckForUpdatesData CheckForUpdatesDataBINDER = null;
        private string DialogTitle = "123Scan² Updater";
        // Set when the first step starts by itself; it runs once the control is loaded.
        private bool StartOnLoad = false;

        /// <summary>
        /// Builds the updater with no info object; the first step starts by itself once the control
        /// is loaded, after the host has subscribed CloseDialog.
        /// </summary>
        public CheckForUpdates()
        {
            InitializeComponent();
            // The empty handler keeps _LoadDialogTitleValue non-null so that raising it is safe
            // without subscribers.
            _LoadDialogTitleValue += delegate(string TitleValue) { };
            GenerateEventHandlers();
            // The binder must exist before CreateBinder, which hooks its events and makes it the
            // grid's DataContext.
            CheckForUpdatesDataBINDER = new NGCheckForUpdates.CheckForUpdatesData(null);
            CreateBinder();
            RestartRequired = false;
            StartOnLoad = true;
        }

        /// <summary>
        /// Builds the updater from caller-supplied info; only Skip mode starts the check by itself
        /// (once loaded), other modes wait for the user to press Continue.
        /// </summary>
        public CheckForUpdates(NGSolutionGlobals.CheckForUpdatesInfo cInfo)
        {
            InitializeComponent();
            _LoadDialogTitleValue += delegate(string TitleValue) { };
            GenerateEventHandlers();
            CheckForUpdatesDataBINDER = new NGCheckForUpdates.CheckForUpdatesData(cInfo);
            CreateBinder();
            RestartRequired = false;

            // cInfo is dereferenced here, so this constructor needs a non-null info object.
            if (cInfo.AutoInstallMode == CheckForUpdatesInfo.CheckForUpdatesMode.Skip)
            {
                StartOnLoad = true;
            }
        }

        /// <summary>
        /// Defers the title callback to Loaded so that subscribers attached after construction
        /// still receive the title.
        /// </summary>
        private void GenerateEventHandlers()
        {
            this.Loaded += new RoutedEventHandler(Update_Loaded);
        }

        // Binds data 
        private void CreateBinder()
        {
            // All four error and exit events are raised by the binder; the three error handlers
            // marshal onto the UI thread because they may be raised from a worker.
            CheckForUpdatesDataBINDER.ExitCheckForUpdates += new EventHandler(OnExitCheckForUpdates);
            CheckForUpdatesDataBINDER.CheckForUpdatesError += new EventHandler(OnCheckForUpdatesError);
            CheckForUpdatesDataBINDER.CheckForUpdatesWebServiceError += new EventHandler(OnCheckForUpdatesWebServiceError);
            CheckForUpdatesDataBINDER.CheckForUpdatesInstallError += new EventHandler(OnCheckForUpdatesInstallError);

            // Download Progress Binders
            Binding BinderPlugPerComplete = new Binding();
            // The paths have no explicit Source, so they resolve against the DataContext that the
            // grid inherits from CheckForUpdatesDataBINDER, set below.
            BinderPlugPerComplete.Path = new PropertyPath("PlugInPercentageComplete");
            BinderPlugPerComplete.Mode = BindingMode.TwoWay;
            ucCheckForUpdatesDownload.ucCheckForUpdatesDownloadProgressPlugin.pbC4U.SetBinding(ProgressBar.ValueProperty, BinderPlugPerComplete);

            Binding BinderUtilPerComplete = new Binding();
            BinderUtilPerComplete.Path = new PropertyPath("UtilityPercentageComplete");
            BinderUtilPerComplete.Mode = BindingMode.TwoWay;
            ucCheckForUpdatesDownload.ucCheckForUpdatesDownloadProgressUtility.pbC4U.SetBinding(ProgressBar.ValueProperty, BinderUtilPerComplete);

            // Install Progress Binders
            Binding BinderIPlugPerComplete = new Binding();
            BinderIPlugPerComplete.Path = new PropertyPath("InstallPlugInPercentageComplete");
            BinderIPlugPerComplete.Mode = BindingMode.TwoWay;
            ucCheckForUpdatesInstall.ucCheckForUpdatesInstallProgressPlugin.pbC4U.SetBinding(ProgressBar.ValueProperty, BinderIPlugPerComplete);

            Binding BinderIUtilPerComplete = new Binding();
            BinderIUtilPerComplete.Path = new PropertyPath("InstallUtilityPercentageComplete");
            BinderIUtilPerComplete.Mode = BindingMode.TwoWay;
            ucCheckForUpdatesInstall.ucCheckForUpdatesInstallProgressUtility.pbC4U.SetBinding(ProgressBar.ValueProperty, BinderIUtilPerComplete);

            // Download Progress Status Binders
            Binding BinderPlugPerCompleteStatus = new Binding();
            BinderPlugPerCompleteStatus.Path = new PropertyPath("PlugInPercentageCompleteStatus");
            BinderPlugPerCompleteStatus.Mode = BindingMode.TwoWay;
            ucCheckForUpdatesDownload.ucCheckForUpdatesDownloadProgressPlugin.tbkC4UProgressStatus.SetBinding(TextBlock.TextProperty, BinderPlugPerCompleteStatus);

            Binding BinderUtilPerCompleteStatus = new Binding();
            BinderUtilPerCompleteStatus.Path = new PropertyPath("UtilityPercentageCompleteStatus");
            BinderUtilPerCompleteStatus.Mode = BindingMode.TwoWay;
            ucCheckForUpdatesDownload.ucCheckForUpdatesDownloadProgressUtility.tbkC4UProgressStatus.SetBinding(TextBlock.TextProperty, BinderUtilPerCompleteStatus);

            // Install Progress Status Binders
            Binding BinderIPlugPerCompleteStatus = new Binding();
            BinderIPlugPerCompleteStatus.Path = new PropertyPath("InstallPlugInPercentageCompleteStatus");
            BinderIPlugPerCompleteStatus.Mode = BindingMode.TwoWay;
            ucCheckForUpdatesInstall.ucCheckForUpdatesInstallProgressPlugin.tbkC4UProgressStatus.SetBinding(TextBlock.TextProperty, BinderIPlugPerCompleteStatus);

            Binding BinderIUtilPerCompleteStatus = new Binding();
            BinderIUtilPerCompleteStatus.Path = new PropertyPath("InstallUtilityPercentageCompleteStatus");
            BinderIUtilPerCompleteStatus.Mode = BindingMode.TwoWay;
            ucCheckForUpdatesInstall.ucCheckForUpdatesInstallProgressUtility.tbkC4UProgressStatus.SetBinding(TextBlock.TextProperty, BinderIUtilPerCompleteStatus);

            // Download Progress Progress Message Binders
            Binding BinderPlugPerCompleteProgMsg = new Binding();
            BinderPlugPerCompleteProgMsg.Path = new PropertyPath("PlugInPercentageCompleteProgMsg");
            BinderPlugPerCompleteProgMsg.Mode = BindingMode.TwoWay;
            ucCheckForUpdatesDownload.ucCheckForUpdatesDownloadProgressPlugin.tbkC4UDownloadStats.SetBinding(TextBlock.TextProperty, BinderPlugPerCompleteProgMsg);

            Binding BinderUtilPerCompleteProgMsg = new Binding();
            BinderUtilPerCompleteProgMsg.Path = new PropertyPath("UtilityPercentageCompleteProgMsg");
            BinderUtilPerCompleteProgMsg.Mode = BindingMode.TwoWay;
            ucCheckForUpdatesDownload.ucCheckForUpdatesDownloadProgressUtility.tbkC4UDownloadStats.SetBinding(TextBlock.TextProperty, BinderUtilPerCompleteProgMsg);

            // Install Progress Progress Message Binders
            Binding BinderIPlugPerCompleteProgMsg = new Binding();
            BinderIPlugPerCompleteProgMsg.Path = new PropertyPath("InstallPlugInPercentageCompleteProgMsg");
            BinderIPlugPerCompleteProgMsg.Mode = BindingMode.TwoWay;
            ucCheckForUpdatesInstall.ucCheckForUpdatesInstallProgressPlugin.tbkC4UDownloadStats.SetBinding(TextBlock.TextProperty, BinderIPlugPerCompleteProgMsg);

            Binding BinderIUtilPerCompleteProgMsg = new Binding();
            BinderIUtilPerCompleteProgMsg.Path = new PropertyPath("InstallUtilityPercentageCompleteProgMsg");
            BinderIUtilPerCompleteProgMsg.Mode = BindingMode.TwoWay;
            ucCheckForUpdatesInstall.ucCheckForUpdatesInstallProgressUtility.tbkC4UDownloadStats.SetBinding(TextBlock.TextProperty, BinderIUtilPerCompleteProgMsg);

            // Check Result Binder
            Binding BinderCheckResult = new Binding();
            BinderCheckResult.Path = new PropertyPath("CheckResultMessage");
            ucCheckForUpdatesStart.tbkC4UStartMessage.SetBinding(TextBlock.TextProperty, BinderCheckResult);

            // Introduction texts
            ucCheckForUpdatesIntro.tbkUserMessage.Text = "The updater looks for new plug-ins and a new version of the application, then downloads and installs them.";
            ucCheckForUpdatesIntro.tbkStep1Title.Text = "1. Check for updates";
            ucCheckForUpdatesIntro.tbkStep2Title.Text = "2. Download the updates";
            ucCheckForUpdatesIntro.tbkStep3Title.Text = "3. Install the updates";
            ucCheckForUpdatesIntro.tbkRebootUserMessage.Text = "When the application itself is updated, it restarts to finish the update.";

            // Screen Binder
            gdContentCheck4Updates.DataContext = CheckForUpdatesDataBINDER;

            // Event handlers for ACTION BUTTONS
            ucCheck4UpdatesActionButtons.btnC4UActionButtonsCancel.Click += new RoutedEventHandler(btnC4UActionButtonsCancel_Click);
            // Handlers are attached to the child action-button control here rather than in XAML,
            // so each one is wired exactly once, at construction.
            ucCheck4UpdatesActionButtons.btnC4UActionButtonsClose.Click += new RoutedEventHandler(btnC4UActionButtonsClose_Click);
            ucCheck4UpdatesActionButtons.btnC4UActionButtonsContinue.Click += new RoutedEventHandler(btnC4UActionButtonsContinue_Click);
            ucCheck4UpdatesActionButtons.btnC4UActionButtonsFinish.Click += new RoutedEventHandler(btnC4UActionButtonsFinish_Click);
            ucCheck4UpdatesActionButtons.btnC4UActionButtonsReport.Click += new RoutedEventHandler(btnC4UActionButtonsReport_Click);
        }

        // Post-process after loading window
        void Update_Loaded(object sender, RoutedEventArgs e)
        {
            // Sends the dialog title to whoever subscribed to LoadDialogTitleValue, for example a
            // host window that shows it.
            _LoadDialogTitleValue(DialogTitle);

            CheckBox();

            // The first step starts after the window has been drawn, so the user sees it waiting.
            if (StartOnLoad)
            {
                StartOnLoad = false;
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                    new Action(delegate { btnC4UActionButtonsContinue_Click(this, new RoutedEventArgs()); }));
            }
        }

        private void CheckBox()
        {
        }

        #region Event Handling

        /// <summary>
        /// Callback used to pass the dialog title to the host.
        /// </summary>
        public delegate void LoadDialogTitleValueDelegate(string TitleValue);
        /// <summary>
        /// Custom accessors forward to _LoadDialogTitleValue, which keeps the always-present empty
        /// handler in place.
        /// </summary>
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue
        {
            add
            {
                _LoadDialogTitleValue += value;
            }
            remove
            {
                _LoadDialogTitleValue -= value;
            }
        }

        /// <summary>
        /// Asks the user to confirm losing update information; pending installs are paused while
        /// the modal prompt is open and resumed if the user declines.
        /// </summary>
        public void btnC4UActionButtonsCancel_Click(object sender, RoutedEventArgs e)
        {
            // Show MessageDialog  
            MessageDialog MsgDialog = new MessageDialog();
            MsgDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.LoseUpdatedInfo, null);
            MsgDialog.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;

            // Set before ShowDialog so that installs do not proceed while the user is deciding.
            CheckForUpdatesDataBINDER.PauseInstall = true;

            MsgDialog.ShowDialog();

            if (MsgDialog.ActionType == GlobalEnumerations.MessageActionType.Yes)
            {
                // Code to Exit the Download
                CheckForUpdatesDataBINDER.CancelCheckForUpdates();
                // CloseDialog is an event with no null check, so a host must subscribe before any
                // close path runs, or it throws.
                CloseDialog();
                MsgDialog = null;
            }
            else
            {
                // Code to Continue the Install
                CheckForUpdatesDataBINDER.PauseInstall = false;
                CheckForUpdatesDataBINDER.ProcessPendingInstalls();
            }
        }

        /// <summary>
        /// Raised to ask the host to close the updater; every close, error and finish path invokes
        /// it unguarded.
        /// </summary>
        public delegate void CloseDialogDelegate();
        public event CloseDialogDelegate CloseDialog;

        public void btnC4UActionButtonsClose_Click(object sender, RoutedEventArgs e)
        {
            // Code to Exit Check For Updates
            CloseDialog();
        }

        /// <summary>
        /// Advances the wizard; any running check is cancelled first so that only one operation is
        /// ever active.
        /// </summary>
        public void btnC4UActionButtonsContinue_Click(object sender, RoutedEventArgs e)
        {
            CheckForUpdatesDataBINDER.CancelCheckForUpdates();

            // Marks work as active so that ClosingDialog knows it has to cancel.
            CheckForUpdatesDataBINDER.CheckForUpdatesInProgress = true;

            // The binder decides which step comes next; states other than Introduction and
            // Download do nothing here.
            CurrentScreenState = CheckForUpdatesDataBINDER.GetScreenState();

            switch(CurrentScreenState)
            {
                case GlobalEnumerations.CheckForUpdatesScreenState.Introduction:
                    {
                        // Save the current cursor type to reset the cursor type once the check is complete
                        Cursor SavedCursor = Cursor;

                        // Change the cursor to let the user know the application is waiting for the check to be completed
                        Cursor = Cursors.Wait;

                        // Code to Check for the Latest Updates
                        // The application will remain in the Check() function until done
                        CheckForUpdatesDataBINDER.CheckUpdates();

                        // Reset the cursor once the initial check is completed
                        Cursor = SavedCursor;
                    }
                    break;

                case GlobalEnumerations.CheckForUpdatesScreenState.Download:
                    {
                        // Code to Begin the Download
                        // The download and install run on a worker; the bindings show their progress
                        CheckForUpdatesDataBINDER.StartDownload();
                    }
                    break;
            }
        }

        public void OnExitCheckForUpdates(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Marshals onto the dispatcher because the binder may raise this event off the UI thread;
        /// Invoke blocks the raiser until the message has been dismissed and the dialog closed.
        /// </summary>
        public void OnCheckForUpdatesError(object sender, EventArgs e)
        {
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new System.Windows.Threading.DispatcherOperationCallback(
                    delegate
                    {
                        // Code To Networking Error Messages       
                        ShowNetworkErrorMsg();
                        // Code to Exit Updater/Install Dialog      
                        CloseDialog();

                        return null;
                    }
                ),
            null);
        }

        public void OnCheckForUpdatesWebServiceError(object sender, EventArgs e)
        {
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new System.Windows.Threading.DispatcherOperationCallback(
                    delegate
                    {
                        // Code To Display WebService Error Messages
                        ShowWebServiceErrorMsg();
                        // Code to Exit Updater/Install Dialog
                        CloseDialog();

                        return null;
                    }
                ),
            null);
        }

        public void OnCheckForUpdatesInstallError(object sender, EventArgs e)
        {
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new System.Windows.Threading.DispatcherOperationCallback(
                    delegate
                    {
                        // Code To Install Error Messages
                        ShowInstallErrorMsg();
                        // Code to Exit Install Dialog
                        CloseDialog();

                        return null;
                    }
                ),
            null);
        }

        /// <summary>
        /// The restart decision has to be made before closing, because the prompt takes its owner
        /// from the main window.
        /// </summary>
        public void btnC4UActionButtonsFinish_Click(object sender, RoutedEventArgs e)
        {
            // Code to Finish and Exit 
            RestartRequired = ShowRestartUtilityMsg();

            // Close the Check for Updates Dialog and Progress windows
            CloseDialog();
        }

        public void btnC4UActionButtonsReport_Click(object sender, RoutedEventArgs e)
        {
            // Code to Show Report screen
            CheckForUpdatesDataBINDER.ShowActivityReport();
        }

        #endregion

        #region Show Standard Messages

        public void ShowNetworkErrorMsg()
        {
            // Show MessageDialog (Connection Problems)  
            MessageDialog MsgDialog = new MessageDialog();
            MsgDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.CheckUpdatesConnectionProblems, null);
            MsgDialog.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;

            MsgDialog.ShowDialog();   
        }

        public void ShowWebServiceErrorMsg()
        {
            // Show MessageDialog (Web Service Problems)  
            MessageDialog MsgDialog = new MessageDialog();
            MsgDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.CheckUpdatesWebServiceError, null);
            MsgDialog.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;

            MsgDialog.ShowDialog();
        }

        public void ShowInstallErrorMsg()
        {
            // Show MessageDialog (Install Problems)  
            MessageDialog MsgDialog = new MessageDialog();
            MsgDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.CheckUpdatesProcessError, null);
            MsgDialog.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;

            MsgDialog.ShowDialog();
        }


        /// <summary>
        /// Returns true only when a restart was needed and the user chose Yes; the binder's flag is
        /// cleared either way so that the prompt is not shown again.
        /// </summary>
        public bool ShowRestartUtilityMsg()
        {
            // Code to Restart the Utility


            // Check to see if we need to restart
            if (CheckForUpdatesDataBINDER.restartRequired)
            {
                // Do it
                MessageDialog MsgDialog = new MessageDialog();
                MsgDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.RestartApp, null); 
                MsgDialog.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;

                MsgDialog.ShowDialog();
                // Cleared before the answer is read, so declining also suppresses any later prompt
                // for this update.
                CheckForUpdatesDataBINDER.restartRequired = false;

                if (MsgDialog.ActionType == GlobalEnumerations.MessageActionType.Yes)
                {

                    NGApplicationManager.ApplicationManager.GetManager().RestartForAppComponentUpgrade();
                    MsgDialog = null;
                    return true;
                }
                else
                {
                    return false;
                }
                 
            }
            return false;
        }

        /// <summary>
        /// Called by the host when the dialog is closing; background work would otherwise go on
        /// running after the window has gone.
        /// </summary>
        public void ClosingDialog()
        {
            // Cancel the check for updates logic to free up resources (since when close is requested the logic will continue)
            if (CheckForUpdatesDataBINDER.CheckForUpdatesInProgress)
            {
                CheckForUpdatesDataBINDER.CancelCheckForUpdates();
            }
        }


        #endregion


    }
}
