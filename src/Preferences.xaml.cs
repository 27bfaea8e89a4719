/*
 * A WPF user control that edits the application preferences held in the ApplicationManager's
 * resources. LoadPreferencesContent builds the master-detail editor from the first preference
 * group. Each edit arrives as a routed event: its args are kept as a backup, the new value is
 * written to the live preference dictionary, and Apply is enabled. SaveChanges persists the
 * preferences and drops the backup, while UndoChanges writes each backed-up PreviousValue back.
 * Apply's enabled state is the only pending-changes flag, and Cancel uses it to decide whether to
 * prompt before raising a Done dialog event to the host.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;
using NGApplicationManager;
using NGCompositeControls;
using NGScannerCommunication;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for Preferences.xaml
    /// </summary>
    public partial class Preferences : UserControl
    {
        public delegate void LoadDialogTitleValueDelegate(string TitleValue);
        /// <summary>
        /// Raised once the control has loaded, carrying the title text so the host can show it.
        /// </summary>
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;

        private NGDOMParser _PreferencesDOM;
        /// <summary>
        /// Keyed by ParamID and holding only the first change seen for each parameter since the
        /// last successful save, so its PreviousValue is the value from before editing began.
        /// </summary>
        private Dictionary<string, NGDynamicRoutedEventArgs> _PreferencesBackup = new Dictionary<string, NGDynamicRoutedEventArgs>();

        public Preferences()
        {
            this.InitializeComponent();
            // The empty handler lets Preferences_Loaded raise the event without a null check when
            // no host has subscribed.
            this.LoadDialogTitleValue += delegate(string TitleValue) { };

            // Insert code required on object creation below this point.
            this.GenerateEventHandlers();
        }

        private void GenerateEventHandlers()
        {
            // AddHandler receives PrimaryRoutedEvent when child editors inside this control raise
            // it.
            this.AddHandler(MasterDynamicEvents.PrimaryRoutedEvent, new RoutedEventHandler(MasterDynamicEventsPrimaryRoutedEvent));
            this.Loaded += new RoutedEventHandler(Preferences_Loaded);
        }

        private void Preferences_Loaded(object sender, RoutedEventArgs e)
        {
            this.LoadDialogTitleValue(this.tbkMessageTitle.Text);
        }

        private void MasterDynamicEventsPrimaryRoutedEvent(object sender, RoutedEventArgs args)
        {
            ApplicationManager AppMgr = ApplicationManager.GetManager();

            // backup changes
            // This entire dictionary will need to be cleared when the changes are saved.
            if (!this._PreferencesBackup.ContainsKey((args as NGDynamicRoutedEventArgs).ParamID))
            {
                // Later edits of the same parameter are not stored. For example, edits 5→7 and
                // then 7→9 keep PreviousValue 5, so undo returns to 5.
                this._PreferencesBackup.Add((args as NGDynamicRoutedEventArgs).ParamID, (args as NGDynamicRoutedEventArgs));
            }

            // update local parameters
            if (AppMgr.Resources.PreferencesDictionary.ContainsKey((args as NGDynamicRoutedEventArgs).ParamID))
            {
                 // A parameter missing from the dictionary is not applied, but it is still backed
                 // up above and still enables Apply below.
                 AppMgr.Resources.PreferencesDictionary[(args as NGDynamicRoutedEventArgs).ParamID].SetCurrentValue((args as NGDynamicRoutedEventArgs).NewValue);
            }

            // enable changes button
            this.btnApply.IsEnabled = true;
        }

        /// <summary>
        /// Persists preferences, empties the backup and disables Apply, which also clears
        /// IsModified. Returns false, keeping the backup and Apply, when saving failed.
        /// </summary>
        public bool SaveChanges()
        {
            ApplicationManager AppMgr = ApplicationManager.GetManager();

            // save changes
            if (!AppMgr.Resources.PreferencesSave())
            {
                // Returning before the clear keeps the backup, so UndoChanges can still restore
                // values after a failed save.
                return false;
            }

            // reset backup because changes have been saved
            this._PreferencesBackup.Clear();

            // turn off Save Changes button
            this.btnApply.IsEnabled = false;

            // return success or failure
            return true;
        }

        /// <summary>
        /// Restores only the live dictionary. It does not persist, clear the backup or disable
        /// Apply, so the caller decides what happens next.
        /// </summary>
        public void UndoChanges()
        {
            ApplicationManager AppMgr = ApplicationManager.GetManager();
            foreach (NGDynamicRoutedEventArgs Args in this._PreferencesBackup.Values)
            {
                if (AppMgr.Resources.PreferencesDictionary.ContainsKey(Args.ParamID))
                {
                    AppMgr.Resources.PreferencesDictionary[(Args.ParamID)].SetCurrentValue(Args.PreviousValue);
                }
            }
        }

        private void PositionMasterDetailControl()
        {
            // initial control layouts
            this.ucNGMasterDetail.SetTopLeftMargin(10, 10);
            this.ucNGMasterDetail.SetLeftColumnWidth(180);
            this.ucNGMasterDetail.SetBottomPageFillerHeight(300);
            this.ucNGMasterDetail.SetVerticalLineVisibility(Visibility.Hidden);
        }

        public void LoadPreferencesContent()
        {
            ApplicationManager AppMgr = ApplicationManager.GetManager();
            this._PreferencesDOM = new NGDOMParser();
            // Expects Preferences to have at least one entry whose Item is a ParameterGroup. The
            // master-detail control is passed by ref, so the parser may replace the field.
            this._PreferencesDOM.DOMParser((AppMgr.Resources.Preferences[0].Item as ParameterGroup).Items, ref this.ucNGMasterDetail);
            // Layout is applied after parsing, once the parser has filled the control.
            this.PositionMasterDetailControl();
        }

        public string GetDialogTitle()
        {
            return this.tbkMessageTitle.Text;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Pending edits exist exactly when Apply is enabled.
            if (btnApply.IsEnabled)
            {
                MessageDialog MsgDialog = new MessageDialog();
                MsgDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.UnsavedPrefs);
                MsgDialog.Owner = ApplicationManager.GetManager().MainWindowObject as System.Windows.Window;
                MsgDialog.ShowDialog();
                if (MsgDialog.ActionType == GlobalEnumerations.MessageActionType.Yes)
                {
                    // If saving fails, no Done event is raised, so the dialog stays open with the
                    // edits and backup intact.
                    if (this.SaveChanges())
                    {
                        this.RaiseNGDialogRoutedEvent(new NGDialogsRoutedEventSource(GlobalEnumerations.LoadDialogType.Preferences, GlobalEnumerations.ConfigDialogAction.Done));
                    }
                }
                else if (MsgDialog.ActionType == GlobalEnumerations.MessageActionType.No)
                {
                    this.UndoChanges();
                    this.RaiseNGDialogRoutedEvent(new NGDialogsRoutedEventSource(GlobalEnumerations.LoadDialogType.Preferences, GlobalEnumerations.ConfigDialogAction.Done));
                }
                else
                {
                    // Any answer other than Yes or No leaves the dialog open and the edits
                    // pending.
                    return;
                }
            }
            else
            {
                this.RaiseNGDialogRoutedEvent(new NGDialogsRoutedEventSource(GlobalEnumerations.LoadDialogType.Preferences, GlobalEnumerations.ConfigDialogAction.Done));
            }
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            MessageDialog MsgDialog = new MessageDialog();
            MsgDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.ResetPrefs);
            MsgDialog.Owner = ApplicationManager.GetManager().MainWindowObject as System.Windows.Window;
            MsgDialog.ShowDialog();
            if (MsgDialog.ActionType == GlobalEnumerations.MessageActionType.Yes)
            {
                // Apply is enabled directly, so the reset counts as a pending change whatever the
                // parser raises while resetting.
                this._PreferencesDOM.ResetToDefaults();
                this.btnApply.IsEnabled = true;
            }
        }

        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            // The result is ignored here. A failed save simply leaves Apply enabled.
            this.SaveChanges();
        }

        private void RaiseNGDialogRoutedEvent(NGDialogsRoutedEventSource EventSource)
        {
            NGDialogsRoutedEventArgs e = new NGDialogsRoutedEventArgs();
            e.NGDialogReturnObject = EventSource;
            e.RoutedEvent = NGDialogsRoutedEvents.NGDialogsRoutedEvent;
            // The host receives Done through this event and decides how to close the dialog.
            this.RaiseEvent(e);
        }

        #region Public Properties
        // IsModified tells if there are any pending prefs to be saved
        public bool IsModified
        {
            // Apply's enabled state is the only pending-changes flag: edits and Reset set it, and
            // only a successful save clears it.
            get { return btnApply.IsEnabled; }
        }

        #endregion
    }
}
