/*
 * Lets the user choose how configuration is handled across a firmware update (keep it, reset it,
 * or load a file) and passes each user action to the host through events. The radio-button
 * handlers update _ConfigType and _ConfigurationFile together, then report the choice through
 * SetConfigurationType. The update, older-firmware, check and cancel buttons raise their matching
 * events. The host sets the form's state from outside: ResetFirmwareForm restores the starting
 * layout with KEEP, SetFirmwareFormForUpdate hides the body during an update,
 * DisableCurrentSettingsOption forces RESET, and UndoSelection restores an earlier choice. The
 * info icons and detail buttons open modal message dialogs owned by the main window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using NGSolutionGlobals;
using NGApplicationManager;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for UpdateFirmwareForm.xaml
    /// </summary>
    public partial class UpdateFirmwareForm : UserControl
    {
        #region Delegate Definitions
        /// <summary>
        /// SetConfigurationType carries the newly committed choice; the other delegates take no
        /// arguments, so handlers read details through the public properties.
        /// </summary>
        public delegate void SetConfigurationTypeDelegate(GlobalEnumerations.ConfigurationTypes ConfigType);
        public delegate void UpdateFirmwareDelegate();
        public delegate void SelectFirmwareDelegate();
        public delegate void CheckForUpdatesDelegate();
        public delegate void CancelFirmwareUpdateDelegate();
        #endregion

        #region Class Variables
        /// <summary>
        /// Set and read only through the Firmware property; nothing else in the form uses it.
        /// </summary>
        SelectFirmwareItem _Firmware;
        /// <summary>
        /// Path of the chosen configuration file; the KEEP and RESET handlers clear it, as does
        /// UndoSelection for those two types.
        /// </summary>
        string _ConfigurationFile = string.Empty;
        /// <summary>
        /// The committed choice, starting at KEEP; the Load handler falls back to it when the file
        /// picker returns nothing.
        /// </summary>
        GlobalEnumerations.ConfigurationTypes _ConfigType = GlobalEnumerations.ConfigurationTypes.KEEP;
        /// <summary>
        /// Stored by DisableCurrentSettingsOption and passed to the option-one message dialog as
        /// its extra argument.
        /// </summary>
        bool _IsMultipleSelection = false;
        #endregion

        #region Notifications
        /// <summary>
        /// SetConfigurationType
        /// </summary>
        public event SetConfigurationTypeDelegate SetConfigurationType;
        /// <summary>
        /// UpdateFirmware
        /// </summary>
        public event UpdateFirmwareDelegate UpdateFirmware;
        /// <summary>
        /// SelectFirmware
        /// </summary>
        public event SelectFirmwareDelegate SelectFirmware;
        /// <summary>
        /// CheckForUpdates
        /// </summary>
        public event CheckForUpdatesDelegate CheckForUpdates;
        /// <summary>
        /// CancelFirmwareUpdate
        /// </summary>
        public event CancelFirmwareUpdateDelegate CancelFirmwareUpdate;
        #endregion

        #region Constructors
        /// <summary>
        /// UpdateFirmwareForm
        /// </summary>
        public UpdateFirmwareForm()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Firmware Item
        /// </summary>
        public SelectFirmwareItem Firmware
        {
            get { return (_Firmware); }
            set { _Firmware = value; }
        }
        /// <summary>
        /// Configuration File
        /// </summary>
        public string ConfigurationFile
        {
            get { return (_ConfigurationFile); }
            set { _ConfigurationFile = value; }
        }
        #endregion
        #region Protected Routines
        #region Routed Event Triggers
        /// <summary>
        /// Builds the routed event args with the given action and raises them on this control.
        /// </summary>
        private void RaiseNGFindScannerRoutedEvent(GlobalEnumerations.FindScannerAction ScannerAction)
        {
            NGFindScannerRoutedEventArgs Args = new NGFindScannerRoutedEventArgs();
            Args.FindScannerAction = ScannerAction;
            Args.RoutedEvent = NGFindScannerRoutedEvents.NGFindScannerRoutedEvent;
            RaiseEvent(Args);
        }
        #endregion
        #endregion

        #region Public Routines
        /// <summary>
        /// Open Configuration File
        /// </summary>
        /// <returns>File Name in Configuration File Properties</returns>
        public string OpenConfigurationFile()
        {
            string[] Files = null;

            // The starting folder and the filter for the file dialog both come from the
            // application's setting nodes.
            Files = NGCommonDialogs.OpenConfiguration(NGApplicationManager.ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/configuration/location"), NGApplicationManager.ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/configuration/filter"), false);
            // A null array and an empty array both mean no file was chosen and give null;
            // otherwise the first entry is returned, so callers only test for null.
            if (Files == null)
            {
                return (null);
            }
            else if (Files.Length > 0)
            {
                return (Files[0]);
            }
            return (null);
        }
        /// <summary>
        /// Reset Firmware Form
        /// </summary>
        public void ResetFirmwareForm()
        {
            // Restores the starting layout: update enabled, cancel hidden, path text cleared, KEEP
            // enabled and selected, and the body and release notes shown.
            btnUpdateFirmware.IsEnabled = true;
            btnCancel.Visibility = Visibility.Hidden;
            btnCancel.IsEnabled = true;
            tbkFilePath.Text = "";
            rbUpFirmScanSetKeep.IsEnabled = true;
            rbUpFirmScanSetKeep.IsChecked = true;
            // Set directly because assigning IsChecked does not raise the Click handlers that
            // normally keep this field in step.
            _ConfigType = GlobalEnumerations.ConfigurationTypes.KEEP;

            gdUpdateFirmwareFormBody.Visibility = Visibility.Visible;
            tbkReleaseNotesHeader.Visibility = Visibility.Visible;
            txtNotes.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// SetFirmwareFormForUpdate
        /// </summary>
        public void SetFirmwareFormForUpdate()
        {
            // Performs the same hiding as the non-RESET branch of btnUpdateFirmware_Click, for
            // when the host starts the update itself.
            tbkReleaseNotesHeader.Visibility = Visibility.Collapsed;
            txtNotes.Visibility = Visibility.Collapsed;
            btnUpdateFirmware.IsEnabled = false;
            gdUpdateFirmwareFormBody.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// DisableCurrentSettingsOption
        /// </summary>
        public void DisableCurrentSettingsOption(bool IsMultiple)
        {
            // KEEP is disabled and RESET is forced; _ConfigType is assigned by hand because
            // setting IsChecked raises no Click.
            _IsMultipleSelection = IsMultiple;
            rbUpFirmScanSetKeep.IsEnabled = false;
            rbUpFirmScanSetReset.IsChecked = true;
            _ConfigType = GlobalEnumerations.ConfigurationTypes.RESET;
        }
        /// <summary>
        /// Undo Selection if Cancel was chosen
        /// </summary>
        public void UndoSelection(GlobalEnumerations.ConfigurationTypes ConfigType, string configfile)
        {
            // Any type other than KEEP or RESET is treated as LOAD; for example
            // UndoSelection(LOAD, path) checks Load and restores path as the file.
            if (ConfigType == GlobalEnumerations.ConfigurationTypes.KEEP)
            {
                rbUpFirmScanSetKeep.IsChecked = true;
                _ConfigurationFile = string.Empty;
            }
            else if (ConfigType == GlobalEnumerations.ConfigurationTypes.RESET)
            {
                rbUpFirmScanSetReset.IsChecked = true;
                _ConfigurationFile = string.Empty;
            }
            else
            {
                rbUpFirmScanSetLoad.IsChecked = true;
                _ConfigurationFile = configfile;
            }
            // The restored choice becomes the committed one; the path block's visibility is left
            // as it was.
            _ConfigType = ConfigType;
            // For KEEP and RESET this empties the path text, because the field was cleared above.
            tbkFilePath.Text = _ConfigurationFile;
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Each radio handler commits _ConfigType and _ConfigurationFile before notifying the host,
        /// so the state is already current when the host reads it.
        /// </summary>
        private void rbUpFirmScanSetKeep_Click(object sender, RoutedEventArgs e)
        {
            _ConfigurationFile = string.Empty;
            _ConfigType = GlobalEnumerations.ConfigurationTypes.KEEP;
            // Hidden because only LOAD has a file to show.
            tbkFilePath.Visibility = Visibility.Collapsed;
            SetConfigurationType(GlobalEnumerations.ConfigurationTypes.KEEP);
        }

        private void rbUpFirmScanSetReset_Click(object sender, RoutedEventArgs e)
        {
            _ConfigurationFile = string.Empty;
            _ConfigType = GlobalEnumerations.ConfigurationTypes.RESET;
            tbkFilePath.Visibility = Visibility.Collapsed;
            SetConfigurationType(GlobalEnumerations.ConfigurationTypes.RESET);
        }

        private void rbUpFirmScanSetLoad_Click(object sender, RoutedEventArgs e)
        {
            // The picker opens on every Load click, and LOAD is committed only when a file comes
            // back.
            string Filename = OpenConfigurationFile();
            if (Filename != null)
            {
                _ConfigurationFile = Filename;
                tbkFilePath.Text = Filename;
                tbkFilePath.Visibility = Visibility.Visible;
                _ConfigType = GlobalEnumerations.ConfigurationTypes.LOAD;
                SetConfigurationType(GlobalEnumerations.ConfigurationTypes.LOAD);
            }
            else
            {
                // A cancelled picker keeps the committed choice. LOAD keeps its earlier file and
                // its button, which the click has already checked; for KEEP the handler is called
                // by hand because setting IsChecked does not raise Click.
                if (_ConfigType == GlobalEnumerations.ConfigurationTypes.KEEP)
                {
                    rbUpFirmScanSetKeep.IsChecked = true;
                    rbUpFirmScanSetKeep_Click(sender, e);
                }
                else if (_ConfigType == GlobalEnumerations.ConfigurationTypes.RESET)
                {
                    // RESET's button is checked again and nothing else changes, so the host gets
                    // no new notification.
                    rbUpFirmScanSetReset.IsChecked = true;
                }
            }
        }

        private void btnUpdateFirmware_Click(object sender, RoutedEventArgs e)
        {
            // With RESET checked, the layout is left as it is and only the event is raised;
            // otherwise the body and notes are hidden and the button is disabled first, as in
            // SetFirmwareFormForUpdate.
            if (rbUpFirmScanSetReset.IsChecked == true)
            {
                UpdateFirmware();
            }
            else
            {
                tbkReleaseNotesHeader.Visibility = Visibility.Collapsed;
                txtNotes.Visibility = Visibility.Collapsed;
                btnUpdateFirmware.IsEnabled = false;
                gdUpdateFirmwareFormBody.Visibility = Visibility.Hidden;
                UpdateFirmware();
            }
        }

        private void btnOlderFirmware_Click(object sender, RoutedEventArgs e)
        {
            // Passes the request to the host, which handles the choice of firmware.
            SelectFirmware();
        }

        private void btnCheckForUpdates_Click(object sender, RoutedEventArgs e)
        {
            // Passes the request to the host through the CheckForUpdates event.
            CheckForUpdates();
        }

        private void bbtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Passes the cancel to the host through the CancelFirmwareUpdate event.
            CancelFirmwareUpdate();
        }

        private void btnContinue_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnDetails_Click(object sender, RoutedEventArgs e)
        {
            // The details button and the reboot icon open the same dialog.
            ShowFirmwareDetailMessage();
        }
        private void imgRebootMessageIcon_Click(object sender, MouseButtonEventArgs e)
        {
            ShowFirmwareDetailMessage();
        }
        private void imgOption1MessageIcon_Click(object sender, MouseButtonEventArgs e)
        {
            // The option-one icon and the firmware-details button open the same dialog.
            ShowFirmwareOptionOneMessage();
        }
        private void btnFWDetails_Click(object sender, RoutedEventArgs e)
        {
            ShowFirmwareOptionOneMessage();
        }
        private void ShowFirmwareDetailMessage()
        {
            // Shown modally with the main window as owner; ShowDialog blocks until the user closes
            // it.
            MessageDialog md = new MessageDialog();
            md.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FW_UPDATE_INFO_MSG_02_20128433337E, null);
            md.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;
            md.ShowDialog();
            md = null;
        }
        private void ShowFirmwareOptionOneMessage()
        {
            MessageDialog md = new MessageDialog();
            // The multiple-selection flag is the dialog's extra argument here, where the detail
            // message passes null.
            md.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FW_UPDATE_INFO_MSG_03_20132153E, _IsMultipleSelection);
            md.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;
            md.ShowDialog();
            md = null;
        }
        #endregion
    }
}
