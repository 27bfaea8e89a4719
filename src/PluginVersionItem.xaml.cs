/*
 * Displays one firmware version as a button and reports the user's choice through PluginSelected.
 * The version's state at construction sets the look: an unavailable version gets a red border, a
 * disabled button and a visible check-for-updates button, and the latest version that is not
 * connected shows an up arrow. Clicking that latest version first asks for confirmation. The
 * updates button opens a modal check dialog before raising a global action routed event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using NGSolutionGlobals;
using NGApplicationManager;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for PluginVersionItem.xaml
    /// </summary>
    public partial class PluginVersionItem : UserControl
    {
        #region member variables
        private ScannerPlugInVersion _PluginVersionObject;
        #endregion  

        #region delegates & events
        public delegate void PluginSelectedDelegate(ScannerPlugInVersion SelectedItem);
        public event PluginSelectedDelegate PluginSelected; 
        #endregion

        #region public methods
        public PluginVersionItem()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The version is stored before InitializeComponent, and UpdateControl runs after it,
        /// because UpdateControl reads both the version and the named elements; the parameterless
        /// constructor does neither.
        /// </summary>
        public PluginVersionItem(ScannerPlugInVersion pluginVersion)
        {
            _PluginVersionObject = pluginVersion;

            this.InitializeComponent();            

            this.UpdateControl();
        }

        private void UpdateControl()
        {
            txtPluginVersion.Text = _PluginVersionObject.FirmwareDisplayName;
            // The tooltip repeats the name only when the text is trimmed, measured with the main
            // window's font family.
            if (UIUtility.IsTextTrimmed(this.txtPluginVersion, (ApplicationManager.GetManager().MainWindowObject as Window).FontFamily))
            {
                this.btnPluginVersion.ToolTip = _PluginVersionObject.FirmwareDisplayName;
            }

            if (_PluginVersionObject.IsAvailable == false)
            {
                this.btnPluginVersion.BorderBrush = Brushes.Red;
                this.btnPluginVersion.IsEnabled = false;
                this.btnCheckForPluginVersionUpdates.Visibility = Visibility.Visible;
            }
            if (_PluginVersionObject.IsLatest && !_PluginVersionObject.IsConnected)
            {
                this.pthUpArrow.Visibility = System.Windows.Visibility.Visible;
            }
        }

        #region public Properties
        public ScannerPlugInVersion PluginVersionObject
        {
            get { return _PluginVersionObject; }
            // The setter does not call UpdateControl, so the button keeps the look of the version
            // given to the constructor.
            set { _PluginVersionObject = value; }
        } 
        #endregion
        #endregion
        #region event handlers
        private void btnPluginVersion_Click(object sender, RoutedEventArgs e)
        {
            // An unavailable version does nothing here; UpdateControl also disables the button for
            // it.
            if (_PluginVersionObject.IsAvailable)
            {
                if (_PluginVersionObject.IsLatest && !_PluginVersionObject.IsConnected)
                {
                    MessageDialog messageDialog = new MessageDialog();
                    messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.QuestionLatestFirmwareVersionSave, _PluginVersionObject.CompatiblePluginState);
                    messageDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                    messageDialog.ShowDialog();
                    //check action type
                    if (messageDialog.ActionType == GlobalEnumerations.MessageActionType.No)
                    {
                        // Only an explicit No cancels; any other action type goes on to raise
                        // PluginSelected.
                        return;
                    }
                    messageDialog = null;
                }
                this.PluginSelected(this._PluginVersionObject);
            }
        } 

        private void btnCheckForPluginVersionUpdates_Click(object sender, RoutedEventArgs e)
        {
            this.CheckForUpdates();
            // ShowDialog in CheckForUpdates blocks, so this routed event is raised only after the
            // update dialog closes.
            this.RaiseNGActionRoutedEvent(GlobalEnumerations.GlobalActions.CheckForUpdates);
        }

        private void CheckForUpdates()
        {
            ConfigPopupDialog configPopupDialog = new ConfigPopupDialog();
            // The dialog receives this exact version object along with the PluginVersion update
            // type.
            CheckForUpdatesInfo updateInfo = new CheckForUpdatesInfo();
            updateInfo.UpdateType = GlobalEnumerations.CheckForUpdatesType.PluginVersion;
            updateInfo.PluginVersion = _PluginVersionObject;
            //init dialog type
            configPopupDialog.SetDialogDisplayType(GlobalEnumerations.LoadDialogType.CheckForUpdate, updateInfo);
            configPopupDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            //display dialog
            configPopupDialog.ShowDialog();

            configPopupDialog = null;
        }
        #endregion

        /// <summary>
        /// Raised from this element, so handlers on the route of NGActionRoutedEvent receive the
        /// given global action.
        /// </summary>
        private void RaiseNGActionRoutedEvent(GlobalEnumerations.GlobalActions GlobalAction)
        {
            NGGlobalActionsRoutedEventArgs args = new NGGlobalActionsRoutedEventArgs();
            args.ConfigMenuAction = GlobalAction;
            args.RoutedEvent = NGGlobalActionsRoutedEvents.NGActionRoutedEvent;
            this.RaiseEvent(args);
        }

    }
}
