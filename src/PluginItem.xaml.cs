/*
 * Displays one scanner plugin as a card: header, tooltip, picture, firmware version count, release
 * notes and model list, all filled once from the plugin passed to the constructor. Each firmware
 * version becomes a PluginVersionItem in stkVersionList, and its selection is forwarded through
 * this control's own PluginSelected event. Only the first version shows until the expander button
 * toggles the rest, and the list opens by itself when there are several versions and any is
 * unavailable. A three-tab control drives header styles and a save button that writes the release
 * notes or model list to a text file at a path from NGCommonDialogs.SaveTexFile.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using NGSolutionGlobals;
using NGApplicationManager;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for PluginItem.xaml
    /// </summary>
    public partial class PluginItem : UserControl
    {
        #region delegates & events
        /// <summary>
        /// Same signature as the child PluginVersionItem's delegate, so tempVersion_PluginSelected
        /// can hand a child's choice straight on.
        /// </summary>
        public delegate void PluginSelectedDelegate(ScannerPlugInVersion SelectedItem);
        /// <summary>
        /// Raised with whichever version the user picked in any child PluginVersionItem of this
        /// card.
        /// </summary>
        public event PluginSelectedDelegate PluginSelected; 
        #endregion

        #region Members (data)
        /// <summary>
        /// Stored by the plugin constructor or the CurrentPlugin setter, but the card's content is
        /// built from it only in the constructor.
        /// </summary>
        private ScannerPlugIn _CurrentPlugin;
        /// <summary>
        /// Starts false to match LoadVersionList collapsing every version after the first;
        /// btnFirmwareExpander_Click flips it on each call.
        /// </summary>
        private bool _IsFirmwareListExanded = false;
        #endregion

        #region public methods
        /// <summary>
        /// Leaves the plugin unset, so nothing is filled in; setting CurrentPlugin afterwards does
        /// not build the card either.
        /// </summary>
        public PluginItem()
        {
            this.InitializeComponent();
        }

        public PluginItem(ScannerPlugIn Plugin)
        {            
            // InitializeComponent must run first because BuildPluginItem writes to the named
            // elements it creates; a null plugin leaves the card as the XAML defines it.
            InitializeComponent();
            _CurrentPlugin = Plugin;
            if (_CurrentPlugin != null)
            {
                BuildPluginItem();
            }
        }

        /// <summary>
        /// The setter only swaps the stored plugin; the displayed content and version items keep
        /// showing the plugin they were built from.
        /// </summary>
        public ScannerPlugIn CurrentPlugin
        {
            get { return _CurrentPlugin; }
            set { _CurrentPlugin = value; }
        }

        /// <summary>
        /// Fills every part of the card from _CurrentPlugin, which must be non-null here; the
        /// constructor checks that before calling.
        /// </summary>
        private void BuildPluginItem()
        {          
            tbkHeader.Text = _CurrentPlugin.FullName;
            tbkHeader.ToolTip = _CurrentPlugin.Description;
            //create and set picture
            imgPicture.Source = _CurrentPlugin.Picture;

            //add firmware versions stored in the object
            tbkFirmwareCount.Text = _CurrentPlugin.ScannerPlugInVersionList.Count.ToString();
            // With an empty version list the count reads 0 and stkVersionList keeps whatever the
            // XAML put there.
            if (_CurrentPlugin.ScannerPlugInVersionList.Count > 0)
            {
                LoadVersionList();
            }

            txtReleaseNotesContent.Text = _CurrentPlugin.ReleaseNotes;

            //LoadModelList
            if (_CurrentPlugin.Models != null && _CurrentPlugin.Models.Count > 0)
            {
                // Models is checked for null before Count, so a plugin without a model list leaves
                // txtModelListContent untouched.
                LoadModelList();
            }

        }

        #region private methods


        /// <summary>
        /// Builds one PluginVersionItem per entry of ScannerPlugInVersionList.Values, in
        /// enumeration order, so child index i in stkVersionList matches the i-th version;
        /// btnFirmwareExpander_Click relies on that match.
        /// </summary>
        private void LoadVersionList()
        {
            int firmwareCounter = 0;
            bool hasUnavailableVersion = false;
            //display Firmware Version
            stkVersionList.Children.Clear();            
            foreach (ScannerPlugInVersion tempFirmwareVersion in _CurrentPlugin.ScannerPlugInVersionList.Values)
            {
                PluginVersionItem tempVersion = new PluginVersionItem(tempFirmwareVersion);
                // Each child's selection is routed through this card, so a host subscribes once
                // here rather than to every version item.
                tempVersion.PluginSelected += tempVersion_PluginSelected;
                //if a version is not available, expand firmware selection
                
              if (!hasUnavailableVersion && (_CurrentPlugin.ScannerPlugInVersionList.Count > 1 && tempFirmwareVersion.IsAvailable == false))
                {
                    // A lone version never counts as unavailable here, because with one entry
                    // there is nothing collapsed to reveal.
                    hasUnavailableVersion = true;
                }

              // Every item after the first is collapsed and the expander shown; with a single
              // version the button keeps its XAML visibility.
              if (firmwareCounter > 0)
                {
                    tempVersion.Visibility = Visibility.Collapsed;
                    this.btnFirmwareExpander.Visibility = Visibility.Visible;
                }
                stkVersionList.Children.Add(tempVersion);
                tempVersion = null;
                firmwareCounter++;
            }
            // Example: three versions with the second unavailable leave items 1 and 2 collapsed
            // after the loop; the simulated click then flips _IsFirmwareListExanded from false to
            // true and makes both visible.
            if (hasUnavailableVersion)
            {
                // The click handler ignores its sender and arguments, so passing null is enough to
                // run its expand path.
                this.btnFirmwareExpander_Click(null, null);
            }
        }

        /// <summary>
        /// Passes the child's chosen version unchanged to this card's PluginSelected subscribers.
        /// </summary>
        void tempVersion_PluginSelected(ScannerPlugInVersion SelectedItem)
        {
            //open the selected plugin page
            PluginSelected(SelectedItem);
        }


        /// <summary>
        /// Appends rather than replaces, each model followed by a newline; for models A and B the
        /// text gains A, newline, B, newline.
        /// </summary>
        private void LoadModelList()
        {
            //display model list
            for (int i = 0; i < _CurrentPlugin.Models.Count; i++)
            {
                this.txtModelListContent.Text += _CurrentPlugin.Models[i] + Environment.NewLine;
            }
        }
        #endregion

        /// <summary>
        /// Switches to tab 0 first, which raises SelectionChanged and restyles the headers when
        /// another tab was open. The loops start at 1 so the first version always stays visible,
        /// and they index stkVersionList.Children by the version count, which matches only while
        /// LoadVersionList built one child per version.
        /// </summary>
        private void btnFirmwareExpander_Click(object sender, RoutedEventArgs e)
        {
            this.ucNGCustomTabControl.SelectedIndex = 0;
            if(_IsFirmwareListExanded)
            {
                //collapse
                _IsFirmwareListExanded = false;
                for(int i=1; i<_CurrentPlugin.ScannerPlugInVersionList.Count; i++)
                {
                    stkVersionList.Children[i].Visibility = Visibility.Collapsed;
                }                
                // FindResource searches this element, its ancestors and the application resources,
                // and throws if the key is found nowhere.
                this.btnFirmwareExpander.Template = this.FindResource("NGPluginFirmwareExpanderButtonExpand") as ControlTemplate;
            }
            else
            {
                //expand
                _IsFirmwareListExanded = true;
                for (int i = 1; i < _CurrentPlugin.ScannerPlugInVersionList.Count; i++)
                {
                    stkVersionList.Children[i].Visibility = Visibility.Visible;
                }
                this.btnFirmwareExpander.Template = this.FindResource("NGPluginFirmwareExpanderButtonCollapse") as ControlTemplate;
            }
        }

        /// <summary>
        /// Tab 1 saves the release notes; every other index saves the model list, though on tab 0
        /// ToggleVisualsOnSelect keeps the save button collapsed.
        /// </summary>
        private void SaveToFile_Click(object sender, RoutedEventArgs e)
        {
            //check which tab page is open 
            if(this.ucNGCustomTabControl.SelectedIndex == 1)
            {
                //ReleaseNotes selected
                this.SaveToFile("ReleaseNotes", this.txtReleaseNotesContent.Text);
            }
            else
            {
                //Model list selected
                this.SaveToFile("Models", this.txtModelListContent.Text);
            }
           
        }
        /// <summary>
        /// All four arguments come from the miscellaneous file settings; the suggested name is the
        /// base name plus the configured extension, so Models becomes Models followed by that
        /// extension.
        /// </summary>
        private void SaveToFile(string filename, string content)
        {
            string path = string.Empty;

            GlobalEnumerations.IOReturnCodes eTempError = GlobalEnumerations.IOReturnCodes.Success;


            path = NGCommonDialogs.SaveTexFile(ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/miscellaneous/location"),
                                                    filename + ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/miscellaneous/extension"),
                                                    ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/miscellaneous/extension"),
                                                    ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/miscellaneous/filter"));
            // A null path from the dialog skips the write without any message.
            if (path != null)
            {
                // Any return code other than Success is passed to ShowFileIOError.
                eTempError = ApplicationManager.GetManager().SaveAsTextFile(path, content);

                //check for error
                if (eTempError != GlobalEnumerations.IOReturnCodes.Success)
                {
                    ShowFileIOError(eTempError);
                }
            }
        }

        /// <summary>
        /// Only the listed codes show a dialog; any other code returns silently.
        /// </summary>
        private void ShowFileIOError(GlobalEnumerations.IOReturnCodes ErrorCode)
        {
            MessageDialog messageDialog = new MessageDialog();
            //init error dialog type
            switch (ErrorCode)
            {
                // the file could not be found

                case GlobalEnumerations.IOReturnCodes.FileNotFound:

                    // Every case uses IOCategory.Save, since this control only writes files.
                    messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.WarningFileNotFound, GlobalEnumerations.IOCategory.Save);
                    break;

                // file permission error
                case GlobalEnumerations.IOReturnCodes.File_AccessDenied:
                    messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.WarningFileAccessDenied, GlobalEnumerations.IOCategory.Save);
                    break;

                // file name is invalid
                case GlobalEnumerations.IOReturnCodes.File_InvalidName:
                    messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.WarningInvalidFileName, GlobalEnumerations.IOCategory.Save);
                    break;

                // the path could not be found
                case GlobalEnumerations.IOReturnCodes.PathNotFound:
                    messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.WarningInvalidPath, GlobalEnumerations.IOCategory.Save);
                    break;
                // any other read or write failure, such as a file another program holds open
                case GlobalEnumerations.IOReturnCodes.Error:
                    messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FileError, GlobalEnumerations.IOCategory.Save);
                    break;
                // The file size exceeds the limit allowed and cannot be saved
                case GlobalEnumerations.IOReturnCodes.File_FileSizeTooLarge:
                    messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.WarningFileTooLargeToOpen, GlobalEnumerations.IOCategory.Save);
                    break;
                default:
                    messageDialog = null;
                    return;
            }

            //set owner and show dialog
            messageDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            // ShowDialog blocks until the user closes the message, with the main window set as
            // owner.
            messageDialog.ShowDialog();
            messageDialog = null;
        }

        /// <summary>
        /// Runs on every tab change, including one made by btnFirmwareExpander_Click selecting tab
        /// 0.
        /// </summary>
        private void ucNGCustomTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.ToggleVisualsOnSelect();
        }

        /// <summary>
        /// Depends on the exact header layout in the XAML: each header is a StackPanel whose title
        /// TextBlock is child 0, except tab 1, where it is child 1 between two other elements. A
        /// layout change must be matched here, or a cast yields null and the next member access
        /// throws. Any index other than 0, 1 or 2, such as -1, changes nothing.
        /// </summary>
        private void ToggleVisualsOnSelect()
        {
            //Change header style
            if (this.ucNGCustomTabControl.SelectedIndex == 0)
            {
                ((((ucNGCustomTabControl.Items[0] as TabItem).Header) as StackPanel).Children[0] as TextBlock).Style = this.Resources["TabHeaderStyleSelected"] as Style;
                ((((ucNGCustomTabControl.Items[1] as TabItem).Header) as StackPanel).Children[1] as TextBlock).Style = this.Resources["TabHeaderStyle"] as Style;
                ((((ucNGCustomTabControl.Items[2] as TabItem).Header) as StackPanel).Children[0] as TextBlock).Style = this.Resources["TabHeaderStyle"] as Style;

                //hide/show save icon
                (((ucNGCustomTabControl.Items[1] as TabItem).Header) as StackPanel).Children[0].Visibility = Visibility.Collapsed;
                (((ucNGCustomTabControl.Items[1] as TabItem).Header) as StackPanel).Children[2].Visibility = Visibility.Visible;
                // Tab 0 shows child 2 of tab 1's header and hides the save button; tabs 1 and 2
                // show the save button, and child 0 of tab 1's header is visible only on tab 2.
                this.btnSaveToFile.Visibility = Visibility.Collapsed;

                //set firmware expander button visibility
                this.btnFirmwareExpander.Tag = "Selected";

            }
            else if (this.ucNGCustomTabControl.SelectedIndex == 1)
            {
                ((((ucNGCustomTabControl.Items[0] as TabItem).Header) as StackPanel).Children[0] as TextBlock).Style = this.Resources["TabHeaderStyle"] as Style;
                ((((ucNGCustomTabControl.Items[1] as TabItem).Header) as StackPanel).Children[1] as TextBlock).Style = this.Resources["TabHeaderStyleSelected"] as Style;
                ((((ucNGCustomTabControl.Items[2] as TabItem).Header) as StackPanel).Children[0] as TextBlock).Style = this.Resources["TabHeaderStyle"] as Style;

                //hide/show save icon
                (((ucNGCustomTabControl.Items[1] as TabItem).Header) as StackPanel).Children[0].Visibility = Visibility.Collapsed;
                (((ucNGCustomTabControl.Items[1] as TabItem).Header) as StackPanel).Children[2].Visibility = Visibility.Collapsed;
                // The expander's Tag is "Selected" only on tab 0 and "Deselected" on tabs 1 and 2.
                this.btnSaveToFile.Visibility = Visibility.Visible;

                //set firmware expander button visibility
                this.btnFirmwareExpander.Tag = "Deselected";
            }
            else if (this.ucNGCustomTabControl.SelectedIndex == 2)
            {
                ((((ucNGCustomTabControl.Items[0] as TabItem).Header) as StackPanel).Children[0] as TextBlock).Style = this.Resources["TabHeaderStyle"] as Style;
                ((((ucNGCustomTabControl.Items[1] as TabItem).Header) as StackPanel).Children[1] as TextBlock).Style = this.Resources["TabHeaderStyle"] as Style;
                ((((ucNGCustomTabControl.Items[2] as TabItem).Header) as StackPanel).Children[0] as TextBlock).Style = this.Resources["TabHeaderStyleSelected"] as Style;

                //hide/show save icon
                (((ucNGCustomTabControl.Items[1] as TabItem).Header) as StackPanel).Children[0].Visibility = Visibility.Visible;
                (((ucNGCustomTabControl.Items[1] as TabItem).Header) as StackPanel).Children[2].Visibility = Visibility.Collapsed;
                this.btnSaveToFile.Visibility = Visibility.Visible;

                //set firmware expander button visibility
                this.btnFirmwareExpander.Tag = "Deselected";
            }
        }
                    
        #endregion
    }
}
