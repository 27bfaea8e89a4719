/*
 * Hosts one child dialog control at a time in gdChildContainer, chosen from a LoadDialogType
 * passed to SetDialogDisplayType, SetReportDialogDisplayType or LoadPrefixSuffixDialog. Each setup
 * call saves the current help-tab screen state, and the Closing handler puts it back. Children
 * report back through delegates wired at setup or through two routed events caught on the window.
 * Results land in ReturnDataObject or DataObject for the opener to read after close, or are
 * re-raised through public events. Find-scanner, SPCI and firmware flows swap controls inside the
 * window, and closes from the button, Escape or Alt+F4 pass through CloseThisDialog, which may
 * prompt and refuse.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Documents;
using NGSolutionGlobals;
using NGApplicationManager;
using NGScannerCommunication;
using System.Windows.Controls;
using System.Windows.Markup;
using NGHelp;

namespace NGDialogs
{
    public partial class ConfigPopupDialog : Window
    {
        /// <summary>
        /// Set only for the CheckForUpdates type, so the Closing handler can call ClosingDialog on
        /// the same instance that was shown.
        /// </summary>
        private CheckForUpdates ChkUpdatesDlg;
        /// <summary>
        /// Raised from OnDialogAction when a ModifyDataRuleType child returns a rule, so the opener
        /// of this window can add it.
        /// </summary>
        public delegate void AddRuleFromLibaryDelegate(ADFRule RuleToAdd);
        public event AddRuleFromLibaryDelegate AddRuleFromLibary;
        /// <summary>
        /// Raised from OnDialogAction for the Save and TempSave actions of a ModifyDataActionType
        /// child.
        /// </summary>
        public delegate void AddActionFromLibaryDelegate(ADFAction ActionToAdd);
        public event AddActionFromLibaryDelegate AddActionFromLibary;
        /// <summary>
        /// Raised from OnDialogAction for the Edit and TempEdit actions of a ModifyDataActionType
        /// child.
        /// </summary>
        public delegate void EditActionFromLibaryDelegate(ADFAction ActionToAdd);
        public event EditActionFromLibaryDelegate EditActionFromLibary;
        public delegate void AddBarcodeTypesDelegate(List<BarcodeType> BarcodeTypesToAdd);
        public event AddBarcodeTypesDelegate AddBarcodeTypes;
        /// <summary>
        /// Re-raised by OpenSelectedStatsFile when a StatisticsImportFiles child picks files to
        /// open.
        /// </summary>
        public delegate void OpenSelectedStatisticsDelegate(List<string> FileName);
        public event OpenSelectedStatisticsDelegate OpenSelectedStatistics;
        public delegate void FindScannerTroublshootDelegate();
        public event FindScannerTroublshootDelegate TroublehootScanner;
        /// <summary>
        /// Re-raised by BackToFolderBrowser when a StatisticsImportFiles child asks to go back to
        /// folder selection.
        /// </summary>
        public delegate void OpenFolderBrowserDelegate();
        public event OpenFolderBrowserDelegate OpenFolderBrowser;

        /// <summary>
        /// Re-raised by EditDateTimeStamp with the value a StatisticsEditTimeStamp child produced.
        /// </summary>
        public delegate void EditDateTimeDelegate(string DateTime);
        public event EditDateTimeDelegate EditDateTime;

        /// <summary>
        /// Re-raised by OpenSelectedStagFlashDr with the path chosen in a
        /// FindStagingFlashDriveConfig child.
        /// </summary>
        public delegate void OpenSelectedFlashDrDelegate(string SelectedScannerPath);
        public event OpenSelectedFlashDrDelegate OpenSelectedFlashDr;

        /// <summary>
        /// Re-raised by BackSelectedStagFlashDr when the staging flash-drive child asks to go back.
        /// </summary>
        public delegate void BackSelectedFlashDrDelegate();
        public event BackSelectedFlashDrDelegate BackSelectedFlashDr;

        /// <summary>
        /// Help-tab screen state captured by each setup method before it changes it.
        /// ConfigPopupDialog_Closing writes it back, so the help after close matches what it was
        /// before opening.
        /// </summary>
        private HelpScreenState PrevScreenState;

        /// <summary>
        /// Input payload from setup, kept for flows that read it later (a FindScannerFlow for
        /// OnScannerAction, the scanner for firmware types). CheckForUpdatesExit also reuses it as
        /// an output.
        /// </summary>
        private object _DataObject;
        /// <summary>
        /// Result the opener reads after the window closes. It stays null unless a child callback
        /// or routed event sets it.
        /// </summary>
        private object _ReturnDataObject;
        /// <summary>
        /// Dialog type from the last setup call. CloseThisDialog and the Closing handler branch on
        /// it.
        /// </summary>
        private GlobalEnumerations.LoadDialogType _DialogType;
        /// <summary>
        /// True while a FindScannerMulti batch loads, from its ActionStarted to its ActionCompleted.
        /// </summary>
        private bool _IsMultiLoading;

        #region initialize
        /// <summary>
        /// InitializeComponent must run first so the named elements exist before handlers are
        /// attached.
        /// </summary>
        public ConfigPopupDialog()
        {
            this.InitializeComponent();
            // Wires the load, closing and routed-event handlers once per instance.
            GenerateEventHandlers();
        }

        private void GenerateEventHandlers()
        {
            this.Loaded += new RoutedEventHandler(ConfigPopupDialog_Loaded);
            this.Closing += new CancelEventHandler(ConfigPopupDialog_Closing);
            // AddHandler on the window catches these routed events as they bubble up from
            // whichever child is hosted, so children need no reference to this window.
            this.AddHandler(NGDialogsRoutedEvents.NGDialogsRoutedEvent, new RoutedEventHandler(OnDialogAction));
            this.AddHandler(NGFindScannerRoutedEvents.NGFindScannerRoutedEvent, new RoutedEventHandler(OnScannerAction));
        }

        private void ConfigPopupDialog_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Runs on the tunnelling preview pass, before child controls see the key. Escape and
        /// Alt+F4 become a close-button click, so CloseThisDialog can prompt and refuse instead of
        /// the window closing directly. Any other key is marked unhandled again and goes on to the
        /// focused control.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs args)
        {
            base.OnKeyDown(args);
            args.Handled = true;
            KeyGesture escKey = new KeyGesture(Key.Escape);
            KeyGesture altF4 = new KeyGesture(Key.F4, ModifierKeys.Alt);

            // KeyGesture.Matches compares only the key and modifiers of the event, so no target
            // element is passed.
            if ((escKey.Matches(null, args)) || (altF4.Matches(null, args)))
            {
                args.Handled = true;
                this.btnDialogClose_Click(null,null);
            }
            else
                args.Handled = false;
        }

        /// <summary>
        /// Runs for every close, including the direct Close calls made by child callbacks, so the
        /// help state is restored on every path. Only the CheckForUpdates type also tells its child
        /// that the window is closing.
        /// </summary>
        private void ConfigPopupDialog_Closing(object sender, CancelEventArgs e)
        {
            NGHelp.NGHelpProvider.SetTabScreenState(NGHelpProvider.CurrentTab, PrevScreenState);
            if (_DialogType == GlobalEnumerations.LoadDialogType.CheckForUpdates)
                if (ChkUpdatesDlg != null)
                    ChkUpdatesDlg.ClosingDialog();
        }

        #endregion

        #region ADF Dialogs

        /// <summary>
        /// Two-payload setup for the action editor and firmware screens. DataObject1 is the action
        /// or RSMScanner, and DataObject2 is the rule or ScannerPlugIn. The as-casts turn a payload
        /// of the wrong type into null instead of throwing. Types not listed in the switch add no
        /// child.
        /// </summary>
        public void SetDialogDisplayType(GlobalEnumerations.LoadDialogType DialogToShow, object DataObject1, object DataObject2)
        {
            PrevScreenState = NGHelp.NGHelpProvider.GetTabScreenState(NGHelpProvider.CurrentTab);

            _DialogType = DialogToShow;

            switch (DialogToShow)
            {
                case GlobalEnumerations.LoadDialogType.ModifyDataActionType:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.ModifyDataActionType);
                    ModifyDataActionSelect TempActionRule = new ModifyDataActionSelect();
                    // The rule is set before the action. Both are optional, and a null one is not
                    // passed on.
                    if (DataObject2 != null) TempActionRule.SetRule(DataObject2 as ADFRule);
                    if (DataObject1 != null) TempActionRule.SetAction(DataObject1 as ADFAction);
                    gdChildContainer.Children.Add(TempActionRule);
                    break;
                // Firmware screens keep the scanner in DataObject. Only this variant listens for
                // UpdateAnother, which starts a new USB scanner search through FindUSBScanners.
                case GlobalEnumerations.LoadDialogType.FindScannerNewFirmware:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.FindScannerBeginUpdate);
                    FindScannerFirmwareSingleFound TempDialog = new FindScannerFirmwareSingleFound(DataObject1 as RSMScanner, DataObject2 as ScannerPlugIn);
                    TempDialog.LoadDialogTitleValue += new FindScannerFirmwareSingleFound.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    TempDialog.UpdateAnother += new FindScannerFirmwareSingleFound.UpdateAnotherDelegate(FindScannerFirmwareSingleFound_UpdateAnother);
                    gdChildContainer.Children.Add(TempDialog);
                    this.DataObject = DataObject1;
                    break;
                // Same control as FindScannerNewFirmware, switched to DSL mode and without the
                // UpdateAnother hook.
                case GlobalEnumerations.LoadDialogType.FindScannerUpdateFirmware:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.FindScannerBeginUpdate);
                    FindScannerFirmwareSingleFound TempDialog1 = new FindScannerFirmwareSingleFound(DataObject1 as RSMScanner, DataObject2 as ScannerPlugIn);
                    TempDialog1.LoadDialogTitleValue += new FindScannerFirmwareSingleFound.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    TempDialog1.SwitchToDSLMode();
                    gdChildContainer.Children.Add(TempDialog1);
                    this.DataObject = DataObject1;
                    break;
                // DSL mode and then multiple mode are switched on, in that order, on the same
                // control.
                case GlobalEnumerations.LoadDialogType.FindScannerInstructAlert:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.FindScannerBeginUpdate);
                    FindScannerFirmwareSingleFound TempDialog2 = new FindScannerFirmwareSingleFound(DataObject1 as RSMScanner, DataObject2 as ScannerPlugIn);
                    TempDialog2.LoadDialogTitleValue += new FindScannerFirmwareSingleFound.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    TempDialog2.SwitchToDSLMode();
                    TempDialog2.SwtichToMultipleMode();
                    gdChildContainer.Children.Add(TempDialog2);
                    this.DataObject = DataObject1;
                    break;
                // LoadData runs before the control is added. A chosen version is stored by
                // SetFirmwareUpgradeToVersion, and the control's CloseDialog closes the window
                // through Exit.
                case GlobalEnumerations.LoadDialogType.SelectCompatibleFW:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.FindScannerBeginUpdate);
                    SelectFirmware TempDialog3 = new SelectFirmware(DataObject1 as RSMScanner, DataObject2 as ScannerPlugIn);
                    TempDialog3.LoadDialogTitleValue += new SelectFirmware.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    TempDialog3.CloseDialog += new SelectFirmware.CloseDialogDelegate(Exit);
                    TempDialog3.SelectFirmwareVersion +=new SelectFirmware.SelectFirmwareVersionDelegate(SetFirmwareUpgradeToVersion);
                    TempDialog3.LoadData();
                    gdChildContainer.Children.Add(TempDialog3);
                    break;
            }
        }

        /// <summary>
        /// Prefix/suffix code editor. It saves the help state but leaves the current one unchanged.
        /// Global data, list mode and key code are set before the control is added, and the header
        /// copies the control's own title text. The result comes back through the
        /// ModifyDataPrefixSuffixCodes case of OnDialogAction.
        /// </summary>
        public void LoadPrefixSuffixDialog(GlobalEnumerations.LoadDialogType DialogToShow, ADFGlobalData GlobalData, GlobalEnumerations.CodeListType ListType, string KeyCode)
        {
            PrevScreenState = NGHelp.NGHelpProvider.GetTabScreenState(NGHelpProvider.CurrentTab);
            _DialogType = DialogToShow;
            ModifyDataPrefixSuffixCodes PSFrule = new ModifyDataPrefixSuffixCodes();
            PSFrule.SetGlobalData(GlobalData);
            PSFrule.SetMode(ListType);
            PSFrule.SetCurrentKeyCode(KeyCode);
            SetDialogTitle(PSFrule.tbkDialogTitle.Text);
            gdChildContainer.Children.Add(PSFrule);
        }

        /// <summary>
        /// Handler for a firmware child's UpdateAnother request: it searches for USB scanners
        /// again.
        /// </summary>
        private void FindScannerFirmwareSingleFound_UpdateAnother()
        {
            FindUSBScanners();
        }

        /// <summary>
        /// Asks RSMControl for local scanners and branches on the count. A failed call, a null list
        /// or zero scanners shows the no-scanners message. Exactly one scanner is checked for a
        /// plug-in and, if available, handed to the current firmware child. Two or more end this
        /// window with ReturnDataObject set to the string DSL.
        /// </summary>
        private void FindUSBScanners()
        {
            // The wait cursor covers only each blocking call and is reset right after, so the
            // message dialogs below show a normal cursor.
            Mouse.OverrideCursor = Cursors.Wait;
            List<RSMScanner> ScannerList;
            ApplicationManager NGAppManager = ApplicationManager.GetManager();
            RSMStatus status = NGAppManager.RSMControl.GetLocalScanners(out ScannerList);
            Mouse.OverrideCursor = Cursors.Arrow;
            if (status == RSMStatus.Success && ScannerList != null)
            {
                if (ScannerList.Count <= 0)
                {
                    ShowNoScannersFoundMessage();
                }
                else
                {
                    // One scanner: for a list [S] whose plug-in IsAvailable, the flow goes
                    // straight to UpdateFirmware(S, plug-in).
                    if (ScannerList.Count == 1)
                    {                        
                        Mouse.OverrideCursor = Cursors.Wait;
                        // The plug-in lookup can block, so it gets its own wait cursor.
                        ScannerPlugIn SupportedPlugIn = NGAppManager.GetSupportedPlugin(ScannerList[0]);
                        Mouse.OverrideCursor = Cursors.Arrow;

                        if (SupportedPlugIn != null && SupportedPlugIn.IsAvailable)
                        {
                            UpdateFirmware(ScannerList[0], SupportedPlugIn);
                        }
                        else if (SupportedPlugIn == null || SupportedPlugIn.Status == GlobalEnumerations.ScannerPluginStatuses.NotInstalled)
                        {
                            // No plug-in at all, or one whose status is NotInstalled, is reported
                            // as an unsupported device.
                            MessageDialog md = new MessageDialog();
                            md.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FindScannerDeviceNotSupported, ScannerList[0]);
                            md.Owner = (NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window);
                            md.ShowDialog();
                            md = null;
                        }
                        else
                        {
                            // A plug-in that is installed but not available gets the
                            // product-release-settings variant of the unsupported message.
                            MessageDialog md = new MessageDialog();
                            md.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FindScannerDeviceNotSupportedByProductReleaseSettings, ScannerList[0]);
                            md.Owner = (NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window);
                            md.ShowDialog();
                            md = null;
                        }
                    }
                    else
                    {
                        // Several scanners: the current child's listeners are stopped before the
                        // close so they do not outlive the window.
                        ReturnDataObject = "DSL";
                        RemoveFindScannerHandlers();
                        this.Close();
                    }
                }
            }
            else
            {
                ShowNoScannersFoundMessage();
            }
        }

        /// <summary>
        /// Shows the no-scanners message and acts on the button picked. Yes calls FindUSBScanners
        /// again, which can land back here, so the user can retry until a scanner appears or
        /// another answer is chosen.
        /// </summary>
        private void ShowNoScannersFoundMessage()
        {
            MessageDialog md = new MessageDialog();
            md.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FindScannerNoScannersFound, null);
            md.Owner = (NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window);
            md.ShowDialog();
            // ActionType holds the button the user picked once the modal ShowDialog has returned.
            if (md.ActionType == GlobalEnumerations.MessageActionType.NoScanner_PrintUSBOPOSBarcode)
            {
                PrintUSBOPOSBarcode();
            }
            else if (md.ActionType == GlobalEnumerations.MessageActionType.NoScanner_Troubleshooting)
            {
                // Troubleshooting opens the main help about page. This window stays open.
                NGHelpProvider.ShowMainHelpAbout();
            }
            else if (md.ActionType == GlobalEnumerations.MessageActionType.Yes)
            {
                FindUSBScanners();
            }
            md = null;
        }

        /// <summary>
        /// Opens a second, modal ConfigPopupDialog as a print preview of the USB OPOS barcode.
        /// Owner is set before SetReportDialogDisplayType because SetPrintDialogSize sizes the
        /// window from its owner. The payload is null, so the report receives a null Scanner.
        /// </summary>
        private void PrintUSBOPOSBarcode()
        {
            ConfigPopupDialog dlg = new ConfigPopupDialog();
            dlg.Owner = (NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window);
            dlg.SetReportDialogDisplayType(GlobalEnumerations.LoadDialogType.PrintUSBOPOSBarcode, null);
            dlg.ShowDialog();
            dlg = null;
        }

        /// <summary>
        /// Acts only if the first hosted child is a FindScannerFirmwareSingleFound, matched by the
        /// end of its full type name. For any other child the call does nothing.
        /// </summary>
        public void UpdateFirmware(RSMScanner scanner, ScannerPlugIn plugin)
        {
            if(gdChildContainer.Children[0].GetType().ToString().EndsWith("FindScannerFirmwareSingleFound"))
            {
                (gdChildContainer.Children[0] as FindScannerFirmwareSingleFound).UpdateAnotherScanner(scanner, plugin);
            }
        }
        #endregion        

        /// <summary>
        /// One-payload setup for most non-report dialogs. The expected payload depends on the case:
        /// an ADFAction, a ready-made UserControl, an ADFRule, a CheckForUpdatesInfo, a
        /// FindScannerFlow, a ScanData, a string, or a List of string or RSMScanner. The direct
        /// casts throw on a wrong type, while the as-casts yield null.
        /// </summary>
        public void SetDialogDisplayType(GlobalEnumerations.LoadDialogType DialogToShow, object DataObject)
        {
            // Saves the current help screen state before any case replaces it. Closing the
            // window restores it.
            PrevScreenState = NGHelp.NGHelpProvider.GetTabScreenState(NGHelpProvider.CurrentTab);

            _DialogType = DialogToShow;

            switch (DialogToShow)
            {
                // Here ModifyDataActionType takes only an action. The two-payload overload can
                // also pass a rule.
                case GlobalEnumerations.LoadDialogType.ModifyDataActionType:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.ModifyDataActionType);
                    ModifyDataActionSelect TempAction = new ModifyDataActionSelect();
                    if (DataObject != null) TempAction.SetAction(DataObject as ADFAction);
                    gdChildContainer.Children.Add(TempAction);
                    break;
                // The caller builds the rule control. This window only hosts it and receives its
                // routed result.
                case GlobalEnumerations.LoadDialogType.ModifyDataRuleType:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.ModifyDataActionType);
                    gdChildContainer.Children.Add(DataObject as UserControl);
                    break;
                case GlobalEnumerations.LoadDialogType.ModifyDataCodeSelect:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.ModifyDataActionType);
                    ModifyDataCodeSelect TempCode = new ModifyDataCodeSelect();
                    TempCode.SetRule(DataObject as ADFRule);
                    gdChildContainer.Children.Add(TempCode);
                    break;
                case GlobalEnumerations.LoadDialogType.Preferences:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.Preferences);
                    Preferences PrefDlg = new Preferences();
                    PrefDlg.LoadPreferencesContent();
                    PrefDlg.LoadDialogTitleValue += new Preferences.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    gdChildContainer.Children.Add(PrefDlg);
                    break;
                // The control is kept in ChkUpdatesDlg for the Closing handler. Its CloseDialog
                // goes to CheckForUpdatesExit, which passes RestartRequired back through
                // DataObject.
                case GlobalEnumerations.LoadDialogType.CheckForUpdates:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.ViewUpdatesAvailable);
                    ChkUpdatesDlg = new CheckForUpdates(DataObject as CheckForUpdatesInfo);
                    ChkUpdatesDlg.LoadDialogTitleValue += new CheckForUpdates.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    ChkUpdatesDlg.CloseDialog += new CheckForUpdates.CloseDialogDelegate(CheckForUpdatesExit);
                    gdChildContainer.Children.Add(ChkUpdatesDlg);
                    break;
                // No help state is set for the debug console, so the help keeps the state that was
                // current when the window opened.
                case GlobalEnumerations.LoadDialogType.DebugConsole:
                    DebugConsole ConsoleDlg = new DebugConsole();
                    ConsoleDlg.LoadDialogTitleValue += new DebugConsole.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    gdChildContainer.Children.Add(ConsoleDlg);
                    break;
                // The FindScannerFlow is stored in DataObject because OnScannerAction later reads
                // its configuration file, scanner and context when the user picks a scanner.
                case GlobalEnumerations.LoadDialogType.FindScannerLoad:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.FindScannerFindScanner);
                    FindScannerSelectConnection FindScannerConnDlg = new FindScannerSelectConnection();
                    FindScannerConnDlg.FlowType = FindScannerSelectConnection.ConnectionFlowType.CONFIGURATION_LOAD_FLOW;
                    FindScannerConnDlg.LoadDialogTitleValue += new FindScannerSelectConnection.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    // The payload must be a FindScannerFlow, because its ScannerObject is read
                    // here.
                    FindScannerConnDlg.SetScanner((DataObject as FindScannerFlow).ScannerObject);
                    gdChildContainer.Children.Add(FindScannerConnDlg);
                    this.DataObject = DataObject;
                    break;
                // Same as FindScannerLoad, but GotoSPCIFlow runs after the control is in the
                // container and moves it straight to the SPCI part of the flow.
                case GlobalEnumerations.LoadDialogType.FindScannerSPCIFromLoad:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.FindScannerFindScannerSPCI);
                    FindScannerSelectConnection FindScannerConnDlg1 = new FindScannerSelectConnection();
                    FindScannerConnDlg1.FlowType = FindScannerSelectConnection.ConnectionFlowType.CONFIGURATION_LOAD_FLOW;
                    FindScannerConnDlg1.LoadDialogTitleValue += new FindScannerSelectConnection.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    FindScannerConnDlg1.SetScanner((DataObject as FindScannerFlow).ScannerObject);
                    gdChildContainer.Children.Add(FindScannerConnDlg1);
                    FindScannerConnDlg1.GotoSPCIFlow();                    
                    this.DataObject = DataObject;
                    break;
                // The header is copied from the control's title text instead of coming through
                // LoadDialogTitleValue. Choosing plug-ins replaces this control through
                // ShowSPCIPlugIns.
                case GlobalEnumerations.LoadDialogType.SPCI:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.FindScannerGetParametersSPCI);
                    GetParametersSPCI SPCIDlg = new GetParametersSPCI();
                    SPCIDlg.ShowSPCIPlugIns += new GetParametersSPCI.ShowSPCIPlugInsDelegate(this.ShowSPCIPlugIns);                    
                    SetDialogTitle(SPCIDlg.tbkTitle.Text);
                    gdChildContainer.Children.Add(SPCIDlg);
                    break;
                // Shows the raw bytes of a ScanData payload in the hex view. No help state is set.
                case GlobalEnumerations.LoadDialogType.HexAnalyazer:
                    DataViewHexAnalyzer HexAnalyzerDialog = new DataViewHexAnalyzer();
                    HexAnalyzerDialog.SetData((DataObject as ScanData).GetRawData());
                    SetDialogTitle(HexAnalyzerDialog.tbkTitle.Text);
                    gdChildContainer.Children.Add(HexAnalyzerDialog);
                    break;
                // Takes no payload. The selected storage drive comes back through SetStorageDrive
                // into ReturnDataObject.
                case GlobalEnumerations.LoadDialogType.StatisticsOpenFile:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelpProvider.CurrentTab, HelpScreenState.FindScannerFindScanner);
                    StatisticsOpenFile OpenStatsFile = new StatisticsOpenFile();
                    OpenStatsFile.CloseDialog += new StatisticsOpenFile.CloseDialogDelegate(Exit);
                    OpenStatsFile.LoadDialogTitleValue += new StatisticsOpenFile.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    OpenStatsFile.SelectedDrive += new StatisticsOpenFile.SelectedDriveDelegate(SetStorageDrive);
                    gdChildContainer.Children.Add(OpenStatsFile);
                    break;
                // The payload is turned into text with ToString for the import control. File
                // choices and back requests are re-raised as this window's OpenSelectedStatistics
                // and OpenFolderBrowser events.
                case GlobalEnumerations.LoadDialogType.StatisticsImportFiles:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.FindScannerFindScanner);
                    StatisticsImportFiles OpenImports = new StatisticsImportFiles(DataObject.ToString());
                    OpenImports.CloseDialog += new StatisticsImportFiles.CloseDialogDelegate(Exit);
                    OpenImports.LoadDialogTitleValue += new StatisticsImportFiles.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    OpenImports.OpenStatsFile += new StatisticsImportFiles.OpenStatsFileDelegate(OpenSelectedStatsFile);
                    OpenImports.FolderBrowser += new StatisticsImportFiles.BacktoFolderBrowser(BackToFolderBrowser);
                    gdChildContainer.Children.Add(OpenImports);
                    break;
                // Expects a List of string. An edited timestamp is re-raised as the EditDateTime
                // event.
                case GlobalEnumerations.LoadDialogType.StatisticsEditTimeStamp:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.FindScannerFindScanner);
                    StatisticsEditTimeStamp EditDateTimeStatsFile = new StatisticsEditTimeStamp((List<string>)DataObject);
                    EditDateTimeStatsFile.CloseDialog += new StatisticsEditTimeStamp.CloseDialogDelegate(Exit);
                    EditDateTimeStatsFile.EditDateTime += new StatisticsEditTimeStamp.EditTimeStamp(EditDateTimeStamp);
                    EditDateTimeStatsFile.LoadDialogTitleValue += new StatisticsEditTimeStamp.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    gdChildContainer.Children.Add(EditDateTimeStatsFile);
                    break;
                // Expects a string. SetScanner(false) is called before the open and back requests
                // are wired to the staging flash-drive events.
                case GlobalEnumerations.LoadDialogType.FindStagingSPCI:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.FindScannerFindScanner);
                    FindStagingFlashDriveConfig StagingDrive = new FindStagingFlashDriveConfig((string)DataObject);
                    StagingDrive.CloseDialog += new FindStagingFlashDriveConfig.CloseDialogDelegate(Exit);
                    StagingDrive.LoadDialogTitleValue += new FindStagingFlashDriveConfig.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    StagingDrive.SetScanner(false);
                    StagingDrive.OpenStagingFlashDrive += new FindStagingFlashDriveConfig.OpenStagingFlashDriveDelegate(OpenSelectedStagFlashDr);
                    StagingDrive.BackStagingFlashDrive += new FindStagingFlashDriveConfig.BackStagingFlashDriveDelegate(BackSelectedStagFlashDr);
                    gdChildContainer.Children.Add(StagingDrive);
                    break;
                // Scanner picker for viewing configuration. The chosen scanner goes to
                // ReturnDataObject through OpenConfigforSelectedScanner, and the control's
                // CloseDialog ends the window.
                case GlobalEnumerations.LoadDialogType.SelectScannerOfTypeCategory:
                    GetCascadedScannerList CascadedScannerListDlg = new GetCascadedScannerList((List<RSMScanner>)DataObject);
                    CascadedScannerListDlg.OpenConfigforSelectedScanner +=new GetCascadedScannerList.OpenConfigforSelectedScannerDelegate(OpenConfigforSelectedScanner);
                    CascadedScannerListDlg.SetDialogMessage("Select a Scanner to View Configuration", "VIEW CONFIGURATION");
                    CascadedScannerListDlg.CloseDialog += new GetCascadedScannerList.CloseDialogDelegate(Exit);
                    CascadedScannerListDlg.LoadDialogTitleValue += new GetCascadedScannerList.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    gdChildContainer.Children.Add(CascadedScannerListDlg);
                    break;
                // Same picker for firmware updates. The choice is stored through
                // UpdateFWforSelectedScanner.
                case GlobalEnumerations.LoadDialogType.SelectScannerOfTypeDSL:
                    GetCascadedScannerList CascadedScannerListDlg1 = new GetCascadedScannerList((List<RSMScanner>)DataObject);
                    CascadedScannerListDlg1.SetDialogMessage("Select a Scanner to Update Firmware", "UPDATE FIRMWARE");
                    CascadedScannerListDlg1.UpdateFWforSelectedScanner += new GetCascadedScannerList.UpdateFirmwareforSelectedScannerDelegate(UpdateFWforSelectedScanner);
                    CascadedScannerListDlg1.CloseDialog += new GetCascadedScannerList.CloseDialogDelegate(Exit);
                    CascadedScannerListDlg1.LoadDialogTitleValue += new GetCascadedScannerList.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    gdChildContainer.Children.Add(CascadedScannerListDlg1);
                    break;
            }
        }

        /// <summary>
        /// This method and the four below relay child requests outward by raising this window's
        /// public events with the same arguments. The opener handles them while the window stays
        /// open.
        /// </summary>
        private void EditDateTimeStamp(string DateTime)
        {
            this.EditDateTime(DateTime);
        }

        private void OpenSelectedStatsFile(List<string> FileName)
        {
            this.OpenSelectedStatistics(FileName);
        }

        private void BackToFolderBrowser()
        {
            this.OpenFolderBrowser();
        }

        private void BackSelectedStagFlashDr()
        {
            this.BackSelectedFlashDr();
        }

        private void OpenSelectedStagFlashDr(string SelectedScannerPath)
        {
            this.OpenSelectedFlashDr(SelectedScannerPath);
        }

        /// <summary>
        /// Replaces the SPCI parameters control with a plug-in picker for the given scanner. The
        /// picker can go back through SPCI_PlugIns_ChangesScanner or finish through
        /// SPCI_PlugIns_GetSPCIScannerConfiguration. Clearing first makes the picker the first and
        /// only child.
        /// </summary>
        private void ShowSPCIPlugIns(List<ScannerPlugIn> ScannerPlugInList, SPCIScanner scanner)
        {
            GetParametersSPCIPlugIns SPCIPlugInDlg = new GetParametersSPCIPlugIns();
            SPCIPlugInDlg.ChangesScanner +=new GetParametersSPCIPlugIns.ChangesScannerDelegate(SPCI_PlugIns_ChangesScanner);
            SPCIPlugInDlg.GetSPCIScannerConfiguration += new GetParametersSPCIPlugIns.GetSPCIScannerConfigurationDelegate(SPCI_PlugIns_GetSPCIScannerConfiguration);
            SPCIPlugInDlg.Initialize(ScannerPlugInList, scanner);
            gdChildContainer.Children.Clear();
            gdChildContainer.Children.Add(SPCIPlugInDlg);

        }

        /// <summary>
        /// Ends the SPCI flow with the chosen SPCIScanner as the window result.
        /// </summary>
        private void SPCI_PlugIns_GetSPCIScannerConfiguration(SPCIScanner scanner)
        {
            this.ReturnDataObject = scanner;
            this.Close();
        }

        /// <summary>
        /// Goes back to a fresh SPCI parameters control, wired again to ShowSPCIPlugIns, so the
        /// user can move between the two screens any number of times. The header is left as it was.
        /// </summary>
        private void SPCI_PlugIns_ChangesScanner()
        {
            GetParametersSPCI SPCIDlg = new GetParametersSPCI();
            SPCIDlg.ShowSPCIPlugIns += new GetParametersSPCI.ShowSPCIPlugInsDelegate(this.ShowSPCIPlugIns);
            gdChildContainer.Children.Clear();
            gdChildContainer.Children.Add(SPCIDlg);
        }


        /// <summary>
        /// Fits a report preview to its owner, which must already be set. For an owner at left 100,
        /// top 50, sized 1024 by 768, the window becomes 1008 by 678 at left 108, top 117. Manual
        /// sizing and startup location keep WPF from resizing to content or recentring over these
        /// values.
        /// </summary>
        private void SetPrintDialogSize()
        {
            this.Width = this.Owner.ActualWidth - 16;
            this.Height = this.Owner.ActualHeight - 90; //Subtract the print preview button bar
            this.Top = this.Owner.Top + 67;
            this.Left = this.Owner.Left + 8;
            this.SizeToContent = SizeToContent.Manual;
            this.WindowStartupLocation = WindowStartupLocation.Manual;
        }

        /// <summary>
        /// Report and print preview setup. Every case builds a BarCodePrintoutContent whose
        /// CloseDialog closes the window through Exit. The payload is a Scanner for most reports, a
        /// ReportConfigData for data-editing and activity reports, and a StatisticsReportData for
        /// statistics.
        /// </summary>
        public void SetReportDialogDisplayType(GlobalEnumerations.LoadDialogType DialogToShow, object DataObject)
        {        
            // Sizing comes first and needs Owner to be set already.
            this.SetPrintDialogSize();

            _DialogType = DialogToShow;
            PrevScreenState = NGHelp.NGHelpProvider.GetTabScreenState(NGHelpProvider.CurrentTab);
            // ReportPrint is the default state for cases that set none of their own, such as the
            // manufacturing, self-describe, UPC, USB and statistics reports. The other cases
            // replace it with a more specific state.
            NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.ReportPrint);

            switch (DialogToShow)
            {
                case GlobalEnumerations.LoadDialogType.BarcodeSettingsBasicPrintOut:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    BarCodePrintoutContent BasicBarCode = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.BasicBarCodes);
                    BasicBarCode.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    BasicBarCode.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(BasicBarCode);
                    break;

                // Same report type as the basic printout, but built with a third argument of true.
                // The parameter-barcode case below passes false, true instead.
                case GlobalEnumerations.LoadDialogType.BarcodeSettingsBasicUSBOPOSPrintOut:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    BarCodePrintoutContent BasicBarCode1 = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.BasicBarCodes, true);
                    BasicBarCode1.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    BasicBarCode1.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(BasicBarCode1);
                    break;

                case GlobalEnumerations.LoadDialogType.PrintUSBOPOSParamBarcode:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    BarCodePrintoutContent BasicBarCode2 = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.BasicBarCodes, false , true);
                    BasicBarCode2.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    BasicBarCode2.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(BasicBarCode2);
                    break;

                case GlobalEnumerations.LoadDialogType.ConfigurationSettingsPrintOut:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.ReportPrintConfigurationReport);
                    BarCodePrintoutContent ConfigSettings = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.ConfigurationSetting);
                    ConfigSettings.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    ConfigSettings.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(ConfigSettings);
                    break;
                case GlobalEnumerations.LoadDialogType.DataEditFormatting:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.DataEditingFormattingReport);
                    BarCodePrintoutContent DataEditingFormatting = new BarCodePrintoutContent((ReportConfigData)DataObject, GlobalEnumerations.ReportTypes.DataEditFormat);
                    DataEditingFormatting.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    DataEditingFormatting.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(DataEditingFormatting);
                    break;
                case GlobalEnumerations.LoadDialogType.ConfigurationInfoPrintOut:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    BarCodePrintoutContent ConfigurationInfoPrintOut = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.ConfigurationInfo);
                    ConfigurationInfoPrintOut.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    ConfigurationInfoPrintOut.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(ConfigurationInfoPrintOut);
                    break;
                case GlobalEnumerations.LoadDialogType.PerformHoldResultsPrintOut:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    BarCodePrintoutContent HoldConfigurationSettings = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.HoldConfigurationResults);
                    HoldConfigurationSettings.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    HoldConfigurationSettings.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(HoldConfigurationSettings);
                    break;
                case GlobalEnumerations.LoadDialogType.PerformNowResultsPrintOut:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    BarCodePrintoutContent NowConfigurationSettings = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.PerformNowConfigurationResults);
                    NowConfigurationSettings.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    NowConfigurationSettings.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(NowConfigurationSettings);
                    break;
                case GlobalEnumerations.LoadDialogType.RulesLibraryPrintOut:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    BarCodePrintoutContent RulePrintOut = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.RulesLibrary);
                    RulePrintOut.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    RulePrintOut.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(RulePrintOut);
                    break;
                case GlobalEnumerations.LoadDialogType.ActionsLibraryPrintOut:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    BarCodePrintoutContent ActionPrintOut = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.ActionsLibrary);
                    ActionPrintOut.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    ActionPrintOut.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(ActionPrintOut);
                    break;
                case GlobalEnumerations.LoadDialogType.PrintUSBOPOSBarcode:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    BarCodePrintoutContent USBOPOSBarCode = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.USBOPOSBarCodes);
                    USBOPOSBarCode.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    USBOPOSBarCode.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(USBOPOSBarCode);
                    break;
                case GlobalEnumerations.LoadDialogType.RulesPrintOut:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    BarCodePrintoutContent HostRulesPrintOut = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.HostTransmitRules);
                    HostRulesPrintOut.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    HostRulesPrintOut.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(HostRulesPrintOut);
                    break;
                case GlobalEnumerations.LoadDialogType.ActionsPrintOut:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    BarCodePrintoutContent HostActionsPrintOut = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.HostTransmitActions);
                    HostActionsPrintOut.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    HostActionsPrintOut.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(HostActionsPrintOut);
                    break;
                case GlobalEnumerations.LoadDialogType.DataEditAdvanced:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    BarCodePrintoutContent DataEdtingPrintOut = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.DataEditAdvanced);
                    DataEdtingPrintOut.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    DataEdtingPrintOut.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(DataEdtingPrintOut);
                    break;
                case GlobalEnumerations.LoadDialogType.DataEditTruncation:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.DataEditingTruncateReport);
                    BarCodePrintoutContent DataEditingTruncate = new BarCodePrintoutContent((ReportConfigData)DataObject, GlobalEnumerations.ReportTypes.DataEditTruncation);
                    DataEditingTruncate.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    DataEditingTruncate.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(DataEditingTruncate);
                    break;
                case GlobalEnumerations.LoadDialogType.DataEditTransmitControl:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    BarCodePrintoutContent DataEditingCodeTransmissionReport = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.DataEditTransmitControl);
                    DataEditingCodeTransmissionReport.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    DataEditingCodeTransmissionReport.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(DataEditingCodeTransmissionReport);
                    break;
                case GlobalEnumerations.LoadDialogType.DataEditValidation:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.DataEditingValidationReport);
                    BarCodePrintoutContent DataEditingValidation = new BarCodePrintoutContent((ReportConfigData)DataObject, GlobalEnumerations.ReportTypes.DataEditValidation);
                    DataEditingValidation.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    DataEditingValidation.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(DataEditingValidation);
                    break;
                case GlobalEnumerations.LoadDialogType.ReportKeyTransmit:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    BarCodePrintoutContent DataEditingKeyTransmit = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.DataEditKeyTransmit);
                    DataEditingKeyTransmit.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    DataEditingKeyTransmit.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(DataEditingKeyTransmit);
                    break;
                case GlobalEnumerations.LoadDialogType.BarcodeSettingsCustomPrintOut:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    BarCodePrintoutContent CustomBarcode = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.CustomBarCodes);
                    CustomBarcode.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    CustomBarcode.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(CustomBarcode);
                    break;
                case GlobalEnumerations.LoadDialogType.ManufacturingSettingsPrintOut:
                    BarCodePrintoutContent ManuSettings = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.ManufSettings);
                    ManuSettings.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    ManuSettings.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(ManuSettings);
                    break;
                case GlobalEnumerations.LoadDialogType.ReportMissedbarCodePrintOut:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    BarCodePrintoutContent ReportBarcodePrintOut = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.ReportMissedbarCodePrintOut);
                    ReportBarcodePrintOut.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    ReportBarcodePrintOut.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(ReportBarcodePrintOut);
                    break;
                case GlobalEnumerations.LoadDialogType.ReportSelfDescribePrintOut:
                    BarCodePrintoutContent SelfDescribeSettings = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.ReportSELFDESCRIBE);
                    SelfDescribeSettings.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    SelfDescribeSettings.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(SelfDescribeSettings);
                    break;
                case GlobalEnumerations.LoadDialogType.DataEditSubstitution:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.DataEditingSubstitutionReport);
                    BarCodePrintoutContent DataEditingSubstitution = new BarCodePrintoutContent((ReportConfigData)DataObject, GlobalEnumerations.ReportTypes.DataEditSubstitution);
                    DataEditingSubstitution.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    DataEditingSubstitution.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(DataEditingSubstitution);
                    break;
                case GlobalEnumerations.LoadDialogType.DataEditMacroPDF:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.DataEditingMacroPDFReport);
                    BarCodePrintoutContent DataEditingMacroPDFSettings = new BarCodePrintoutContent((ReportConfigData)DataObject, GlobalEnumerations.ReportTypes.DataEditMacroPDF);
                    DataEditingMacroPDFSettings.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    DataEditingMacroPDFSettings.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(DataEditingMacroPDFSettings);
                    break;
                case GlobalEnumerations.LoadDialogType.ReportUPCSettingsPrintOut:
                    BarCodePrintoutContent UPCSettings = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.ReportUPCSETTINGS);
                    UPCSettings.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    UPCSettings.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(UPCSettings);
                    break;
                case GlobalEnumerations.LoadDialogType.ReportUSBSettingsPrintOut:
                    BarCodePrintoutContent USBSettings = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.ReportCOMPORTSETTINGS);
                    USBSettings.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    USBSettings.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(USBSettings);
                    break;
                case GlobalEnumerations.LoadDialogType.DataEditFormattingPrintOut:
                    // DataEditFormat is a data view report: its configuration goes in ReportConfigData.
                    ReportConfigData DataEdtingFormattingData = new ReportConfigData();
                    DataEdtingFormattingData.DataViewScannerObj = (Scanner)DataObject;
                    BarCodePrintoutContent DataEdtingFormattingPrintOut = new BarCodePrintoutContent(DataEdtingFormattingData, GlobalEnumerations.ReportTypes.DataEditFormat);
                    DataEdtingFormattingPrintOut.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    DataEdtingFormattingPrintOut.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(DataEdtingFormattingPrintOut);
                    break;
                case GlobalEnumerations.LoadDialogType.ReportStatisticData:
                    BarCodePrintoutContent DataCollectionStatistics = new BarCodePrintoutContent((StatisticsReportData)DataObject, GlobalEnumerations.ReportTypes.ReportStatisticData);
                    DataCollectionStatistics.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    DataCollectionStatistics.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(DataCollectionStatistics);
                    break;
                // Three dialog types share one activity report built from ReportConfigData.
                case GlobalEnumerations.LoadDialogType.Session:
                case GlobalEnumerations.LoadDialogType.GenerateActiveReport:
                case GlobalEnumerations.LoadDialogType.HardwareActivityReport:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    // The session's activity report takes ReportConfigData as its payload.
                    BarCodePrintoutContent ActivityReport = new BarCodePrintoutContent((ReportConfigData)DataObject, GlobalEnumerations.ReportTypes.ActivityReport);
                    ActivityReport.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    ActivityReport.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(ActivityReport);
                    break;
                case GlobalEnumerations.LoadDialogType.FWRebootBarcode:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    BarCodePrintoutContent RebootBarcode = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.RebootBarcode);
                    RebootBarcode.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    RebootBarcode.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(RebootBarcode);
                    break;
                case GlobalEnumerations.LoadDialogType.PrintRS232Barcode:
                case GlobalEnumerations.LoadDialogType.ctlPrintReport:
                    NGHelp.NGHelpProvider.SetTabScreenState(NGHelp.NGHelpProvider.CurrentTab, HelpScreenState.PrintPreview);
                    // The serial-mode barcode that GetSPCIBarcode shows, as a printable sheet.
                    BarCodePrintoutContent SerialModeBarcode = new BarCodePrintoutContent((Scanner)DataObject, GlobalEnumerations.ReportTypes.SerialModeBarcode);
                    SerialModeBarcode.LoadDialogTitleValue += new BarCodePrintoutContent.LoadDialogTitleValueDelegate(Dialog_LoadDialogTitleValue);
                    SerialModeBarcode.CloseDialog += new BarCodePrintoutContent.CloseDialogDelegate(Exit);
                    gdChildContainer.Children.Add(SerialModeBarcode);
                    break;
            }
        }

        /// <summary>
        /// Stores the picked scanner only. The window is closed separately through the picker's
        /// CloseDialog.
        /// </summary>
        private void UpdateFWforSelectedScanner(RSMScanner SelScanner)
        {
            this.ReturnDataObject = SelScanner;
        }

        /// <summary>
        /// Same as UpdateFWforSelectedScanner, for the view-configuration picker.
        /// </summary>
        private void OpenConfigforSelectedScanner(RSMScanner SelScanner)
        {
            this.ReturnDataObject = SelScanner;
        }

        /// <summary>
        /// Target of every child's LoadDialogTitleValue. It sets both the window Title and the
        /// visible header label.
        /// </summary>
        private void Dialog_LoadDialogTitleValue(string TitleValue)
        {
            this.Title = TitleValue;
            labDialogTitle.Content = TitleValue;
        }

        #region SPCI DIALOGS

        /// <summary>
        /// Carries the setup payload in. After CheckForUpdates closes, it carries the
        /// RestartRequired value out.
        /// </summary>
        public object DataObject
        {
            get
            {
                return _DataObject;
            }
            set
            {
                _DataObject = value;
            }
        }

        #endregion

        /// <summary>
        /// Read by the opener after ShowDialog returns. Depending on the flow it holds an
        /// RSMScanner, an SPCIScanner, the string DSL, FirmwareUpdateData, a SelectFirmwareItem, a
        /// StagingStorageType or a child's return object. It is null when cancelled or when nothing
        /// was chosen.
        /// </summary>
        public object ReturnDataObject
        {
            get
            {
                return _ReturnDataObject;
            }
            set
            {
                _ReturnDataObject = value;
            }
        }

        /// <summary>
        /// Handles the bubbling NGDialogsRoutedEvent. The dialog type named in the event, not
        /// _DialogType, decides what happens. Unless an early return is taken, the child is removed
        /// and the window closed.
        /// </summary>
        private void OnDialogAction(object sender, RoutedEventArgs args)
        {
            // The cast relies on this handler being registered only for NGDialogsRoutedEvent,
            // whose args are NGDialogsRoutedEventArgs.
            NGDialogsRoutedEventSource Returninfo = (args as NGDialogsRoutedEventArgs).NGDialogReturnObject;

                // Cancel wins even when an object came back.
                if (Returninfo.ReturnObject == null || Returninfo.DialogAction == GlobalEnumerations.ConfigDialogAction.Cancel)
                {
                    this.ReturnDataObject = null;
                }
                else
                {
                    switch (Returninfo.DialogType)
                    {
                        case GlobalEnumerations.LoadDialogType.ModifyDataActionType:
                            // The type is matched by the end of its full name. A return object of
                            // another type is ignored, but the window still closes.
                            if (Returninfo.ReturnObject != null && Returninfo.ReturnObject.GetType().ToString().EndsWith("ADFAction"))
                            {
                                // TempSave and TempEdit raise the event and then fall through to
                                // clear and close. Save and Edit raise it and return at once,
                                // leaving the window and its child open.
                                if (Returninfo.DialogAction == GlobalEnumerations.ConfigDialogAction.TempSave)
                                    AddActionFromLibary((Returninfo.ReturnObject as ADFAction));
                                else if (Returninfo.DialogAction == GlobalEnumerations.ConfigDialogAction.Save)
                                {
                                    AddActionFromLibary((Returninfo.ReturnObject as ADFAction));
                                    return;
                                }
                                else if (Returninfo.DialogAction == GlobalEnumerations.ConfigDialogAction.TempEdit)
                                    EditActionFromLibary((Returninfo.ReturnObject as ADFAction));
                                else if (Returninfo.DialogAction == GlobalEnumerations.ConfigDialogAction.Edit)
                                {
                                    EditActionFromLibary((Returninfo.ReturnObject as ADFAction));
                                    return;
                                }
                            }
                            break;
                        case GlobalEnumerations.LoadDialogType.ModifyDataRuleType:
                            // The return object is passed on as an ADFRule. An object of another
                            // type arrives as null.
                            AddRuleFromLibary((Returninfo.ReturnObject as ADFRule));
                            break;
                        case GlobalEnumerations.LoadDialogType.ModifyDataCodeSelect:
                            // The code select and prefix/suffix editors hand their object back as
                            // the window result.
                            this.ReturnDataObject = Returninfo.ReturnObject;
                            break;
                        case GlobalEnumerations.LoadDialogType.ModifyDataPrefixSuffixCodes:
                            this.ReturnDataObject = Returninfo.ReturnObject;
                            break;
                    }
                }

                // Reached by every branch that does not return early, including Cancel.
                gdChildContainer.Children.Clear();
                this.Close();
        }

        /// <summary>
        /// Stops background listening of the current find-scanner child before the child or window
        /// goes away. It looks only at the first child, which must exist, and matches its type by
        /// full-name suffix. Other child types are left alone.
        /// </summary>
        private void RemoveFindScannerHandlers()
        {
            if (gdChildContainer.Children[0].GetType().ToString().EndsWith("NGDialogs.FindScannerSelectConnection"))
            {//Clear Find Scanner Events
                    if (((gdChildContainer.Children[0] as FindScannerSelectConnection).ScannerList != null))
                        (gdChildContainer.Children[0] as FindScannerSelectConnection).ScannerList.StopListners();
                    // The RS232 scanner is released first, and only then are its listeners
                    // stopped.
                    if ((gdChildContainer.Children[0] as FindScannerSelectConnection).RS232Scanner != null)
                    {
                        (gdChildContainer.Children[0] as FindScannerSelectConnection).ReleaseScanner();
                        (gdChildContainer.Children[0] as FindScannerSelectConnection).RS232Scanner.StopListners();
                    }
            }
            else if (gdChildContainer.Children[0].GetType().ToString().EndsWith("NGDialogs.FindScannerFirmwareSingleFound"))
            {
                    (gdChildContainer.Children[0] as FindScannerFirmwareSingleFound).StopListner();
                    (gdChildContainer.Children[0] as FindScannerFirmwareSingleFound).CancelUpdate();
            }
            else if (gdChildContainer.Children[0].GetType().ToString().EndsWith("NGDialogs.FindScannerMulti"))
            {
                    (gdChildContainer.Children[0] as FindScannerMulti).StopListners();
            }
        }

        /// <summary>
        /// ActionStarted and ActionCompleted of the batch view bracket _IsMultiLoading, which
        /// CloseThisDialog reads once the connection picker is gone.
        /// </summary>
        private void FindScannerMulti_ActionStarted()
        {
            _IsMultiLoading = true;
        }

        private void FindScannerMulti_ActionCompleted(bool Status)
        {
            _IsMultiLoading = false;
        }

        /// <summary>
        /// The batch view's Refresh lists the scanners attached now, in a new view built as for
        /// AutoDetectMode.
        /// </summary>
        private void FindScannerMulti_Refresh()
        {
            // If the query fails or returns null, nothing changes and the current view stays. On
            // success the current view's listeners are stopped before OnScannerAction clears the
            // container and builds the replacement.
            List<RSMScanner> ScannerList;
            RSMStatus status = ApplicationManager.GetManager().RSMControl.GetLocalScanners(out ScannerList);
            if (status == RSMStatus.Success && ScannerList != null)
            {
                RemoveFindScannerHandlers();
                NGFindScannerRoutedEventArgs RefreshArgs = new NGFindScannerRoutedEventArgs();
                RefreshArgs.FindScannerAction = GlobalEnumerations.FindScannerAction.AutoDetectMode;
                RefreshArgs.RSMScanners = ScannerList;
                OnScannerAction(this, RefreshArgs);
            }
        }

        /// <summary>
        /// Handles NGFindScannerRoutedEvent from find-scanner children and is also called directly
        /// by FindScannerMulti_Refresh. The scanner-list cases read a FindScannerFlow from
        /// DataObject, so they need a window set up with FindScannerLoad or
        /// FindScannerSPCIFromLoad.
        /// </summary>
        private void OnScannerAction(object sender, RoutedEventArgs args)
        {
            GlobalEnumerations.FindScannerAction action = (args as NGSolutionGlobals.NGFindScannerRoutedEventArgs).FindScannerAction;
            
            switch (action)
            {
                // Listeners are stopped before each close that ends a find-scanner step. The
                // default case closes without that step.
                case GlobalEnumerations.FindScannerAction.Cancel:
                    RemoveFindScannerHandlers();
                    this.Close();
                    break;
                case GlobalEnumerations.FindScannerAction.FindUSBScanners:
                    // Same DSL marker that FindUSBScanners leaves when it finds several scanners.
                    ReturnDataObject = "DSL";
                    RemoveFindScannerHandlers();
                    this.Close();
                    break;
                // Both actions build the batch view in Single mode from the scanners carried by
                // the event. It replaces the connection picker as the only child.
                case GlobalEnumerations.FindScannerAction.SingleMode:
                case GlobalEnumerations.FindScannerAction.ScannerDeviceSelected:
                    gdChildContainer.Children.Clear();
                    FindScannerMulti TempFindScannerMultipleSelection = new FindScannerMulti();
                    // FileName, scanner and context all come from the FindScannerFlow stored at
                    // setup.
                    TempFindScannerMultipleSelection.FileName = (DataObject as FindScannerFlow).ConfigurationFile;
                    TempFindScannerMultipleSelection.SetScannerList((args as NGFindScannerRoutedEventArgs).RSMScanners);                    
                    // The steps run in this order: the list, the configuration and the context are
                    // set before CreateBinder, and the mode before SetListView.
                    TempFindScannerMultipleSelection.SetScanner((DataObject as FindScannerFlow).ScannerObject);
                    TempFindScannerMultipleSelection.SetScannerContext((DataObject as FindScannerFlow).Conntext);
                    TempFindScannerMultipleSelection.CreateBinder();
                    TempFindScannerMultipleSelection.SetScannerAction(GlobalEnumerations.FindScannerMode.Single);
                    TempFindScannerMultipleSelection.SetListView();
                    // The hooks are wired after setup. Refresh always rebuilds the view in
                    // AutoDetect mode, even if it started in Single mode.
                    TempFindScannerMultipleSelection.ActionStarted += new FindScannerMulti.ActionStartedDelegte(FindScannerMulti_ActionStarted);
                    TempFindScannerMultipleSelection.ActionCompleted += new FindScannerMulti.ActionCompletedDelegte(FindScannerMulti_ActionCompleted);
                    TempFindScannerMultipleSelection.Refresh += new FindScannerMulti.RefreshDelegate(FindScannerMulti_Refresh);
                    gdChildContainer.Children.Add(TempFindScannerMultipleSelection);
                    break;
                // Same build as the Single case. Only the mode passed to SetScannerAction differs.
                case GlobalEnumerations.FindScannerAction.AutoDetectMode:
                    gdChildContainer.Children.Clear();
                    FindScannerMulti TempFindScannerMultiple = new FindScannerMulti();
                    TempFindScannerMultiple.FileName = (DataObject as FindScannerFlow).ConfigurationFile;
                    TempFindScannerMultiple.SetScannerList((args as NGFindScannerRoutedEventArgs).RSMScanners);                    
                    TempFindScannerMultiple.SetScanner((DataObject as FindScannerFlow).ScannerObject);
                    TempFindScannerMultiple.SetScannerContext((DataObject as FindScannerFlow).Conntext);
                    TempFindScannerMultiple.CreateBinder();
                    TempFindScannerMultiple.SetScannerAction(GlobalEnumerations.FindScannerMode.AutoDetect);
                    TempFindScannerMultiple.SetListView();
                    TempFindScannerMultiple.ActionStarted += new FindScannerMulti.ActionStartedDelegte(FindScannerMulti_ActionStarted);
                    TempFindScannerMultiple.ActionCompleted += new FindScannerMulti.ActionCompletedDelegte(FindScannerMulti_ActionCompleted);
                    TempFindScannerMultiple.Refresh += new FindScannerMulti.RefreshDelegate(FindScannerMulti_Refresh);
                    gdChildContainer.Children.Add(TempFindScannerMultiple);
                    break;
                // Opens the USB OPOS barcode preview as a nested modal window. This window stays
                // open afterwards.
                case GlobalEnumerations.FindScannerAction.ClosewithTroubleshootSelectedMessage:
                    PrintUSBOPOSBarcode();
                    break;
                case GlobalEnumerations.FindScannerAction.ClosewithScannerConfigured:
                    // The firmware update data from the event becomes the result.
                    this.ReturnDataObject = (args as NGSolutionGlobals.NGFindScannerRoutedEventArgs).FirmwareUpdateData;
                    RemoveFindScannerHandlers();
                    this.Close();
                    break;
                default:
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// Escape and Alt+F4 also reach this method through OnPreviewKeyDown.
        /// </summary>
        private void btnDialogClose_Click(object sender, RoutedEventArgs e)
        {
            // A false answer leaves the window open with its child unchanged.
            if (CloseThisDialog())
                this.Close();
        }

        /// <summary>
        /// Decides whether a user close may go ahead, prompting where work could be lost. Only the
        /// close button, Escape and Alt+F4 go through it, because closes started by children call
        /// Close directly. Types not listed allow the close.
        /// </summary>
        public bool CloseThisDialog()
        {
            switch (_DialogType)
            {
                case GlobalEnumerations.LoadDialogType.FindScannerLoad:
                    // The as-cast yields null once another control holds the first slot.
                    FindScannerSelectConnection TempConn = gdChildContainer.Children[0] as FindScannerSelectConnection;
                    // While parameters are still loading the user is asked. Only No keeps the
                    // window open, and any other answer allows the close. Once a scanner choice
                    // has put FindScannerMulti in its place, its batch is what is loading.
                    if ((TempConn != null) ? TempConn.IsLoading == true : _IsMultiLoading)
                    {
                        // The prompt asks whether to stop while parameters are loading.
                        MessageDialog md = new MessageDialog();
                        md.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FindScannerLoadingParameters, null);
                        md.Owner = (NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window);
                        md.ShowDialog();                        
                        if (md.ActionType == GlobalEnumerations.MessageActionType.No)
                        {
                            md = null;
                            return false;
                        }
                        else
                        {
                            RemoveFindScannerHandlers();
                            return true;
                        }
                    }
                    else
                    {
                        // Nothing is loading, so the listeners are stopped and the close goes
                        // ahead without asking.
                        RemoveFindScannerHandlers();
                        return true;
                    }                                        
                // Firmware screens defer to CancelFirmwareUpdate, which may prompt.
                case GlobalEnumerations.LoadDialogType.FindScannerNewFirmware:
                case GlobalEnumerations.LoadDialogType.FindScannerUpdateFirmware:
                case GlobalEnumerations.LoadDialogType.FindScannerInstructAlert:
                    if (!CancelFirmwareUpdate())
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                // Preferences may ask whether to save, discard or stay.
                case GlobalEnumerations.LoadDialogType.Preferences:
                    if (!ExitPreferences())
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                default:
                    return true;
            }
        }

        /// <summary>
        /// Asks only when the preferences have been modified. Yes closes only if SaveChanges
        /// reports success. No undoes the changes and closes. Any other answer keeps the window
        /// open. Expects a Preferences control as the first child.
        /// </summary>
        private bool ExitPreferences()
        {
            Preferences PreferencesDialog = gdChildContainer.Children[0] as Preferences;
            if (PreferencesDialog.IsModified)
            {
                MessageDialog md = new MessageDialog();
                md.SetMessageDialogType(GlobalEnumerations.MessageDialogType.PreferenceChangesCouldNotFlashTheScanner, null);
                md.Owner = (NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window);
                md.ShowDialog();
                if (md.ActionType == GlobalEnumerations.MessageActionType.Yes)
                {
                    return PreferencesDialog.SaveChanges();
                }
                else if (md.ActionType == GlobalEnumerations.MessageActionType.No)
                {
                    PreferencesDialog.UndoChanges();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns whether a firmware screen may close. A busy child prompts, and a download in
        /// progress is cancelled before the close. An idle child only stops its listener. If the
        /// first child is not a FindScannerFirmwareSingleFound, the answer is false and the window
        /// stays open.
        /// </summary>
        private bool CancelFirmwareUpdate()
        {
            if (gdChildContainer.Children[0].GetType().ToString().EndsWith("NGDialogs.FindScannerFirmwareSingleFound"))
            {
                FindScannerFirmwareSingleFound TempConn = gdChildContainer.Children[0] as FindScannerFirmwareSingleFound;
                // IsBusy decides whether to ask at all. IsBusyDuringFWLoad below narrows this to
                // an active download.
                if (TempConn.IsBusy())
                {//We need to prompt the user.
                    MessageDialog md = new MessageDialog();
                    md.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FindScannerLoadingParameters, null);
                    md.Owner = (NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window);
                    md.ShowDialog();
                    // Here only Yes allows the close, unlike the find-scanner prompt, where only
                    // No refuses it.
                    if (md.ActionType == GlobalEnumerations.MessageActionType.Yes)
                    {
                        md = null;
                        // A running firmware download is cancelled only while it is in progress.
                        // The wait cursor covers only the cancel request.
                        if (TempConn.IsBusyDuringFWLoad())
                        {
                            Mouse.OverrideCursor = Cursors.Wait;
                            TempConn.CancelUpdate();  //If the Firmware download has already started this will stop it
                            Mouse.OverrideCursor = Cursors.Arrow;
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    TempConn.StopListner(); //Remove the listener
                    return true;
                }                
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Lets the user drag the window by its menu bar. The button check matters because DragMove
        /// needs the left button to be down.
        /// </summary>
        private void gdDialogMenuBar_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        /// <summary>
        /// Common target of the children's CloseDialog delegates. It closes without going through
        /// CloseThisDialog.
        /// </summary>
        private void Exit()
        {
            this.Close();
        }

        /// <summary>
        /// Puts CheckForUpdates.RestartRequired into DataObject before closing, so the opener can
        /// read it.
        /// </summary>
        private void CheckForUpdatesExit()
        {
            this.DataObject = CheckForUpdates.RestartRequired;
            this.Close();
        }

        /// <summary>
        /// Stores the chosen firmware version. The close comes separately from the control's
        /// CloseDialog.
        /// </summary>
        private void SetFirmwareUpgradeToVersion(SelectFirmwareItem FirmwareItem)
        {
            this.ReturnDataObject = FirmwareItem;
        }

        /// <summary>
        /// Sets only the header label, unlike Dialog_LoadDialogTitleValue, which also sets the
        /// window Title.
        /// </summary>
        public void SetDialogTitle(string title)
        {
            labDialogTitle.Content = title;
        }

        #region Staging flash drive
        /// <summary>
        /// Stores the drive picked in StatisticsOpenFile as the window result. Closing is left to
        /// the control's CloseDialog.
        /// </summary>
        private void SetStorageDrive(GlobalEnumerations.StagingStorageType SelectedDrive)
        {
            ReturnDataObject = SelectedDrive;
        }
        #endregion
    }
}
