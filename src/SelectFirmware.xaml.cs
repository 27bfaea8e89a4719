/*
 * A WPF user control that lists a scanner plug-in's firmware versions as radio buttons so the user
 * can choose one to install. LoadData walks the version list in order and tags each offered entry
 * as current, newer, older or custom, placing a header before the older ones. Checking a button
 * fills one shared SelectFirmwareItem, locating the version by the button's TabIndex. Select reads
 * the checked button's tag, asks for confirmation on downgrades and on custom firmware, raises
 * SelectFirmwareVersion with that item and then CloseDialog. The displayed release notes can also
 * be saved to a text file.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for SelectFirmware.xaml
    /// </summary>
    public partial class SelectFirmware : UserControl
    {
        private RSMScanner _Scanner;
        private ScannerPlugIn _ScannerPlugIn;
        private string DialogTitle = "Upgrade firmware";
        /// <summary>
        /// One instance is reused: every checked button overwrites its fields, and this same object
        /// is passed to SelectFirmwareVersion.
        /// </summary>
        private SelectFirmwareItem _Item = new SelectFirmwareItem();

        private string strFirmwareName = string.Empty;
        private string strFirmwareUri = string.Empty;

        public delegate void LoadDialogTitleValueDelegate(string TitleValue);
        /// <summary>
        /// None of these events gets a default handler and each is raised without a null check, so
        /// a host must subscribe before the control loads or the user acts.
        /// </summary>
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;
        public delegate void CloseDialogDelegate();
        public event CloseDialogDelegate CloseDialog;
        public delegate void SelectFirmwareVersionDelegate(SelectFirmwareItem FirmwareItem);
        public event SelectFirmwareVersionDelegate SelectFirmwareVersion;

        public SelectFirmware()
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            this.GenerateEventHandlers();
        }

        /// <summary>
        /// LoadData reads both the scanner and the plug-in, so this constructor must be used before
        /// LoadData; the parameterless one leaves both null.
        /// </summary>
        public SelectFirmware(RSMScanner scanner, ScannerPlugIn plugin)
        {
            this._Scanner = scanner;
            this._ScannerPlugIn = plugin;
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            this.GenerateEventHandlers();
        }

        private void GenerateEventHandlers() 
        {
            this.Loaded += new RoutedEventHandler(SelectFirmware_Loaded);
        }

        private void SelectFirmware_Loaded(object sender, RoutedEventArgs e)
        {
            this.LoadDialogTitleValue(DialogTitle);   
        }

        /// <summary>
        /// Adds one radio button per version whose download capability is Optional or DesktopOnly.
        /// Entries after the installed version are tagged older, whether or not that version is
        /// listed; an older-versions header follows it when it is listed.
        /// </summary>
        public void LoadData()
        {
            RadioButton rbItem = null;
            // Becomes true once the loop has passed the installed version. Every entry after that
            // is treated as older firmware.
            bool boolVisitedSelected = false;
            // Counts every entry in the list, offered or not, and becomes the button's TabIndex.
            // GetPlugInVersion walks the same order to find the version again.
            int intVisitedIndex = 0;

            foreach (ScannerPlugInVersion scannerpluginversion in _ScannerPlugIn.ScannerPlugInVersionList.Values)
            {
                if (scannerpluginversion.FirmwareDownloadCapability == GlobalEnumerations.FirmwareDownloadCapabilities.Optional ||
                    scannerpluginversion.FirmwareDownloadCapability == GlobalEnumerations.FirmwareDownloadCapabilities.DesktopOnly)
                {
                    //Create Radio Button
                    rbItem = new RadioButton();
                    // The handler is attached before the first button is checked, so checking it
                    // runs RBItem_Click at once. At that point _Item gets the content without the
                    // custom or installed-version text appended later in this loop.
                    rbItem.Checked += new RoutedEventHandler(RBItem_Click);
                    rbItem.Content = scannerpluginversion.FirmwareDisplayName;
                    if (scannerpluginversion.Type == GlobalEnumerations.NGPluginTypes.Beta)
                    {
                        rbItem.Content += " " + tbkBetaLabel.Text;
                    }
                    // Tooltips are disabled just below, so the flash file path stored here acts
                    // only as storage that RBItem_Click reads back as FirmwareUri.
                    rbItem.ToolTip = scannerpluginversion.FilePaths[GlobalEnumerations.ScannerPluginFileTypes.Flash];
                    rbItem.FocusVisualStyle = null;
                    rbItem.TabIndex = intVisitedIndex;
                    ToolTipService.SetIsEnabled(rbItem, false);

                    this.spFWVersion.Children.Add(rbItem);
                    // Only the first listed version starts checked with its release notes shown.
                    if (this.spFWVersion.Children.Count == 1)
                    {
                        rbItem.Margin = new Thickness(4,6,0,2);
                        rbItem.IsChecked = true;
                        // The notes start with the first offered version's notes and follow each
                        // later check.
                        this.txtNotes.Text = scannerpluginversion.ReleaseNotes;
                    }
                    else
                    {
                        rbItem.Margin = new Thickness(4,2,0,2);
                    }

                    if (scannerpluginversion.Type == GlobalEnumerations.NGPluginTypes.Custom)
                    {
                        rbItem.Content += " (" + tbkCustomLabel.Text + " : " + scannerpluginversion.FullName + ")";
                        rbItem.Foreground = Brushes.YellowGreen;
                    }

                    // Tags after the installed version mark older firmware. Btn Select checks them
                    // to decide whether to ask for downgrade confirmation.
                    if (boolVisitedSelected)
                    {
                        if (scannerpluginversion.Type == GlobalEnumerations.NGPluginTypes.Custom)
                        {
                            rbItem.Tag = "CUSTOM-OLDFIRMWARE";
                        }
                        else
                        {
                            rbItem.Foreground = Brushes.SlateGray;
                            rbItem.Tag = "OLDFIRMWARE";
                        }
                        boolVisitedSelected = true;
                    }
                    else if (scannerpluginversion.Type == GlobalEnumerations.NGPluginTypes.Custom)
                    {
                        rbItem.Tag = "CUSTOM-NEWFIRMWARE";
                    }
                    else
                    {
                        rbItem.Tag = "NEWFIRMWARE";
                    }

                    // The installed version overrides the tag and colour set above, so it is never
                    // treated as old or custom when selected.
                    if (this._Scanner.PlugIn == scannerpluginversion)
                    {
                        rbItem.Content += " " + tbkCurrentlyInstalled.Text;
                        rbItem.Foreground = Brushes.DodgerBlue;
                        rbItem.Tag = "CURRENTFIRMWARE";
                        boolVisitedSelected = true;
                        // The comparison uses the whole list, not only offered entries. With 4
                        // versions and the installed one at position 1, 1 ≠ 3 adds the header even
                        // if no later entry is offered.
                        if (intVisitedIndex != this._ScannerPlugIn.ScannerPlugInVersionList.Count - 1)
                        {
                            this.spFWVersion.Children.Add(this.CreateOldFirmwareHeader());   
                        }
                    }
                    rbItem = null;
                }
                else if (this._Scanner.PlugIn == scannerpluginversion)
                {
                    // An installed version that is not offered for download is passed all the
                    // same, so the versions after it still count as older firmware.
                    boolVisitedSelected = true;
                }
                // Advanced for skipped entries too, which keeps TabIndex aligned with list
                // positions.
                intVisitedIndex++;
            }
        }

        /// <summary>
        /// Builds the bold heading placed between the installed version and the older ones, using
        /// the text of tbkNotRecommended.
        /// </summary>
        private TextBlock CreateOldFirmwareHeader()
        {
            TextBlock tbkControl = new TextBlock() 
            { 
                Text = this.tbkNotRecommended.Text,
                TextWrapping = TextWrapping.Wrap,
                MaxWidth = 190,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                FontWeight = FontWeights.Bold,
                Margin = new Thickness(4,6,0,4)
            };
            return tbkControl;
        }

        private void RBItem_Click(object sender, RoutedEventArgs e)
        {
            // Content is the full display text, including any beta, custom or installed-version
            // suffix present when the handler runs.
            this._Item.Firmware = (sender as RadioButton).Content.ToString();
            this._Item.FirmwareUri = (sender as RadioButton).ToolTip.ToString();
            // TabIndex holds the version's position in the list, so the lookup is positional.
            this._Item.PlugInVersion = this.GetPlugInVersion((sender as RadioButton).TabIndex);
            this.txtNotes.Text = this._Item.PlugInVersion.ReleaseNotes;
        }

        /// <summary>
        /// Returns the version at the given zero-based position in the Values enumeration order, or
        /// null if the index is past the end.
        /// </summary>
        private ScannerPlugInVersion GetPlugInVersion(int index)
        {
            int intVisitedIndex = 0;
            foreach (var scannerpluginversion in _ScannerPlugIn.ScannerPlugInVersionList.Values)
            {
                if (intVisitedIndex == index)
                {
                    return scannerpluginversion;
                }
                intVisitedIndex++;
            }
            return null;
        }

        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            // Children also include the older-firmware header TextBlock, which the type-name check
            // skips.
            for (int i = 0; i < this.spFWVersion.Children.Count; i++)
            {
                if (this.spFWVersion.Children[i].GetType().ToString().EndsWith("RadioButton"))
                {
                    if ((this.spFWVersion.Children[i] as RadioButton).IsChecked == true)
                    {
                        if ((this.spFWVersion.Children[i] as RadioButton).Tag.ToString().Equals("OLDFIRMWARE") ||
                            (this.spFWVersion.Children[i] as RadioButton).Tag.ToString().Equals("CUSTOM-OLDFIRMWARE"))
                        {
                            if (this.Downgrade())
                            {
                                // The extra custom-firmware prompt appears only when the installed
                                // plug-in's type is Good. Otherwise a confirmed downgrade selects
                                // directly.
                                if (this._Scanner.PlugIn.Type == GlobalEnumerations.NGPluginTypes.Good && 
                                    (this.spFWVersion.Children[i] as RadioButton).Tag.ToString().Equals("CUSTOM-OLDFIRMWARE"))
                                {
                                    if (this.LoadCustom())
                                    {
                                        this.SelectFirmwareVersion(this._Item);    
                                    }
                                }
                                else
                                {
                                    this.SelectFirmwareVersion(this._Item);
                                }
                            }
                        }
                        else if ((this.spFWVersion.Children[i] as RadioButton).Tag.ToString().Equals("CUSTOM-NEWFIRMWARE"))
                        {
                            // The && means LoadCustom is prompted only when the installed type is
                            // Good. For any other installed type, custom firmware is never
                            // selected, though the dialog still closes.
                            if (this._Scanner.PlugIn.Type == GlobalEnumerations.NGPluginTypes.Good && this.LoadCustom())
                            {
                                this.SelectFirmwareVersion(this._Item);
                            }
                        }
                        else
                        {
                            // NEWFIRMWARE and CURRENTFIRMWARE entries are selected without a
                            // prompt.
                            this.SelectFirmwareVersion(this._Item);
                        }

                        // CloseDialog is raised whether or not a selection went through; for
                        // example, declining the downgrade prompt still closes.
                        this.CloseDialog();
                    }
                }
            }
        }

        /// <summary>
        /// True only when the user answers Yes; any other answer counts as refusal.
        /// </summary>
        private bool Downgrade()
        {
            MessageDialog MsgDialog = new MessageDialog();
            MsgDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.Downgrade);
            MsgDialog.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;
            MsgDialog.ShowDialog();
            if (MsgDialog.ActionType == GlobalEnumerations.MessageActionType.Yes)
            {
                return true;
            }
            return false;
        }
        
        private bool LoadCustom()
        {
            MessageDialog MsgDialog = new MessageDialog();
            MsgDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.CustomFW);
            MsgDialog.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;
            MsgDialog.ShowDialog();
            if (MsgDialog.ActionType == GlobalEnumerations.MessageActionType.Yes)
            {
                return true;
            }
            return false;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.CloseDialog();
        }

        private void SaveToFile_Click(object sender, RoutedEventArgs e)
        {
            // The suggested name gets the configured extension appended in SaveToFile.
            this.SaveToFile("ReleaseNotes", txtNotes.Text);
        }

        private void SaveToFile(string filename, string content)
        {
            String strFilename = string.Empty;
            GlobalEnumerations.IOReturnCodes intFileSaved = GlobalEnumerations.IOReturnCodes.Successfull;

            // The save dialog is seeded with the configured folder, the default name plus
            // extension, the extension and the file filter. A null result skips writing.
            strFilename = NGCommonDialogs.SaveTexFile(NGApplicationManager.ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/miscellaneous/location"), filename + NGApplicationManager.ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/miscellaneous/extension"), NGApplicationManager.ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/miscellaneous/extension"), NGApplicationManager.ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/miscellaneous/filter"));
            if (strFilename != null)
            {
                intFileSaved = NGApplicationManager.ApplicationManager.GetManager().SaveAsTextFile(strFilename, content);
                if (intFileSaved != GlobalEnumerations.IOReturnCodes.Successfull)
                {
                    this.ShowFileIOError(intFileSaved);
                }
            }
        }

        private void ShowFileIOError(GlobalEnumerations.IOReturnCodes ErrorCode)
        {
            MessageDialog Message = new MessageDialog();

            switch (ErrorCode)
            {
                case GlobalEnumerations.IOReturnCodes.AccessError:
                    Message.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FileAccessError, GlobalEnumerations.IOCategory.Save);
                    break;
                case GlobalEnumerations.IOReturnCodes.NotFound:
                    Message.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FileNotFound, GlobalEnumerations.IOCategory.Save);
                    break;
                case GlobalEnumerations.IOReturnCodes.AlreadyExists:
                    Message.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FileAlreadyExists, GlobalEnumerations.IOCategory.Save);
                    break;
                case GlobalEnumerations.IOReturnCodes.PathNotFound:
                    Message.SetMessageDialogType(GlobalEnumerations.MessageDialogType.WarningInvalidPath, GlobalEnumerations.IOCategory.Save);
                    break;
                case GlobalEnumerations.IOReturnCodes.File_InvalidName:
                    Message.SetMessageDialogType(GlobalEnumerations.MessageDialogType.WarningInvalidFileName, GlobalEnumerations.IOCategory.Save);
                    break;
                case GlobalEnumerations.IOReturnCodes.Error:
                    Message.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FileError, GlobalEnumerations.IOCategory.Save);
                    break;
                case GlobalEnumerations.IOReturnCodes.SaveError:
                    Message.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FileSaveError, GlobalEnumerations.IOCategory.Save);
                    break;
                // Codes without a mapping, including Successfull, show no message.
                default:
                    Message = null;
                    return;
            }
            // Owned by the main window so the modal message stays on top of it.
            Message.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;
            Message.ShowDialog();
            Message = null;
        }

    }
}
