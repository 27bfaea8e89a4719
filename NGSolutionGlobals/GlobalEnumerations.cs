namespace NGSolutionGlobals
{
    /// <summary>
    /// The enumerations shared by the dialogs and the application manager. Where a caller and its
    /// handler name one value two ways, the caller's name is declared as an alias of the handler's.
    /// </summary>
    public static class GlobalEnumerations
    {
        /// <summary>
        /// Members without an explicit value are numbered by position from 0, so inserting one
        /// renumbers every member after it. An alias shares its target's number, and a switch can't
        /// have cases for both, since they are duplicate labels. ToString on such a value may give
        /// either name.
        /// </summary>
        public enum CheckForUpdatesScreenState
        {
            Introduction,
            Download,
            Install,
            Finish,
            NoUpdates
        }

        public enum CheckForUpdatesType
        {
            PluginVersion,
            Firmware,
            ScannerManual
        }

        public enum CodeListType
        {
            Prefix,
            Suffix,
            ClearEntry
        }

        public enum CompatiblePluginVersionStates
        {
            Older_Then_Newest_Install,
            Older_Then_Newest_Noinstall,
            Newer_Then_Newest_Install,
            Newer_Then_Newest_Noinstall
        }

        public enum ConfigDialogAction
        {
            Cancel,
            TempSave,
            Save,
            TempEdit,
            Edit,
            CloseDialog,
            Close,
            Submit,
            Done,
            /// <summary>
            /// SaveAndCloseEdit is TempEdit (3), SaveAndClose is TempSave (1), SaveAndAddEdit is
            /// Edit (4) and SaveAndAdd is Save (2).
            /// </summary>
            SaveAndCloseEdit = TempEdit,
            SaveAndClose = TempSave,
            SaveAndAddEdit = Edit,
            SaveAndAdd = Save
        }

        public enum ConfigurationCompatibilities
        {
            NoCompatibility,
            DifferentPluginVersion,
            SamePluginVersion
        }

        public enum ConfigurationTypes
        {
            License,
            Firmware,
            Configuration,
            Settings,
            /// <summary>
            /// KEEP is Settings (3), RESET is Firmware (1) and LOAD is Configuration (2).
            /// </summary>
            KEEP = Settings,
            RESET = Firmware,
            LOAD = Configuration
        }

        public enum DLFieldTypes
        {
            Separator,
            DateFormat
        }

        public enum FindScannerAction
        {
            Cancel,
            FindUSBScanners,
            SingleMode,
            ScannerDeviceSelected,
            AutoDetectMode,
            ClosewithTroubleshootSelectedMessage,
            ClosewithScannerConfigured,
            /// <summary>
            /// The aliases come last. A new member placed after DSLShow (1) would take 2 and
            /// collide with SingleMode, so new members go before the aliases.
            /// </summary>
            DSLShow = FindUSBScanners,
            DialogCancel = Cancel,
            SetDataAndFirmware = ClosewithScannerConfigured
        }

        public enum FindScannerMode
        {
            Single,
            AutoDetect,
            FindScannerToLoad,
            FindScannerToUpdate
        }

        public enum FirmwareCompareReturnCodes
        {
            NewerPlugInFound,
            OlderPlugInFound
        }

        public enum FirmwareDownloadCapabilities
        {
            Optional,
            DesktopOnly,
            InMajorFirmwareUpdate,
            InMinorFirmwareUpdate
        }

        public enum GlobalActions
        {
            CheckForUpdates
        }

        public enum IOCategory
        {
            Open,
            Save,
            Configuration,
            Model,
            Plugin,
            Rule,
            RuleExport,
            RuleLibrary,
            Image,
            SMSMessage
        }

        public enum IOReturnCodes
        {
            /// <summary>
            /// Success is 0, so an IOReturnCodes field that is never set reads as Success.
            /// </summary>
            Success,
            FileNotFound,
            File_AccessDenied,
            File_InvalidName,
            PathNotFound,
            File_FileSizeTooLarge,
            AlreadyExists,
            Error,
            SaveError,
            /// <summary>
            /// NotFound, File_Not_Found and FileNotFound are all 1, and AccessError, Denied and
            /// File_AccessDenied are all 2. Enum.Parse accepts any of these names.
            /// </summary>
            Successfull = Success,
            AccessError = File_AccessDenied,
            NotFound = FileNotFound,
            Path_Not_Found = PathNotFound,
            File_Not_Found = FileNotFound,
            Failure = Error,
            Denied = File_AccessDenied,
            Bad_File_Name = File_InvalidName
        }

        public enum LoadDialogType
        {
            /// <summary>
            /// CheckForUpdates is 0, so default(LoadDialogType) is CheckForUpdates and not Unknown.
            /// CheckForUpdate, ctlCheckForUpdates and ScannerUpdate below are all this same value.
            /// </summary>
            CheckForUpdates,
            ModifyDataActionType,
            FindScannerNewFirmware,
            FindScannerUpdateFirmware,
            FindScannerInstructAlert,
            SelectCompatibleFW,
            PrintUSBOPOSBarcode,
            ModifyDataRuleType,
            ModifyDataCodeSelect,
            Preferences,
            DebugConsole,
            FindScannerLoad,
            FindScannerSPCIFromLoad,
            SPCI,
            HexAnalyazer,
            StatisticsOpenFile,
            StatisticsImportFiles,
            StatisticsEditTimeStamp,
            FindStagingSPCI,
            SelectScannerOfTypeCategory,
            SelectScannerOfTypeDSL,
            BarcodeSettingsBasicPrintOut,
            BarcodeSettingsBasicUSBOPOSPrintOut,
            PrintUSBOPOSParamBarcode,
            ConfigurationSettingsPrintOut,
            DataEditFormatting,
            ConfigurationInfoPrintOut,
            PerformHoldResultsPrintOut,
            PerformNowResultsPrintOut,
            RulesLibraryPrintOut,
            ActionsLibraryPrintOut,
            RulesPrintOut,
            ActionsPrintOut,
            DataEditAdvanced,
            DataEditTruncation,
            DataEditTransmitControl,
            DataEditValidation,
            ReportKeyTransmit,
            BarcodeSettingsCustomPrintOut,
            ManufacturingSettingsPrintOut,
            ReportMissedbarCodePrintOut,
            ReportSelfDescribePrintOut,
            DataEditSubstitution,
            DataEditMacroPDF,
            ReportUPCSettingsPrintOut,
            ReportUSBSettingsPrintOut,
            DataEditFormattingPrintOut,
            ReportStatisticData,
            ModifyDataPrefixSuffixCodes,
            Unknown,
            PrintRS232Barcode,
            HardwareActivityReport,
            FWRebootBarcode,
            Session,
            ctlUpdateList,
            ctlPrintReport,
            GenerateActiveReport,
            ModifyDataActionSelect = ModifyDataActionType,
            Modify_Data_Text_Code_Select = ModifyDataCodeSelect,
            ADF_EDIT_KEY_CODES = ModifyDataPrefixSuffixCodes,
            CheckForUpdate = CheckForUpdates,
            ctlCheckForUpdates = CheckForUpdates,
            SelectFirmwareSingle = SelectCompatibleFW,
            ScannerUpdate = CheckForUpdates
        }

        public enum MessageActionType
        {
            /// <summary>
            /// Yes is 0, so default(MessageActionType) reads as Yes.
            /// </summary>
            Yes,
            NoScanner_PrintUSBOPOSBarcode,
            NoScanner_Troubleshooting,
            No,
            ClearSheet,
            DropBoxSetupYes,
            CancelClick,
            DateFormatSaveClick,
            RESET_TO_DEFAULTS,
            CANCEL,
            NoToAll,
            Continue,
            NGMessage_USB,
            NGMessage_RS232,
            NGMessage_Continue,
            Undefined,
            StatisticsFileClear,
            CancelClear,
            ResetAllOK,
            ResetAllCancel,
            Dismiss_List,
            Delete,
            /// <summary>
            /// Cancel is CANCEL (9), but NGMessage_Cancel is No (3), so a handler sees
            /// NGMessage_Cancel as No. The names are case-sensitive, so Cancel and CANCEL are two
            /// names for one value.
            /// </summary>
            Cancel = CANCEL,
            NGMessage_Cancel = No
        }

        public enum MessageDialogType
        {
            FindScannerDeviceNotSupported,
            FindScannerDeviceNotSupportedByProductReleaseSettings,
            FindScannerLoadingParameters,
            USBOrVISLoadReminder,
            OemKeyboardToUSBHID,
            ScannerAlreadyInConfigDialog,
            APPLICATIONERROR,
            CHECKFORUPDATESPROMPT,
            CHECKFORUPDATESAVAILABLE,
            CHECKFORUPDATESWEBSERVICEERROR,
            CHECKFORUPDATESINSTALLERROR,
            CONFIGURATIONNOMORETABSERROR,
            CONFIGURATIONOPENVALIDATIONERROR,
            CONFIGURATIONREADERROR,
            CONFIGURATIONOPENFILENOTFOUNDERROR,
            CONFIGURATIONOPENPLUGINNOTFOUNDERROR,
            CONFIGURATIONGETSCANNERPLUGINNOTFOUNDERROR,
            FIRMWAREDOWNLOADCRADLEONLYERROR,
            CONFIGURATIONSUPPORTEDMODELLIST,
            CONFIGURATIONTABCLOSEWARNING,
            CONFIGURATIONAPPLICATIONCLOSEWARNING,
            CONFIGURATIONABORTWARNING,
            CONFIGURATIONRESTOREWARNING,
            CONFIGURATIONNOMAILCLIENTERROR,
            CONFIGURATIONNODISKSPACEERROR,
            CONFIGURATIONFILEISREADONLYERROR,
            CONFIGURATIONFILEINUSEERROR,
            CONFIGURATIONFILEINVALIDPATHERROR,
            CONFIGURATIONFILEVALIDATIONERROR,
            CONFIGURATIONIMPORTPLUGINSUCCESS,
            CONFIGURATIONIMPORTPLUGINALREADYEXISTS,
            CONFIGURATIONIMPORTPLUGINERROR,
            CONFIGURATIONREMOVECABLETYPEWARNING,
            CHECKFORUPDATESCANCELWARNING,
            CHECKFORUPDATESRESTARTUTILITY,
            CONFIGURATIONNETWORKCONNECTIONERROR,
            ADFRULEMODIFYSWITCHMODEWARNING,
            ADFRULEMODIFYREMOVERULEWARNING,
            ADFRULEMODIFYREMOVEACTIONWARNING,
            ADFRULEMODIFYREMOVELASTACTIONWARNING,
            ADFLIBRARYEXPORTSUCCESS,
            ADFLIBRARYEXPORTERROR,
            ADFLIBRARYREMOVERULEWARNING,
            ADFLIBRARYIMPORTRULEERROR,
            ADFLIBRARYIMPORTRULESUCCESS,
            ADFRULEMODIFYERRORLIMIT,
            ADFRULEMODIFYACTIONMEMORYERROR,
            ADFRULEMODIFYCRITERIAMEMORYERROR,
            ADFRULEMODIFYADDRULETOLIBRARYSUCCESS,
            ADFRULEMODIFYSAVERULEWARNING,
            ADFRULEMODIFYSAVEDUPLICATERULEERROR,
            ADFRULEMODIFYINVALIDRULENAMEERROR,
            ADFRULEADDTOLIBRARYNAMEERROR,
            BARCODEREBOOTWARNING,
            ADFRULE_RULEMEMORYERROR,
            ADFRULE_RULEINCOMPATIBLE,
            ADFACTIONDATAINVALIDERROR,
            ADFRULE_MODIFYRULEMEMORYERROR,
            CONFIGURATIONFILEINVALIDERROR,
            CONFIGURATIONWHATISHOTSWAP,
            CONFIGURATIONGETPARAMETERCHOICE,
            FIRMWARENOPLUGINFORFIRMWARE,
            FIRMWAREDOWNGRADEWARNING,
            FIRMWARECUSTOMERUPDATEWARNING,
            DIRECTSELECTNOSCANNERS,
            DIRECTSELECTNOSCANNERSDSL,
            DSLOPEN,
            DSLOPENDIRECTSELECT,
            DSLERROR,
            FIRMWAREINVALIDSELECTERROR,
            FIRMWAREUPDATESCANNERMISSINGERROR,
            CONFIGURATIONINCOMPATIBLEERROR,
            CONFIGURATIONFIRMWAREINCOMPATIBLEERROR,
            FIRMWAREDOWNLOADNOTSUPPORTEDERROR,
            CONFIGURATIONCABLESETTINGSCHANGEDWARNING,
            FIRMWARERESTRICTIONFORBLUETOOTH,
            CONFIGURATIONLATESTPLUGINSELECTEDWARNING,
            PREFERENCESRESET,
            PREFERENCESEXIT,
            DATAVIEWCLEARLOG,
            DATAVIEWDELETEALLIMAGES,
            DATAVIEWEXITSESSION,
            DATAVIEWSCANNERBUSY,
            DATAVIEWDELETEIMAGE,
            DATAVIEWSCANNERSELECTEDSWITCHAPP,
            DATAVIEWBLUETOOTHWARNING,
            DATAVIEWDATALOGSIZEFULLWARNING,
            DATAVIEWIMAGELOGSIZEFULLWARNING,
            DATAVIEWSAVEDATAWARNING,
            DATAVIEWPLUGINMISSMATCHWARNING,
            DATAVIEWSAVEIMAGESETTINGSWARNING,
            DATAVIEWLOADSETTINGSBEFORECAPTUREWARNING,
            DATAVIEWLOADSETTINGSBEFORESCROLLWARNING,
            DATAVIEWIMAGESETTINGSWARNING,
            FIRMWAREBLUETOOTHMULTIPOINTWARNING,
            SMSOPENFILENOTFOUNDERROR,
            FIRMWARECOMPATIBLECONFIGURATIONWARNING,
            SMSOPENVALIDATIONERROR,
            SMSDELETEDEVICEWARNING,
            SMSPACKAGEINCOMPLETEWARNING,
            SMSLOCKOUTPLUGINEXPLANATION,
            SMSDEVICELIMITEXCEEDERROR,
            SMSNOPACKAGESELECTEDERROR,
            SMSSAVEUNSAVEDDATAWARNING,
            SMSEVENTSELECTIONERROR,
            SMSCONFIGINCOMPATIBLE,
            SMSADDNEWDEVICEGROUP,
            SMSCHANGEMODELINDEVICEGROUP,
            SMSDEVICEALREADYSELECTEDERROR,
            CFUSCANNERNOTFOUNDINFO,
            DLENABLEPARESING,
            DLEDATEFORMAT,
            DLECLEAR,
            DLEMEMORYEXCEEDED,
            DLERESET,
            DLEHELP,
            DLE_POPUPDROPERROR,
            SBARESETDIALOG,
            PBSFILENOTFOUND,
            CONFIGURATIONIMAGESETTINGSWARNING,
            STATCLOSE,
            STATCATEGORYRESET,
            SFUSTAGINGPACKAGEINCOMPLETEWARNING,
            SFUSTAGESAVEUNSAVEDDATAWARNING,
            SFUSTAGEFLASHDRIVENOTFOUND,
            STATOPENFILENOTFOUNDERROR,
            CONFIGURATIONFOLDEREXISTSERROR,
            OEMSMSDEVICELIMITEXCEEDERROR,
            FIRMWARESAMEWARNING,
            FIRMWAREDEFAULTSWARNING,
            OEMSMSNOPACKAGESELECTEDERROR,
            WarningInvalidFileName,
            WarningFileTooLargeToOpen,
            FileAccessError,
            FileNotFound,
            FileAlreadyExists,
            FileError,
            FW_UPDATE_INFO_MSG_02_20128433337E,
            FW_UPDATE_INFO_MSG_03_20132153E,
            DSLConfigPlugInMismatchCanNotUpdate,
            DSLConfigError,
            LoseUpdatedInfo = CHECKFORUPDATESCANCELWARNING,
            CheckUpdatesConnectionProblems = CONFIGURATIONNETWORKCONNECTIONERROR,
            CheckUpdatesWebServiceError = CHECKFORUPDATESWEBSERVICEERROR,
            CheckUpdatesProcessError = CHECKFORUPDATESINSTALLERROR,
            RestartApp = CHECKFORUPDATESRESTARTUTILITY,
            FindScannerNoScannersFound = DIRECTSELECTNOSCANNERS,
            FamilyUpdatedList = CONFIGURATIONSUPPORTEDMODELLIST,
            MT116_NoSelection = ADFACTIONDATAINVALIDERROR,
            QuestionLatestFirmwareVersionSave = CONFIGURATIONLATESTPLUGINSELECTEDWARNING,
            /// <summary>
            /// UnsavedPrefs and PreferenceChangesCouldNotFlashTheScanner are both PREFERENCESEXIT,
            /// so a handler can't tell them apart.
            /// </summary>
            UnsavedPrefs = PREFERENCESEXIT,
            PreferenceChangesCouldNotFlashTheScanner = PREFERENCESEXIT,
            ResetPrefs = PREFERENCESRESET,
            Downgrade = FIRMWAREDOWNGRADEWARNING,
            CustomFW = FIRMWARECUSTOMERUPDATEWARNING,
            DSLConfigPlugInNotFound = CONFIGURATIONOPENPLUGINNOTFOUNDERROR,
            DSLReadError = CONFIGURATIONREADERROR,
            LoseSettings = FIRMWAREDEFAULTSWARNING,
            /// <summary>
            /// These alias members of this enum, not IOReturnCodes. IOReturnCodes.FileNotFound is
            /// 1, while FileNotFound here has a different number, so converting between the two
            /// enums needs a mapping, not a cast.
            /// </summary>
            WarningFileNotFound = FileNotFound,
            WarningFileAccessDenied = FileAccessError,
            WarningInvalidPath = CONFIGURATIONFILEINVALIDPATHERROR,
            FileSaveError = FileError
        }

        public enum ModifyDataMode
        {
            Simple
        }

        public enum NGPluginTypes
        {
            Beta,
            Custom,
            Good
        }

        public enum RSMScannerStates
        {
            /// <summary>
            /// LoadFailed is 0, so a state that is never set reads as LoadFailed.
            /// </summary>
            LoadFailed,
            Online,
            FlashBeep,
            SuccessfulUpdate,
            UnsuccessfulUpdate,
            NotCurrentlyConnected
        }

        public enum ReportTypes
        {
            SingleBarcodeReport,
            FullBarcodeReport,
            ErrorBarcodeReport,
            ActivityReport,
            InventoryReport,
            OnlineInventoryReport,
            OfflineInventoryReport,
            ReleaseNotePairingBarcode,
            Understanding1DC,
            Understanding2DC,
            DefaultParamsSettings,
            MenuCodesList,
            MenuCodesSerialScan,
            MenuCodesListRSM,
            DataViewReport,
            HistoryReport,
            BatteryReport,
            WirelessReport,
            DataViewRSMScannerSelectionPrint,
            DefectMapView,
            NotificationReport,
            SMSReport,
            DLParsingReport,
            BiOpticReport,
            Statistics,
            BarcodeSingle1AcrossR,
            AssemblyFormNote,
            InterviewFormNote,
            BarcodeLabel107UpGreyLarge,
            BarcodeLabel4020011ROld,
            BarcodeSingle2AcrossR,
            DataEditFormat,
            ConfigurationInfo,
            HoldConfigurationResults,
            PerformNowConfigurationResults,
            RulesLibrary,
            ActionsLibrary,
            USBOPOSBarCodes,
            HostTransmitRules,
            HostTransmitActions,
            DataEditAdvanced,
            DataEditTruncation,
            DataEditTransmitControl,
            DataEditValidation,
            DataEditKeyTransmit,
            CustomBarCodes,
            ManufSettings,
            ReportMissedbarCodePrintOut,
            ReportSELFDESCRIBE,
            DataEditSubstitution,
            DataEditMacroPDF,
            ReportUPCSETTINGS,
            ReportCOMPORTSETTINGS,
            RULE_REPORT,
            RebootBarcode,
            SerialModeBarcode,
            /// <summary>
            /// BasicBarCodes is FullBarcodeReport (1) and ConfigurationSetting is
            /// ErrorBarcodeReport (2). ReportStatisticData here is Statistics, which is a different
            /// type and number from LoadDialogType.ReportStatisticData.
            /// </summary>
            BasicBarCodes = FullBarcodeReport,
            ConfigurationSetting = ErrorBarcodeReport,
            ReportStatisticData = Statistics
        }

        public enum ScannerCommunicationMode
        {
            /// <summary>
            /// Communication_Unkown is 0, so an unset mode reads as this.
            /// </summary>
            Communication_Unkown,
            Serial,
            USB
        }

        public enum SetDefaultsTypes
        {
            NDefaultMode
        }

        /// <summary>
        /// With no members, only 0 (the default) is ever used, and its ToString gives "0".
        /// </summary>
        public enum ScannerContext
        {

        }

        public enum ScannerPluginFileTypes
        {
            Flash,
            EditorFruFile
        }

        public enum ScannerObjectStates
        {
            /// <summary>
            /// Valid is 0, so a state that is never set reads as Valid.
            /// </summary>
            Valid,
            InvalidConfigurationFile,
            InvalidPlugin,
            ReadFailed,
            FirmwareResident
        }

        public enum ScannerPluginStatuses
        {
            /// <summary>
            /// NotInstalled is 0, so an unset status reads as NotInstalled.
            /// </summary>
            NotInstalled,
            Installed
        }

        public enum StagingStorageType
        {
            FlashDrive,
            ScannerDestination
        }
    }
}
