/*
 * Shows one of many message panels inside a single reusable window and reports back which action
 * the user picked. A caller creates the window and calls SetMessageDialogType with a
 * MessageDialogType value, plus a DataObject for the types that need input. The big switch builds
 * the matching panel, passes it that data, copies the panel's title into Title and the title
 * label, and adds the panel to gdChildContainer. It then sets an application-wide arrow cursor. A
 * panel ends the dialog by raising NGMessageRoutedEvent, whose Action is stored in ActionType
 * before the window closes; the close button stores CANCEL, and Escape closes without changing
 * ActionType. The Closing handler removes the cursor override set here, so the window's lifetime
 * brackets that cursor change.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NGSolutionGlobals;

namespace NGDialogs
{

    /// <summary>
    /// Interaction logic for MessageDialog.xaml
    /// </summary>
    public partial class MessageDialog : Window
    {
        /// <summary>
        /// The result the caller reads once the window has closed. It starts as CANCEL, so any
        /// close that does not assign it reads as CANCEL: Escape, the window's own close command,
        /// or a panel that never raises the message event. OnMessageAction and btnDialogClose_Click
        /// overwrite it, and the public ActionType setter can too.
        /// </summary>
        private GlobalEnumerations.MessageActionType _ActionType =
            GlobalEnumerations.MessageActionType.CANCEL;

        /// <summary>
        /// Backing field for the DataObject property. SetMessageDialogType never writes it, because
        /// inside that method the parameter named DataObject hides the property, so data passed
        /// there does not land here.
        /// </summary>
        private Object _DataObject;
        /// <summary>
        /// Backing field for ReturnDataObject. In this class it is read and written only through
        /// that property, so it holds whatever outside code stores there, and null otherwise.
        /// </summary>
        private Object _ReturnDataObject;

        /// <summary>
        /// The XAML tree is built first, which creates gdChildContainer and labDialogTitle for
        /// SetMessageDialogType to fill. The handlers are then attached once for this instance.
        /// Only SetMessageDialogType adds panels, so a window shown without calling it has an empty
        /// container and the default title.
        /// </summary>
        public MessageDialog()
        {
            InitializeComponent();
            // Runs after InitializeComponent and only once per instance. Calling it again would
            // attach every handler a second time, and OnMessageAction would then run twice for
            // each message event.
            GenerateEventHandlers();
        }

        /// <summary>
        /// Wires the window-level handlers the dialog relies on: Loaded, Closing for the cursor
        /// reset, and the routed message event that hosted panels raise to end the dialog with a
        /// chosen action.
        /// </summary>
        private void GenerateEventHandlers()
        {
            this.Loaded += new RoutedEventHandler(MessageDialog_Loaded);
            this.Closing += new CancelEventHandler(MessageDialog_Closing);
            // Registered on the window itself, so an NGMessageRoutedEvent raised by any element
            // inside the hosted panel reaches OnMessageAction on its route through the window.
            // This AddHandler overload does not receive events already marked handled. If an
            // element earlier on the route sets Handled, the event never arrives here and the
            // dialog stays open.
            this.AddHandler(NGMessageRoutedEvents.NGMessageRoutedEvent,
                   new RoutedEventHandler(OnMessageAction));
        }

        void MessageDialog_Loaded(object sender, RoutedEventArgs e)
        {
        }

        void MessageDialog_Closing(object sender, CancelEventArgs e)
        {
            // Clears the arrow set with the message, so the application's own cursors show again.
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Preview key events tunnel from the window down to the focused element, so this override
        /// sees every key press before the hosted panel does. Escape is consumed and closes the
        /// window without assigning _ActionType, so the caller gets CANCEL unless ActionType was
        /// set beforehand. Every other key is released and continues its normal route into the
        /// panel.
        /// </summary>
        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs args)
        {
            base.OnKeyDown(args);

            // Handled is set before the test so that, when the key is Escape, the event stops here
            // and no control in the panel also reacts to it while the window is closing. The else
            // branch clears the flag again for all other keys.
            args.Handled = true;
            // Matches compares the key carried by args with this gesture's key, Escape. The
            // target-element argument plays no part in that check for a key gesture, which is why
            // null is passed for it.
            KeyGesture kg = new KeyGesture(Key.Escape);
            if (kg.Matches(null, args))
            {
                Close();
            }
            else
            {
                // Resetting Handled to false lets every non-Escape key keep its normal tunnelling
                // and bubbling route. Text boxes, buttons and shortcuts inside the hosted panel
                // therefore still receive their keys.
                args.Handled = false;
            }
        }
		
        /// <summary>
        /// Builds the panel for MessageToShow and makes this window host it. DataObject is
        /// type-specific input and must match what the chosen case reads: a string for file, rule,
        /// package or memory-limit names, or a string array with at least two elements for the
        /// import and explanation cases. Some cases unbox an enum or Boolean, some need an
        /// RSMScanner or ScannerEx, and the file IO errors parse anything whose ToString is an
        /// IOCategory name. Cases that read nothing ignore it.
        /// </summary>
        public void SetMessageDialogType(GlobalEnumerations.MessageDialogType MessageToShow, Object DataObject)
        {
            // Every case follows the same order: create the panel, set its margin, pass any data,
            // copy the panel's title into Title, and add the panel to gdChildContainer. Most cases
            // pass data before reading the title, so a title the panel derives from that data is
            // picked up. A few cases read the title first, as noted where they occur. A value with
            // no case falls to default, adds nothing and keeps the existing Title.
            switch (MessageToShow)
            {
                case GlobalEnumerations.MessageDialogType.APPLICATIONERROR:
                {
                    // This panel is built with no input, so DataObject may be null or anything
                    // else for APPLICATIONERROR.
                    MessageApplicationError me = new MessageApplicationError();
                    // Thickness takes left, top, right and bottom in device-independent units, so
                    // this gives 16 above the panel, 10 to its right and none on the other sides.
                    // Each case in this switch applies these same four values, so changing the
                    // spacing means changing every case.
                    me.Margin = new Thickness(0, 16, 10, 0);
                    // The window title is taken from the panel's own title text block, so it shows
                    // whatever text the panel holds at this moment. Calling ToString on the Text
                    // string returns the same text.
                    this.Title = me.tbkMessageTitle.Text.ToString();
                    // Children.Add appends, and this method never clears gdChildContainer. Calling
                    // SetMessageDialogType a second time on the same window therefore adds a
                    // second panel instead of replacing the first, and Title then comes from the
                    // later panel.
                    this.gdChildContainer.Children.Add(me);
                }
                break;

                // Of the CHECKFORUPDATES message types in this switch, only
                // CHECKFORUPDATESAVAILABLE reads DataObject. The prompt, service error, install
                // error, cancel warning and restart cases need no input from the caller.
                case GlobalEnumerations.MessageDialogType.CHECKFORUPDATESPROMPT:
                {
                    MessageCheckForUpdatesPrompt mcfup = new MessageCheckForUpdatesPrompt();
                    mcfup.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mcfup.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcfup);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CHECKFORUPDATESAVAILABLE:
                {
                    // The as cast yields null when DataObject is missing or is not an
                    // AutoUpdateCheckEventArgs, and that null goes straight into the panel's
                    // constructor. How a missing result is shown is therefore up to that
                    // constructor, and no exception is raised at this point.
                    MessageCheckForUpdatesAvailable mcfua = new MessageCheckForUpdatesAvailable((DataObject as AutoUpdateCheckEventArgs));
                    mcfua.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mcfua.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcfua);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CHECKFORUPDATESWEBSERVICEERROR:
                {
                    MessageCheckForUpdatesWebServiceError mcfuwe = new MessageCheckForUpdatesWebServiceError();
                    mcfuwe.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mcfuwe.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcfuwe);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CHECKFORUPDATESINSTALLERROR:
                {
                    MessageCheckForUpdatesInstallError mcfuie = new MessageCheckForUpdatesInstallError();
                    mcfuie.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mcfuie.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcfuie);
                }
                break;

                // CONFIGURATIONNOMORETABSERROR reads no data, so the parameterless overload of
                // SetMessageDialogType is enough for it.
                case GlobalEnumerations.MessageDialogType.CONFIGURATIONNOMORETABSERROR:
                {
                    MessageConfigNoMoreTabsError mcoe = new MessageConfigNoMoreTabsError();
                    mcoe.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mcoe.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcoe);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONOPENVALIDATIONERROR:
                {
                    MessageConfigOpenValidationError mcove = new MessageConfigOpenValidationError();
                    mcove.Margin = new Thickness(0, 16, 10, 0);
                    // DataObject is expected to be the configuration file name as a string. Any
                    // other type, or null, reaches SetConfigurationFileName as null through the as
                    // cast rather than failing here.
                    mcove.SetConfigurationFileName(DataObject as string);
                    this.Title = mcove.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcove);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONREADERROR:
                {
                    MessageConfigReadError mcre = new MessageConfigReadError();
                    mcre.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mcre.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcre);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONOPENFILENOTFOUNDERROR:
                {
                    MessageConfigOpenFileNotFoundError mcofe = new MessageConfigOpenFileNotFoundError();
                    mcofe.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mcofe.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcofe);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONOPENPLUGINNOTFOUNDERROR:
                {
                    MessageConfigOpenPlugInNotFoundError mcopnfe = new MessageConfigOpenPlugInNotFoundError();
                    mcopnfe.Margin = new Thickness(0, 16, 10, 0);
                    // Same file-name contract as CONFIGURATIONOPENVALIDATIONERROR. The
                    // three-argument overload builds this same panel in the same way from its
                    // first data argument.
                    mcopnfe.SetConfigurationFileName(DataObject as string);
                    this.Title = mcopnfe.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcopnfe);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONGETSCANNERPLUGINNOTFOUNDERROR:
                {
                    MessageConfigGetScannerPlugInNotFoundError mcgspnfe =
                        new MessageConfigGetScannerPlugInNotFoundError();
                    mcgspnfe.Margin = new Thickness(0, 16, 10, 0);
                    // DataObject must be a non-null RSMScanner whose PlugIn is also non-null. The
                    // as cast gives null for any other type, and reading Model, PlugIn or
                    // FirmwareDisplayName through a null reference throws NullReferenceException
                    // before the panel is added or the cursor changes.
                    RSMScanner scanner = DataObject as RSMScanner;
                    mcgspnfe.SetScannerDetails(scanner.Model, scanner.PlugIn.FirmwareDisplayName, scanner.SerialNumber);
                    this.Title = mcgspnfe.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcgspnfe);
                }
                break;

                // FIRMWAREDOWNLOADCRADLEONLYERROR takes no data; only the panel's own title text
                // feeds the window title.
                case GlobalEnumerations.MessageDialogType.FIRMWAREDOWNLOADCRADLEONLYERROR:
                {
                    MessageFirmwareDownloadCradleOnlyError mfdcoe = new MessageFirmwareDownloadCradleOnlyError();
                    mfdcoe.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mfdcoe.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mfdcoe);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONSUPPORTEDMODELLIST:
                {
                    // The model list is filled before the margin or title is touched. A null or
                    // wrong-type DataObject therefore fails first, with a NullReferenceException
                    // inside AddSupportedModels when spv.Models is read.
                    SupportedModelList slist = new SupportedModelList();
                    AddSupportedModels(ref slist, DataObject as ScannerPlugInVersion);
                    slist.Margin = new Thickness(0, 16, 10, 0);
                    // The title is the panel's title text with PluginName appended directly, with
                    // no separator added here. For a panel title T and plug-in name P the window
                    // shows exactly T followed by P, so any spacing must already sit at the end of
                    // T. DataObject is cast a second time here and must still be a
                    // ScannerPlugInVersion.
                    this.Title = slist.tbkMessageTitle.Text.ToString() +
                        (DataObject as ScannerPlugInVersion).PluginName;
                    this.gdChildContainer.Children.Add(slist);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONTABCLOSEWARNING:
                {
                    MessageConfigTabCloseWarning mctcw = new MessageConfigTabCloseWarning();
                    mctcw.Margin = new Thickness(0, 16, 10, 0);
                    // In this case the title is copied before SetConfigurationName runs, so it
                    // reflects the panel as it was before the configuration name was applied.
                    // DataObject should be that name as a string.
                    this.Title = mctcw.tbkMessageTitle.Text.ToString();
                    mctcw.SetConfigurationName(DataObject as string);
                    this.gdChildContainer.Children.Add(mctcw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONAPPLICATIONCLOSEWARNING:
                {
                    MessageApplicationCloseWarning mcacw = new MessageApplicationCloseWarning();
                    mcacw.Margin = new Thickness(0, 16, 10, 0);
                    // Same order as the tab-close case: the title is read first, then the
                    // configuration name from DataObject is passed in as a string.
                    this.Title = mcacw.tbkMessageTitle.Text.ToString();
                    mcacw.SetConfigurationName(DataObject as string);
                    this.gdChildContainer.Children.Add(mcacw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONABORTWARNING:
                {
                    MessageAbortActionWarning mccw = new MessageAbortActionWarning();
                    mccw.Margin = new Thickness(0, 16, 10, 0);
                    // MessageAbortActionWarning serves both the abort and the restore warnings.
                    // True selects the abort form here and the next case passes false. The call
                    // comes before the title is read, so if the flag changes the title text, Title
                    // picks up the changed wording.
                    mccw.SetPopupText(true);
                    this.Title = mccw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mccw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONRESTOREWARNING:
                {
                    MessageAbortActionWarning mrcw = new MessageAbortActionWarning();
                    mrcw.Margin = new Thickness(0, 16, 10, 0);
                    // False picks the restore form of the same panel used for
                    // CONFIGURATIONABORTWARNING; otherwise the two cases are identical.
                    mrcw.SetPopupText(false);
                    this.Title = mrcw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mrcw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONNOMAILCLIENTERROR:
                {
                    MessageNoMailClientError mnmce = new MessageNoMailClientError();
                    mnmce.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mnmce.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mnmce);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONNODISKSPACEERROR:
                {
                    // DataObject is turned back into an IOCategory by parsing its ToString. A
                    // boxed IOCategory yields its member name and parses back to the same member,
                    // and a string holding a member name works too. A numeric string such as "3"
                    // parses to the value 3 whether or not a member has it. This overload is
                    // case-sensitive and throws ArgumentException for an unknown name, and a null
                    // DataObject throws NullReferenceException on ToString.
                    MessageNoDiskSpaceError mndse = new MessageNoDiskSpaceError(
                        (GlobalEnumerations.IOCategory)Enum.Parse(typeof(GlobalEnumerations.IOCategory),
                        DataObject.ToString()));
                    mndse.Margin = new Thickness(0, 16, 10, 0);
                    // The title comes from the panel's GetMessageTitle method instead of a text
                    // block field. The IOCategory-based panels in this switch share this pattern,
                    // and so does MessageFolderExistsError.
                    this.Title = mndse.GetMessageTitle();
                    this.gdChildContainer.Children.Add(mndse);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONFILEISREADONLYERROR:
                {
                    // Same IOCategory conversion as CONFIGURATIONNODISKSPACEERROR, so DataObject
                    // must be non-null and must render as a valid IOCategory name or number.
                    MessageFileIsReadOnlyError mfiroe = new MessageFileIsReadOnlyError(
                        (GlobalEnumerations.IOCategory)Enum.Parse(typeof(GlobalEnumerations.IOCategory),
                        DataObject.ToString()));
                    mfiroe.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mfiroe.GetMessageTitle();
                    this.gdChildContainer.Children.Add(mfiroe);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONFILEINUSEERROR:
                {
                    // Same IOCategory conversion and null rule as the other file IO error cases;
                    // only the panel type differs.
                    MessageFileInUseError mfiue = new MessageFileInUseError(
                        (GlobalEnumerations.IOCategory)Enum.Parse(typeof(GlobalEnumerations.IOCategory),
                        DataObject.ToString()));
                    mfiue.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mfiue.GetMessageTitle();
                    this.gdChildContainer.Children.Add(mfiue);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONFILEINVALIDPATHERROR:
                {
                    // Same IOCategory conversion as the cases above. An unparseable value throws
                    // ArgumentException from Enum.Parse before this panel exists.
                    MessageFileInvalidPathError mfipe = new MessageFileInvalidPathError(
                        (GlobalEnumerations.IOCategory)Enum.Parse(typeof(GlobalEnumerations.IOCategory),
                        DataObject.ToString()));
                    mfipe.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mfipe.GetMessageTitle();
                    this.gdChildContainer.Children.Add(mfipe);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONFILEVALIDATIONERROR:
                {
                    // Same IOCategory conversion. The panel type here is
                    // MessageFileSaveValidationError even though the message type is
                    // CONFIGURATIONFILEVALIDATIONERROR.
                    MessageFileSaveValidationError mfsve = new MessageFileSaveValidationError(
                        (GlobalEnumerations.IOCategory)Enum.Parse(typeof(GlobalEnumerations.IOCategory),
						 DataObject.ToString()));
                    mfsve.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mfsve.GetMessageTitle();
                    this.gdChildContainer.Children.Add(mfsve);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONIMPORTPLUGINSUCCESS:
                {
                    MessageImportPluginSuccess mips = new MessageImportPluginSuccess();
                    mips.Margin = new Thickness(0, 16, 10, 0);
                    // DataObject must be a string array with at least two elements, and elements 0
                    // and 1 go to SetPlugInFileName in that order. A non-array makes the as cast
                    // null, so indexing throws NullReferenceException. A one-element array throws
                    // IndexOutOfRangeException, and elements beyond index 1 are ignored.
                    string[] sFiles = DataObject as string[];
                    mips.SetPlugInFileName(sFiles[0], sFiles[1]);
                    this.Title = mips.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mips);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONIMPORTPLUGINALREADYEXISTS:
                {
                    MessageImpotPluginAlreadyExists mipae = new MessageImpotPluginAlreadyExists();
                    mipae.Margin = new Thickness(0, 16, 10, 0);
                    // Same two-element string array contract as the import-success case, with the
                    // same exceptions for a missing array or a short one.
                    string[] sFiles = DataObject as string[];
                    mipae.SetPlugInFileName(sFiles[0], sFiles[1]);
                    this.Title = mipae.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mipae);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONIMPORTPLUGINERROR:
                {
                    MessageImportPluginError mipe = new MessageImportPluginError();
                    mipe.Margin = new Thickness(0, 16, 10, 0);
                    // Unlike the two import cases above, this one takes a single file name string,
                    // not an array. A string array passed here becomes null through the as cast.
                    mipe.SetPlugInFileName(DataObject as string);
                    this.Title = mipe.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mipe);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONREMOVECABLETYPEWARNING:
                {
                    MessageRemoveCableTypeWarning mrctw = new MessageRemoveCableTypeWarning();
                    mrctw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mrctw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mrctw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CHECKFORUPDATESCANCELWARNING:
                {
                    MessageCancelCheckForUpdatesWarning mcfucw = new MessageCancelCheckForUpdatesWarning();
                    mcfucw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mcfucw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcfucw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CHECKFORUPDATESRESTARTUTILITY:
                {
                    MessageRestartUtilityPrompt mcfgp = new MessageRestartUtilityPrompt();
                    mcfgp.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mcfgp.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcfgp);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONNETWORKCONNECTIONERROR:
                {
                    MessageNetworkConnectionLostError mnclce = new MessageNetworkConnectionLostError();
                    mnclce.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mnclce.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mnclce);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFRULEMODIFYSWITCHMODEWARNING:
                {
                    MessageADFBackToSimpleWarning padfbts = new MessageADFBackToSimpleWarning();
                    padfbts.Margin = new Thickness(0, 16, 10, 0);
                    // Unboxing cast: DataObject must be a boxed ModifyDataMode. A null DataObject
                    // throws NullReferenceException, and a boxed value that cannot be unboxed to
                    // that enum throws InvalidCastException, before the panel is added.
                    padfbts.SetMode((GlobalEnumerations.ModifyDataMode)DataObject);
                    this.Title = padfbts.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padfbts);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFRULEMODIFYREMOVERULEWARNING:
                {
                    // Nothing is passed to this panel; the rule being removed is not named in the
                    // message built here.
                    MessageADFRemoveRuleWarning padfrrw = new MessageADFRemoveRuleWarning();
                    padfrrw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = padfrrw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padfrrw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFRULEMODIFYREMOVEACTIONWARNING:
                {
                    // ADFRULEMODIFYREMOVEACTIONWARNING and the last-action variant below use
                    // separate panel types and neither reads DataObject.
                    MessageADFRemoveActionWarning padfraw = new MessageADFRemoveActionWarning();
                    padfraw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = padfraw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padfraw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFRULEMODIFYREMOVELASTACTIONWARNING:
                {
                    MessageADFRemoveLastActionWarning padfrlaw = new MessageADFRemoveLastActionWarning();
                    padfrlaw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = padfrlaw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padfrlaw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFLIBRARYEXPORTSUCCESS:
                {
                    MessageADFExportLibrarySuccess padfels = new MessageADFExportLibrarySuccess();
                    padfels.Margin = new Thickness(0, 16, 10, 0);
                    // DataObject is the library file name as a string for SetLibraryFileName. The
                    // export error case below uses the same contract.
                    padfels.SetLibraryFileName(DataObject as string);
                    this.Title = padfels.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padfels);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFLIBRARYEXPORTERROR:
                {
                    MessageADFExportLibraryError padfele = new MessageADFExportLibraryError();
                    padfele.Margin = new Thickness(0, 16, 10, 0);
                    padfele.SetLibraryFileName(DataObject as string);
                    this.Title = padfele.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padfele);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFLIBRARYREMOVERULEWARNING:
                {
                    // Same panel type as ADFRULEMODIFYREMOVERULEWARNING, built with no extra
                    // setup, so nothing here distinguishes the library form of the message from
                    // the rule-editing form.
                    MessageADFRemoveRuleWarning padflrrw = new MessageADFRemoveRuleWarning();
                    padflrrw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = padflrrw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padflrrw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFLIBRARYIMPORTRULEERROR:
                {
                    MessageADFImportRuleError padfirer = new MessageADFImportRuleError();
                    padfirer.Margin = new Thickness(0, 16, 10, 0);
                    // The rule file name arrives as a string; a non-string gives null through the
                    // as cast.
                    padfirer.SetRuleFileName(DataObject as string);
                    this.Title = padfirer.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padfirer);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFLIBRARYIMPORTRULESUCCESS:
                {
                    MessageADFImportRuleSuccess padfirs = new MessageADFImportRuleSuccess();
                    padfirs.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = padfirs.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padfirs);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFRULEMODIFYERRORLIMIT:
                {
                    // ADFRULEMODIFYERRORLIMIT reads no data; the limit is not passed in from the
                    // caller.
                    MessageADFError padf = new MessageADFError();
                    padf.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = padf.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padf);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFRULEMODIFYACTIONMEMORYERROR:
                {
                    MessageADFActionMemoryError padame = new MessageADFActionMemoryError();
                    padame.Margin = new Thickness(0, 16, 10, 0);
                    // The memory limit arrives as a string, not a number. A boxed integer would
                    // become null through the as cast, so callers must format the limit as text
                    // first. The other memory-error cases below follow the same rule.
                    padame.SetMemoryLimit(DataObject as string);
                    this.Title = padame.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padame);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFRULEMODIFYCRITERIAMEMORYERROR:
                {
                    MessageADFCriteriaMemoryError padcme = new MessageADFCriteriaMemoryError();
                    padcme.Margin = new Thickness(0, 16, 10, 0);
                    // Same string memory-limit contract as the action memory error case above.
                    padcme.SetMemoryLimit(DataObject as string);
                    this.Title = padcme.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padcme);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFRULEMODIFYADDRULETOLIBRARYSUCCESS:
                {
                    MessageADFAddToLibrarySuccess padadls = new MessageADFAddToLibrarySuccess();
                    padadls.Margin = new Thickness(0, 16, 10, 0);
                    // The rule name is read from DataObject as a string. The save-rule warning,
                    // duplicate-rule error, add-to-library name error and incompatible-rule error
                    // cases use the same contract.
                    padadls.SetRuleName(DataObject as string);
                    this.Title = padadls.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padadls);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFRULEMODIFYSAVERULEWARNING:
                {
                    MessageADFSaveRuleWarning padsrw = new MessageADFSaveRuleWarning();
                    padsrw.Margin = new Thickness(0, 16, 10, 0);
                    padsrw.SetRuleName(DataObject as string);
                    this.Title = padsrw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padsrw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFRULEMODIFYSAVEDUPLICATERULEERROR:
                {
                    MessageADFDuplicateRuleError padder = new MessageADFDuplicateRuleError();
                    padder.Margin = new Thickness(0, 16, 10, 0);
                    padder.SetRuleName(DataObject as string);
                    this.Title = padder.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padder);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFRULEMODIFYINVALIDRULENAMEERROR:
                {
                    // The invalid-name message takes no data; the offending name is not shown
                    // through this call.
                    MessageADFInvalidRuleName padirn = new MessageADFInvalidRuleName();
                    padirn.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = padirn.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padirn);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFRULEADDTOLIBRARYNAMEERROR:
                {
                    MessageADFAddToLibraryNameError padinad = new MessageADFAddToLibraryNameError();
                    padinad.Margin = new Thickness(0, 16, 10, 0);
                    padinad.SetRuleName(DataObject as string);
                    this.Title = padinad.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padinad);
                }
                break;

                case GlobalEnumerations.MessageDialogType.BARCODEREBOOTWARNING:
                {
                    MessageRebootBarcodeWarning mrbw = new MessageRebootBarcodeWarning();
                    mrbw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mrbw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mrbw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFRULE_RULEMEMORYERROR:
                {
                    MessageADFRuleMemoryError padrme = new MessageADFRuleMemoryError();
                    padrme.Margin = new Thickness(0, 16, 10, 0);
                    // The memory limit is again a string here, the same as the action and criteria
                    // memory errors.
                    padrme.SetMemoryLimit(DataObject as string);
                    this.Title = padrme.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padrme);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFRULE_RULEINCOMPATIBLE:
                {
                    MessageADFIncompatibleRuleError padirr = new MessageADFIncompatibleRuleError();
                    padirr.Margin = new Thickness(0, 16, 10, 0);
                    padirr.SetRuleName(DataObject as string);
                    this.Title = padirr.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padirr);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFACTIONDATAINVALIDERROR:
                {
                    MessageInvalidActionValueError paidvs = new MessageInvalidActionValueError();
                    paidvs.Margin = new Thickness(0, 16, 10, 0);
                    // DataObject is read as a string and passed to SetDataType; anything else
                    // arrives as null.
                    paidvs.SetDataType(DataObject as string);
                    this.Title = paidvs.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(paidvs);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ADFRULE_MODIFYRULEMEMORYERROR:
                {
                    MessageADFRuleModifyMemoryError padrmme = new MessageADFRuleModifyMemoryError();
                    padrmme.Margin = new Thickness(0, 16, 10, 0);
                    // The string memory-limit contract matches the other ADF memory error cases.
                    padrmme.SetMemoryLimit(DataObject as string);
                    this.Title = padrmme.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(padrmme);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONFILEINVALIDERROR:
                {
                    MessageInvalidFileError mife = new MessageInvalidFileError();
                    mife.Margin = new Thickness(0, 16, 10, 0);
                    // The file name string for SetFileName; a non-string becomes null through the
                    // as cast.
                    mife.SetFileName(DataObject as string);
                    this.Title = mife.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mife);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONWHATISHOTSWAP:
                {
                    // The variable name mife is reused from the case above. Each case's braces
                    // give it its own scope, so the names do not clash; the same holds for tf,
                    // muf, mce and the other repeated names.
                    MessageWhatIsHotSwap mife = new MessageWhatIsHotSwap();
                    mife.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mife.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mife);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONGETPARAMETERCHOICE:
                {
                    MessageGetParameterChoice mife = new MessageGetParameterChoice(); 
                    mife.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mife.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mife);
                }
                break;

                // The three FIRMWARE warning cases starting here need no data from the caller.
                case GlobalEnumerations.MessageDialogType.FIRMWARENOPLUGINFORFIRMWARE:
                {
                    MessageNoPluginForExistingFirmwareWarning mce = new MessageNoPluginForExistingFirmwareWarning();
                    mce.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mce.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mce);
                }
                break;

                case GlobalEnumerations.MessageDialogType.FIRMWAREDOWNGRADEWARNING:
                {
                    MessageDowngradeFirmwareWarning mdfw = new MessageDowngradeFirmwareWarning();
                    mdfw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mdfw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdfw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.FIRMWARECUSTOMERUPDATEWARNING:
                {
                    MessageCustomerFirmwareUpdateWarning mcfuw = new MessageCustomerFirmwareUpdateWarning();
                    mcfuw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mcfuw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcfuw);
                }
                break;

                

                // The plain and DSL forms of the no-scanners message use two distinct panel types,
                // and neither reads DataObject.
                case GlobalEnumerations.MessageDialogType.DIRECTSELECTNOSCANNERS:
                {
                    MessageNoUSBScannersFound muf = new MessageNoUSBScannersFound();
                    muf.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = muf.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(muf);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DIRECTSELECTNOSCANNERSDSL:
                {
                    MessageNoUSBScannersFoundDSL muf = new MessageNoUSBScannersFoundDSL();
                    muf.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = muf.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(muf);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DSLOPEN:
                {
                    MessageDSLOpen muf = new MessageDSLOpen();
                    muf.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = muf.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(muf);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DSLOPENDIRECTSELECT:
                {
                    MessageDSLOpen muf = new MessageDSLOpen();
                    muf.Margin = new Thickness(0, 16, 10, 0);
                    // Same MessageDSLOpen panel as DSLOPEN, switched to direct-access mode before
                    // its title is read, so Title follows any text the switch changes.
                    muf.SwitchToDirectAccessMode();
                    this.Title = muf.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(muf);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DSLERROR:
                {
                    MessageDSLError muf = new MessageDSLError();
                    muf.Margin = new Thickness(0, 16, 10, 0);
                    // The error details are read from DataObject as a string.
                    muf.SetErrorDetails(DataObject as string);
                    this.Title = muf.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(muf);
                }
                break;

                case GlobalEnumerations.MessageDialogType.FIRMWAREINVALIDSELECTERROR:
                {
                    MessageFirmwareSelectError mise = new MessageFirmwareSelectError();
                    mise.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mise.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mise);
                }
                break;

                case GlobalEnumerations.MessageDialogType.FIRMWAREUPDATESCANNERMISSINGERROR:
                {
                    MessageFirmwareUpdateScannerError mise = new MessageFirmwareUpdateScannerError();
                    mise.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mise.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mise);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONINCOMPATIBLEERROR:
                {
                    MessageConfigIncompatible mcie = new MessageConfigIncompatible();
                    mcie.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mcie.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcie);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONFIRMWAREINCOMPATIBLEERROR:
                {
                    MessageConfigFirmwareIncompatible mcfie = new MessageConfigFirmwareIncompatible();
                    mcfie.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mcfie.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcfie);
                }
                break;

                case GlobalEnumerations.MessageDialogType.FIRMWAREDOWNLOADNOTSUPPORTEDERROR:
                {
                    MessageFirmwareDownloadNotSupportedError mfdnp = new MessageFirmwareDownloadNotSupportedError();
                    mfdnp.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mfdnp.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mfdnp);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONCABLESETTINGSCHANGEDWARNING:
                {
                    MessageCableSettingsChangedWarning mcscw = new MessageCableSettingsChangedWarning();
                    mcscw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mcscw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcscw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.FIRMWARERESTRICTIONFORBLUETOOTH:
                {
                    MessageFirmwareUpdateRestrictionForBluetooth mfub = new MessageFirmwareUpdateRestrictionForBluetooth();
                    mfub.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mfub.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mfub);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONLATESTPLUGINSELECTEDWARNING:
                {
                    // Unboxing cast to CompatiblePluginVersionStates, evaluated as the constructor
                    // argument. A null DataObject throws NullReferenceException before the panel
                    // exists.
                    MessageLatestPluginSelected mipsw = new MessageLatestPluginSelected((GlobalEnumerations.CompatiblePluginVersionStates)DataObject);
                    mipsw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mipsw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mipsw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.PREFERENCESRESET:
                {
                    // PREFERENCESRESET and PREFERENCESEXIT read no data.
                    MessagePreferencesReset mpiui = new MessagePreferencesReset();
                    mpiui.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mpiui.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mpiui);
                }
                break;

                case GlobalEnumerations.MessageDialogType.PREFERENCESEXIT:
                {
                    MessagePreferencesExit mpe = new MessagePreferencesExit();
                    mpe.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mpe.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mpe);
                }
                break;

                // None of the DATAVIEW cases that follow reads DataObject, so the parameterless
                // overload is enough for each of them.
                case GlobalEnumerations.MessageDialogType.DATAVIEWCLEARLOG:
                {
                    MessageDataViewClearLog mdvcl = new MessageDataViewClearLog();
                    mdvcl.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mdvcl.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdvcl);
                }
                break;


                case GlobalEnumerations.MessageDialogType.DATAVIEWDELETEALLIMAGES:
                {
                    MessageDataViewDeleteAllImages mdvdai = new MessageDataViewDeleteAllImages();
                    mdvdai.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mdvdai.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdvdai);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DATAVIEWEXITSESSION:
                {
                    MessageDataViewExitSession mdves = new MessageDataViewExitSession();
                    mdves.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mdves.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdves);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DATAVIEWSCANNERBUSY:
                {
                    MessageDataViewScannerBusy mdvsb = new MessageDataViewScannerBusy();
                    mdvsb.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mdvsb.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdvsb);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DATAVIEWDELETEIMAGE:
                {
                    MessageDataViewDeleteImage mdvdsb = new MessageDataViewDeleteImage();
                    mdvdsb.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mdvdsb.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdvdsb);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DATAVIEWSCANNERSELECTEDSWITCHAPP:
                {
                    MessageScannerSelectedInDataViewWarning mssidvw = new MessageScannerSelectedInDataViewWarning();
                    mssidvw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mssidvw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mssidvw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DATAVIEWBLUETOOTHWARNING:
                {
                    MessageDataViewBluetoothWarning mdvbw = new MessageDataViewBluetoothWarning();
                    mdvbw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mdvbw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdvbw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DATAVIEWDATALOGSIZEFULLWARNING:
                {
                    MessageDataViewDataLogFullWarning mdvdlfw = new MessageDataViewDataLogFullWarning();
                    mdvdlfw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mdvdlfw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdvdlfw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DATAVIEWIMAGELOGSIZEFULLWARNING:
                {
                    MessageDataViewImageLogFullWarning mdviflw = new MessageDataViewImageLogFullWarning();
                    mdviflw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mdviflw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdviflw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DATAVIEWSAVEDATAWARNING:
                {
                    MessageDataViewSaveDataWarning mdvsdw = new MessageDataViewSaveDataWarning();
                    mdvsdw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mdvsdw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdvsdw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DATAVIEWPLUGINMISSMATCHWARNING:
                {
                    MessageDataViewPlugInMissMatch mdvpmmw = new MessageDataViewPlugInMissMatch();
                    mdvpmmw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mdvpmmw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdvpmmw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DATAVIEWSAVEIMAGESETTINGSWARNING:
                {
                    MessageDataViewSaveImageSettingsWarning mdvsisw = new MessageDataViewSaveImageSettingsWarning();
                    mdvsisw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mdvsisw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdvsisw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DATAVIEWLOADSETTINGSBEFORECAPTUREWARNING:
                {
                    MessageDataViewLoadSettingsBeforeCaptureWarning mdvncw = new MessageDataViewLoadSettingsBeforeCaptureWarning();
                    mdvncw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mdvncw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdvncw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DATAVIEWLOADSETTINGSBEFORESCROLLWARNING:
                {
                    MessageDataViewLoadSettingsBeforeScrollWarning mdvncw = new MessageDataViewLoadSettingsBeforeScrollWarning();
                    mdvncw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mdvncw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdvncw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DATAVIEWIMAGESETTINGSWARNING:
                {
                    // DATAVIEWIMAGESETTINGSWARNING uses MessageImageSettingsBaseLine, while
                    // CONFIGURATIONIMAGESETTINGSWARNING further down uses
                    // MessageDataViewCustomDefaultsWarning; the two are separate panels.
                    MessageImageSettingsBaseLine misbl = new MessageImageSettingsBaseLine();
                    misbl.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = misbl.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(misbl);
                }
                break;

                case GlobalEnumerations.MessageDialogType.FIRMWAREBLUETOOTHMULTIPOINTWARNING:
                {
                    MessageFirmwareBluetoothMultipointWarning mfbmp = new MessageFirmwareBluetoothMultipointWarning();
                    mfbmp.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mfbmp.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mfbmp);
                }
                break;

                case GlobalEnumerations.MessageDialogType.SMSOPENFILENOTFOUNDERROR:
                {
                    MessageSMSOpenFileNotFoundError mcofe = new MessageSMSOpenFileNotFoundError();
                    mcofe.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mcofe.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcofe);
                }
                break;

                case GlobalEnumerations.MessageDialogType.FIRMWARECOMPATIBLECONFIGURATIONWARNING:
                {
                    MessageCompatibleConfigWarning mfbmp = new MessageCompatibleConfigWarning();
                    mfbmp.Margin = new Thickness(0, 16, 10, 0);
                     // Unboxing cast: DataObject must be a boxed FirmwareCompareReturnCodes. It is
                     // passed after the margin is set and before the title is read.
                     mfbmp.SetFirmwareState((GlobalEnumerations.FirmwareCompareReturnCodes)DataObject );
                    this.Title = mfbmp.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mfbmp);
                }
                break;

                case GlobalEnumerations.MessageDialogType.SMSOPENVALIDATIONERROR:
                {
                     MessageSMSOpenValidationError mcove = new MessageSMSOpenValidationError();
                    mcove.Margin = new Thickness(0, 16, 10, 0);
                    // The SMS file name arrives as a string; as String is the same as as string.
                    mcove.SetSMSFileName(DataObject as String);
                    this.Title = mcove.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcove);
                }
                break;

                case GlobalEnumerations.MessageDialogType.SMSDELETEDEVICEWARNING:
                {
                    MessageSMSDeleteDeviceWarning mdsdw = new MessageSMSDeleteDeviceWarning();
                    mdsdw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mdsdw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdsdw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.SMSPACKAGEINCOMPLETEWARNING:
                {
                    MessageSMSPackageIncompleteWarning mce = new MessageSMSPackageIncompleteWarning();
                    mce.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mce.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mce);
                }
                break;

                case GlobalEnumerations.MessageDialogType.SMSLOCKOUTPLUGINEXPLANATION:
                {
                    // These are explicit casts, not as casts. A DataObject that is not a String[]
                    // throws InvalidCastException, and a null one throws NullReferenceException
                    // when indexed. The array needs at least two elements, which become the
                    // constructor's two arguments in order. The array is cast twice, once for each
                    // element.
                    MessageGenericWhatIsthis wit = new MessageGenericWhatIsthis(((String[])DataObject)[0], ((String[])DataObject)[1]);
                    wit.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = wit.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(wit);
                }
                break;

                case GlobalEnumerations.MessageDialogType.SMSDEVICELIMITEXCEEDERROR:
                {
                    MessageSMSDeviceLimitExceedError sldee = new MessageSMSDeviceLimitExceedError();
                    sldee.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = sldee.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(sldee);
                }
                break;

                case GlobalEnumerations.MessageDialogType.SMSNOPACKAGESELECTEDERROR:
                {
                    MessageSMSNoConfigFileSelectedError mce = new MessageSMSNoConfigFileSelectedError();
                    mce.setText(true); //load package
                    mce.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mce.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mce);
                }
                break;

                case GlobalEnumerations.MessageDialogType.SMSSAVEUNSAVEDDATAWARNING:
                {
                    MessageSavedUnsavedSMSDataWarning sssud = new MessageSavedUnsavedSMSDataWarning();
                    // SetPackageName runs before the margin and title are set. DataObject is the
                    // package name as a string.
                    sssud.SetPackageName(DataObject as string);
                    sssud.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = sssud.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(sssud);
                }
                break;

                case GlobalEnumerations.MessageDialogType.SMSEVENTSELECTIONERROR:
                {
                     // SMSEVENTSELECTIONERROR reads no data.
                     MessageSMSEventSelectionError sess = new MessageSMSEventSelectionError();
                    sess.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = sess.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(sess);
                }
                break;

                case GlobalEnumerations.MessageDialogType.SMSCONFIGINCOMPATIBLE:
                {
                     // Same two-element String[] contract and explicit casts as
                     // SMSLOCKOUTPLUGINEXPLANATION, with the same exceptions for a wrong type, a
                     // null value or a short array.
                     MessageSMSConfigIncompatible mcie = new MessageSMSConfigIncompatible(((String[])DataObject)[0], ((String[])DataObject)[1]);
                    mcie.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mcie.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcie);
                }
                break;

                case GlobalEnumerations.MessageDialogType.SMSADDNEWDEVICEGROUP:
                {
                    // The device-group add and model-change messages both take no data.
                    MessageAddNewDeviceGroup mnsdg = new MessageAddNewDeviceGroup();
                    mnsdg.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mnsdg.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mnsdg);
                }
                break;

                case GlobalEnumerations.MessageDialogType.SMSCHANGEMODELINDEVICEGROUP:
                {
                    MessageChangeModelInDeviceGroup mmidg = new MessageChangeModelInDeviceGroup();
                                        mmidg.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mmidg.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mmidg);
                }
                break;

                 case GlobalEnumerations.MessageDialogType.SMSDEVICEALREADYSELECTEDERROR:
                {
                    MessageSMSDeviceAlreadySelectedError msdas = new MessageSMSDeviceAlreadySelectedError();
                    msdas.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = msdas.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(msdas);
                }
                break;
                
 
				
				
				case GlobalEnumerations.MessageDialogType.CFUSCANNERNOTFOUNDINFO:
                {
                    // Explicit cast to SortedDictionary<string, ScannerPlugInVersion>. A
                    // dictionary of another type throws InvalidCastException, while a null
                    // DataObject passes through the cast unchanged into the constructor.
                    MessageCheckForUpdatesScannerNotFoundInfo cfusf = new MessageCheckForUpdatesScannerNotFoundInfo((System.Collections.Generic.SortedDictionary<string,ScannerPlugInVersion>)DataObject);
                    cfusf.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = cfusf.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(cfusf);
                }
                break;
				

                /// DL
                case GlobalEnumerations.MessageDialogType.DLENABLEPARESING:
                {
                    DLEnableParsingMessage tf = new DLEnableParsingMessage();
                    tf.Margin = new Thickness(0, 16, 10, 0);
                    // The DL panels expose their titles under different names:
                    // tbEnableMessageTitle here, and DialogName, tbTitle or tbkMessageTitle below.
                    // Their Text string is used directly without ToString.
                    this.Title = tf.tbEnableMessageTitle.Text;
                    this.gdChildContainer.Children.Add(tf);
                }
                break;
                case GlobalEnumerations.MessageDialogType.DLEDATEFORMAT:
                {
                    // Here DataObject is the method's parameter, which hides the property of the
                    // same name. A reassignment made through this ref therefore changes only that
                    // parameter for the rest of this call. The caller's variable and the
                    // DataObject property keep their values, but changes made inside the
                    // referenced object itself are shared.
                    DLDateFormat tf = new DLDateFormat(ref DataObject);
                    tf.Margin = new Thickness(0, 16, 10, 0);
                    // The title comes from the panel's DialogName member instead of a text block.
                    this.Title = tf.DialogName;
                     this.gdChildContainer.Children.Add(tf);
                }
                break;
                case GlobalEnumerations.MessageDialogType.DLECLEAR:
                {
                    DLClearMessage tf = new DLClearMessage();
                    tf.Margin = new Thickness(0, 16, 10, 0);
                    // DLClearMessage names its title block tbTitle rather than tbkMessageTitle.
                    this.Title = tf.tbTitle.Text;

                    this.gdChildContainer.Children.Add(tf);
                }
                break;
                case GlobalEnumerations.MessageDialogType.DLEMEMORYEXCEEDED:
                {
                    DL_MemoryExceededMessage tf = new DL_MemoryExceededMessage();
                    tf.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = tf.tbkMessageTitle.Text;

                    this.gdChildContainer.Children.Add(tf);
                }
                break;
                case GlobalEnumerations.MessageDialogType.DLERESET:
                {
                    DL_ResetToDefaultsMessage tf = new DL_ResetToDefaultsMessage();
                    tf.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = tf.tbkMessageTitle.Text;

                    this.gdChildContainer.Children.Add(tf);
                }
                break;
                case GlobalEnumerations.MessageDialogType.DLEHELP:
                {
                    DL_HelpMessage tf = new DL_HelpMessage();
                    tf.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = tf.tbkMessageTitle.Text;

                    this.gdChildContainer.Children.Add(tf);
                }
                break;
                case GlobalEnumerations.MessageDialogType.DLE_POPUPDROPERROR:
                {
                    DL_PopupDropError tf = new DL_PopupDropError();
                    tf.Margin = new Thickness(0, 16, 10, 0);

                    this.Title = tf.tbkMessageTitle.Text;
                    this.gdChildContainer.Children.Add(tf);
                }
                break;

                case GlobalEnumerations.MessageDialogType.SBARESETDIALOG:
                {
                    // The statistics reset and file-not-found panels read their titles from
                    // tbTitle and need no data.
                    StatisticsResetAll sbad = new StatisticsResetAll();
                    sbad.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = sbad.tbTitle.Text;
                     this.gdChildContainer.Children.Add(sbad);
                }
                break;
                case GlobalEnumerations.MessageDialogType.PBSFILENOTFOUND:
                {
                    StatisticsFileNotFound sbad = new StatisticsFileNotFound();
                    sbad.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = sbad.tbTitle.Text;
                     this.gdChildContainer.Children.Add(sbad);
                }
                break;
                case GlobalEnumerations.MessageDialogType.CONFIGURATIONIMAGESETTINGSWARNING:
                {
                     // No data is read. CONFIGURATIONIMAGESETTINGSWARNING is served by a DataView
                     // panel type.
                     MessageDataViewCustomDefaultsWarning mdvsisw = new MessageDataViewCustomDefaultsWarning();
                    mdvsisw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mdvsisw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdvsisw);
                }
                break;
                case GlobalEnumerations.MessageDialogType.STATCLOSE:
                {
                    // DataObject goes to the constructor as a string, so the panel already has it
                    // when its title is read.
                    StatisticsCloseTab mdvsisw = new StatisticsCloseTab(DataObject as String);
                    mdvsisw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mdvsisw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdvsisw);
                }
                break;
                case GlobalEnumerations.MessageDialogType.STATCATEGORYRESET:
                {
                    StatisticsResetCategory mdvsisw = new StatisticsResetCategory();
                    mdvsisw.Margin = new Thickness(0, 16, 10, 0);
                    // StatisticsResetCategory also uses tbTitle and needs no data.
                    this.Title = mdvsisw.tbTitle.Text;
                    this.gdChildContainer.Children.Add(mdvsisw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.SFUSTAGINGPACKAGEINCOMPLETEWARNING:
                {
                    MessageStagingPackageIncompleteWarning mce = new MessageStagingPackageIncompleteWarning();
                    mce.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mce.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mce);
                }
                break;

                case GlobalEnumerations.MessageDialogType.SFUSTAGESAVEUNSAVEDDATAWARNING:
                {
                    MessageSavedUnsavedStagingDataWarning sssud = new MessageSavedUnsavedStagingDataWarning();
                    // Same order as the SMS unsaved-data case: the package name from DataObject is
                    // set first, then the margin and title.
                    sssud.SetPackageName(DataObject as string);
                    sssud.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = sssud.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(sssud);
                }
                break;

                case GlobalEnumerations.MessageDialogType.SFUSTAGEFLASHDRIVENOTFOUND:
                {
                    StagingFlashDriveFileNotFound mce = new StagingFlashDriveFileNotFound();
                    mce.Margin = new Thickness(0, 16, 10, 0);
                    // The staging flash-drive message reads its title from tbTitle and takes no
                    // data.
                    this.Title = mce.tbTitle.Text;
                    this.gdChildContainer.Children.Add(mce);
                }
                break;

                case GlobalEnumerations.MessageDialogType.STATOPENFILENOTFOUNDERROR:
                {
                    MessageSTATOpenFileNotFoundError mcofe = new MessageSTATOpenFileNotFoundError();
                    mcofe.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mcofe.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mcofe);
                }
                break;

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONFOLDEREXISTSERROR:
                {
                    MessageFolderExistsError mcfe = new MessageFolderExistsError();
                    mcfe.Margin = new Thickness(0, 16, 10, 0);
                    // This case takes no IOCategory, but like the file IO panels it gets its title
                    // from GetMessageTitle.
                    this.Title = mcfe.GetMessageTitle();
                    this.gdChildContainer.Children.Add(mcfe);
                }
                break;

                case GlobalEnumerations.MessageDialogType.OEMSMSDEVICELIMITEXCEEDERROR:
                {
                    MessageSMSDeviceLimitExceedError sldee = new MessageSMSDeviceLimitExceedError();
                    sldee.Margin = new Thickness(0, 16, 10, 0);
                    // Same panel type as SMSDEVICELIMITEXCEEDERROR. IsFlashDrive is set before the
                    // title is read, and this flag is the only difference between the two cases
                    // here.
                    sldee.IsFlashDrive = true;
                    this.Title = sldee.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(sldee);
                }
                break;
				
				case GlobalEnumerations.MessageDialogType.FIRMWARESAMEWARNING:
                {
                    // Unboxing cast: DataObject must be a boxed Boolean handed to the constructor.
                    // A null or non-Boolean value throws before the panel is created.
                    MessageSameFirmwareWarning mssfw = new MessageSameFirmwareWarning((Boolean)DataObject);
                    mssfw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mssfw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mssfw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.FIRMWAREDEFAULTSWARNING:
                {
                    MessageUpdateFWSetToDefaultWarning muswd = new MessageUpdateFWSetToDefaultWarning();
                    muswd.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = muswd.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(muswd);
                }
                break;

                case GlobalEnumerations.MessageDialogType.OEMSMSNOPACKAGESELECTEDERROR:
                {
                    MessageSMSNoConfigFileSelectedError mce = new MessageSMSNoConfigFileSelectedError();
                    mce.setText(false); //load configuration
                    mce.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mce.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mce);
                }
                break;

                case GlobalEnumerations.MessageDialogType.FindScannerDeviceNotSupported:
                {
                    MessageDeviceNotSupportedError mdnse = new MessageDeviceNotSupportedError();
                    mdnse.Margin = new Thickness(0, 16, 10, 0);
                    // DataObject must be an RSMScanner; its plug-in is not read, since a scanner
                    // with no plug-in is the reason for this message.
                    RSMScanner scanner = DataObject as RSMScanner;
                    mdnse.SetScannerDetails(scanner.Model, scanner.SerialNumber);
                    this.Title = mdnse.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdnse);
                }
                break;

                case GlobalEnumerations.MessageDialogType.FindScannerDeviceNotSupportedByProductReleaseSettings:
                {
                    MessageDeviceNotSupportedError mdnse = new MessageDeviceNotSupportedError();
                    mdnse.Margin = new Thickness(0, 16, 10, 0);
                    // Same data contract as FindScannerDeviceNotSupported: an RSMScanner of which
                    // only Model and SerialNumber are read, so a null or wrong-type DataObject
                    // throws NullReferenceException.
                    RSMScanner scanner = DataObject as RSMScanner;
                    mdnse.SetScannerDetails(scanner.Model, scanner.SerialNumber);
                    // Same panel as FindScannerDeviceNotSupported, switched to the
                    // product-release-settings wording before its title is read.
                    mdnse.SwitchToProductReleaseSettingsMode();
                    this.Title = mdnse.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdnse);
                }
                break;

                case GlobalEnumerations.MessageDialogType.FindScannerLoadingParameters:
                {
                    // The loading-parameters warning and the USB or VIS reminder below take no
                    // data.
                    MessageFindScannerLoadingParametersWarning mfslpw = new MessageFindScannerLoadingParametersWarning();
                    mfslpw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mfslpw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mfslpw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.USBOrVISLoadReminder:
                {
                    MessageUSBOrVISLoadReminder muvlr = new MessageUSBOrVISLoadReminder();
                    muvlr.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = muvlr.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(muvlr);
                }
                break;

                case GlobalEnumerations.MessageDialogType.OemKeyboardToUSBHID:
                {
                    MessageOemKeyboardToUSBHIDWarning mokuw = new MessageOemKeyboardToUSBHIDWarning();
                    mokuw.Margin = new Thickness(0, 16, 10, 0);
                    // DataObject must be the ScannerEx row the configuration is loaded into.
                    ScannerEx scanner = DataObject as ScannerEx;
                    mokuw.SetScannerDetails(scanner.Model, scanner.SerialNumber);
                    this.Title = mokuw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mokuw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.ScannerAlreadyInConfigDialog:
                {
                    MessageScannerAlreadyInUseError msaiue = new MessageScannerAlreadyInUseError();
                    msaiue.Margin = new Thickness(0, 16, 10, 0);
                    // DataObject must be the ScannerEx row that is open elsewhere.
                    ScannerEx scanner = DataObject as ScannerEx;
                    msaiue.SetScannerDetails(scanner.Model, scanner.SerialNumber);
                    this.Title = msaiue.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(msaiue);
                }
                break;

                case GlobalEnumerations.MessageDialogType.FW_UPDATE_INFO_MSG_02_20128433337E:
                {
                    // No data is read for this message type.
                    MessageFirmwareUpdateDetailsInfo mfudi = new MessageFirmwareUpdateDetailsInfo();
                    mfudi.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mfudi.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mfudi);
                }
                break;

                case GlobalEnumerations.MessageDialogType.FW_UPDATE_INFO_MSG_03_20132153E:
                {
                    // An unboxing cast: DataObject must be a boxed Boolean, true when several
                    // scanners are selected.
                    MessageFirmwareKeepSettingsInfo mfksi = new MessageFirmwareKeepSettingsInfo((Boolean)DataObject);
                    mfksi.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mfksi.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mfksi);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DSLConfigError:
                {
                    MessageDSLConfigError mdce = new MessageDSLConfigError();
                    mdce.Margin = new Thickness(0, 16, 10, 0);
                    // The configuration file name as a string, the same contract as the other
                    // SetConfigurationFileName cases.
                    mdce.SetConfigurationFileName(DataObject as string);
                    this.Title = mdce.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdce);
                }
                break;

                case GlobalEnumerations.MessageDialogType.DSLConfigPlugInMismatchCanNotUpdate:
                {
                    // The plug-in mismatch warning takes no data.
                    MessageDSLConfigPlugInMismatchWarning mdcpmw = new MessageDSLConfigPlugInMismatchWarning();
                    mdcpmw.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mdcpmw.tbkMessageTitle.Text.ToString();
                    this.gdChildContainer.Children.Add(mdcpmw);
                }
                break;

                case GlobalEnumerations.MessageDialogType.FileNotFound:
                {
                    // Same IOCategory conversion as the earlier file IO error cases. The six cases
                    // starting here differ only in panel type, and each throws for a null
                    // DataObject.
                    MessageFileNotFoundError mfnfe = new MessageFileNotFoundError(
                        (GlobalEnumerations.IOCategory)Enum.Parse(typeof(GlobalEnumerations.IOCategory),
                        DataObject.ToString()));
                    mfnfe.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mfnfe.GetMessageTitle();
                    this.gdChildContainer.Children.Add(mfnfe);
                }
                break;

                case GlobalEnumerations.MessageDialogType.FileAccessError:
                {
                    MessageFileAccessDeniedError mfade = new MessageFileAccessDeniedError(
                        (GlobalEnumerations.IOCategory)Enum.Parse(typeof(GlobalEnumerations.IOCategory),
                        DataObject.ToString()));
                    mfade.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mfade.GetMessageTitle();
                    this.gdChildContainer.Children.Add(mfade);
                }
                break;

                case GlobalEnumerations.MessageDialogType.FileAlreadyExists:
                {
                    MessageFileAlreadyExistsError mfaee = new MessageFileAlreadyExistsError(
                        (GlobalEnumerations.IOCategory)Enum.Parse(typeof(GlobalEnumerations.IOCategory),
                        DataObject.ToString()));
                    mfaee.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mfaee.GetMessageTitle();
                    this.gdChildContainer.Children.Add(mfaee);
                }
                break;

                case GlobalEnumerations.MessageDialogType.FileError:
                {
                    MessageFileIOError mfioe = new MessageFileIOError(
                        (GlobalEnumerations.IOCategory)Enum.Parse(typeof(GlobalEnumerations.IOCategory),
                        DataObject.ToString()));
                    mfioe.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mfioe.GetMessageTitle();
                    this.gdChildContainer.Children.Add(mfioe);
                }
                break;

                case GlobalEnumerations.MessageDialogType.WarningInvalidFileName:
                {
                    MessageInvalidFileNameError mifne = new MessageInvalidFileNameError(
                        (GlobalEnumerations.IOCategory)Enum.Parse(typeof(GlobalEnumerations.IOCategory),
                        DataObject.ToString()));
                    mifne.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mifne.GetMessageTitle();
                    this.gdChildContainer.Children.Add(mifne);
                }
                break;

                case GlobalEnumerations.MessageDialogType.WarningFileTooLargeToOpen:
                {
                    MessageFileTooLargeError mftle = new MessageFileTooLargeError(
                        (GlobalEnumerations.IOCategory)Enum.Parse(typeof(GlobalEnumerations.IOCategory),
                        DataObject.ToString()));
                    mftle.Margin = new Thickness(0, 16, 10, 0);
                    this.Title = mftle.GetMessageTitle();
                    this.gdChildContainer.Children.Add(mftle);
                }
                break;

                // An unlisted message type adds no panel. The code after the switch still copies
                // the current Title into the label and sets the arrow cursor.
                default:
                break;
            }
            // The label is set from Title once, after the switch, so each case only needs to set
            // Title. In the default case it shows whatever Title held before the call.
            this.labDialogTitle.Content = this.Title;
            // Sets the cursor globally for the whole application, not only for this window, so a
            // busy cursor set by the caller gives way to the arrow while the user answers. Closing
            // the dialog clears the override.
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
        }

        /// <summary>
        /// For message types that take no data: the same as the two-argument form with a null
        /// DataObject.
        /// </summary>
        public void SetMessageDialogType(GlobalEnumerations.MessageDialogType MessageToShow)
        {
            // Types whose case dereferences, unboxes or parses DataObject throw when given null.
            // Examples are the file IO errors through ToString, the Boolean and enum unboxing
            // cases, and the scanner-details cases.
            this.SetMessageDialogType(MessageToShow, null);
        }

        /// <summary>
        /// A narrow overload with two data slots that recognises only
        /// CONFIGURATIONOPENPLUGINNOTFOUNDERROR. Any other type adds nothing and only copies the
        /// existing Title into the label. Unlike the two-argument form it does not set
        /// Mouse.OverrideCursor, so the caller's cursor stays in effect while this dialog is open.
        /// </summary>
        public void SetMessageDialogType(GlobalEnumerations.MessageDialogType DialogToShow, Object DataObject1, Object DataObject2)
        {
            switch (DialogToShow)
            {

                case GlobalEnumerations.MessageDialogType.CONFIGURATIONOPENPLUGINNOTFOUNDERROR:
                    {
                        MessageConfigOpenPlugInNotFoundError mcopnfe = new MessageConfigOpenPlugInNotFoundError();
                        mcopnfe.Margin = new Thickness(0, 16, 10, 0);
                        // Builds the same panel as the two-argument form does for this type, with
                        // DataObject1 as the configuration file name string.
                        mcopnfe.SetConfigurationFileName(DataObject1 as string);
                        this.Title = mcopnfe.tbkMessageTitle.Text.ToString();
                        this.gdChildContainer.Children.Add(mcopnfe);
                    }
                    break;

                default:
                    break;
            }//switch end
            this.labDialogTitle.Content = this.Title;
        }

        /// <summary>
        /// Copies each entry of spv.Models into the panel one by one in index order; an empty
        /// Models list leaves the panel without models. spv must be non-null, since Models is read
        /// before the loop's first check.
        /// </summary>
        private void AddSupportedModels(ref SupportedModelList container, ScannerPlugInVersion spv)
        {
            for (int i = 0; i< spv.Models.Count; i++)
            {
                container.AddModel(spv.Models[i]);
            }
        }

		/// <summary>
		/// Plain storage for a caller's data object, with no logic in either accessor.
		/// SetMessageDialogType neither reads nor writes it, because inside that method the
		/// parameter named DataObject hides this property.
		/// </summary>
		public Object DataObject
        {
            get
            {
                return this._DataObject;
            }
            set
            {
                this._DataObject = value;
            }
        }

        /// <summary>
        /// Plain storage with no logic. Nothing else in this class assigns it, so it holds only
        /// what outside code sets through this property.
        /// </summary>
        public Object ReturnDataObject
        {
            get
            {
                return this._ReturnDataObject;
            }
            set
            {
                this._ReturnDataObject = value;
            }
        }

        /// <summary>
        /// The dialog's result. OnMessageAction stores the panel's chosen action here and the close
        /// button stores CANCEL. The public setter lets code preset a value, and closing with
        /// Escape keeps whatever value is already there.
        /// </summary>
        public GlobalEnumerations.MessageActionType ActionType
        {
            get
            {
                return this._ActionType;
            }
            set
            {
                this._ActionType = value;
            }
        }

        /// <summary>
        /// Ends the dialog when a hosted panel raises NGMessageRoutedEvent. The action is stored
        /// before Close, so it is in place while the Closing handler runs and when the caller reads
        /// ActionType. args must be NGMessageRoutedEventArgs; with any other type the as cast gives
        /// null and reading Action throws NullReferenceException.
        /// </summary>
        private void OnMessageAction(object sender, RoutedEventArgs args)
        {
            this._ActionType = (args as NGMessageRoutedEventArgs).Action;
            Close();
        }

        private void btnDialogClose_Click(object sender, RoutedEventArgs e)
        {
            // CANCEL is assigned explicitly, so the button reports CANCEL even if ActionType had
            // been set to another value earlier through the property.
            this._ActionType = GlobalEnumerations.MessageActionType.CANCEL;
            Close();
        }

        /// <summary>
        /// Lets the user drag the window by its menu bar. DragMove throws InvalidOperationException
        /// unless the left mouse button is down, so the check stops right or middle clicks on the
        /// bar from raising it.
        /// </summary>
        private void gdDialogMenuBar_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }

        private void Exit()
        {
            Close();
        }
    }

}
