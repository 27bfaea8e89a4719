/*
 * Lets the user pick a staging file from a folder. The application manager returns, for the given
 * path, a dictionary of header scanners to lists of scanners; the headers fill lvDeviceList, and
 * choosing a header shows its list as a tree in tvDeviceList. Selecting a tree item enables Open,
 * and clicking Open or double-clicking the tree raises OpenStagingFlashDrive with the selected
 * item's Activity. Back and Cancel raise CloseDialog, and Back also raises BackStagingFlashDrive.
 * The title set by SetScanner is raised on Loaded, so SetScanner must run before the control
 * loads.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using NGApplicationManager;
using NGCompositeControls;
using NGScannerCommunication;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for FindStagingFlashDriveConfig.xaml
    /// </summary>
    public partial class FindStagingFlashDriveConfig : UserControl
    {
        private ImageBrush bakBrush;

        public delegate void LoadDialogTitleValueDelegate(string TitleValue);
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;

        public delegate void OpenStagingFlashDriveDelegate(string SelectedScannerPath);
        public event OpenStagingFlashDriveDelegate OpenStagingFlashDrive;

        public delegate void BackStagingFlashDriveDelegate();
        public event BackStagingFlashDriveDelegate BackStagingFlashDrive;

        public delegate void CloseDialogDelegate();
        public event CloseDialogDelegate CloseDialog;

        //Define the property
        private GlobalEnumerations.FindScannerMode _ScannerMode;
        /// <summary>
        /// Maps each header scanner to the scanners listed under it in the tree; filled once in the
        /// constructor and searched by setlvDevice.
        /// </summary>
        private Dictionary<NGSolutionGlobals.RSMScanner, List<NGSolutionGlobals.RSMScanner>> ListOFBiopticFiles = new Dictionary<NGSolutionGlobals.RSMScanner, List<NGSolutionGlobals.RSMScanner>>();
        private string SelectedFile = "";

        /// <summary>
        /// Empty until SetScanner picks one of its two titles.
        /// </summary>
        private string DialogTitle = string.Empty;
        private string _FileName = string.Empty;
        /// <summary>
        /// Each dictionary key becomes one header control whose DataContext is that key. If there
        /// is at least one header, the first is selected and its tree is shown; otherwise the list
        /// and tree stay empty.
        /// </summary>
        public FindStagingFlashDriveConfig(string filepath)
        {
            InitializeComponent();
            SelectedFile = filepath;
            ListOFBiopticFiles = NGApplicationManager.ApplicationManager.GetManager().GetSFDScannerTreeFromPath(filepath);

            List<RSMScanner> listOfSFDs = new List<RSMScanner>();

            foreach (KeyValuePair<NGSolutionGlobals.RSMScanner, List<NGSolutionGlobals.RSMScanner>> kvp in ListOFBiopticFiles)
            {
                listOfSFDs.Add(kvp.Key);
                StagingFlashDriveHeader sfd = new StagingFlashDriveHeader();
                sfd.DataContext = kvp.Key;
                lvDeviceList.Items.Add(sfd);
            }

            GenerateEventHandlers();

            // With this no-op subscriber, the Loaded handler can raise the title event without a
            // null check.
            LoadDialogTitleValue += new LoadDialogTitleValueDelegate((TitleValue) => {
                return;
            });
            // Matches the tooltip to the Open button's initial enabled state from the markup.
            togglebtnOpenStagingFileToolTip();

            if (lvDeviceList.Items.Count > 0)
            {
                 lvDeviceList.SelectedItem = lvDeviceList.Items[0];
                 StagingFlashDriveHeader sfdhead = (StagingFlashDriveHeader)lvDeviceList.Items[0];
                 setlvDevice(sfdhead);
                 
            }
        }

        private void GenerateEventHandlers()
        {
            this.Loaded += new RoutedEventHandler(FindStagingFlashDriveConfig_Loaded);
        }

        private void FindStagingFlashDriveConfig_Loaded(object sender, RoutedEventArgs e)
        {
            LoadDialogTitleValue(DialogTitle);
        }

        public GlobalEnumerations.FindScannerMode ScannerMode
        {
            get
            {
                return _ScannerMode;
            }
            set
            {
                _ScannerMode = value;
            }
        }

        public NGSolutionGlobals.Scanner ScannerObject
        {
            get
            {
                return _ScannerObject;
            }
        }

        private NGSolutionGlobals.Scanner _ScannerObject;

        public bool IsLoading
        {
            get
            {
                return _IsLoading;
            }
        }

        private bool _IsLoading;

        /// <summary>
        /// Passing false only sets the normal title. Passing true hides the configuration area,
        /// disables Open and sets the empty-folder title. In either case the title reaches the host
        /// only when Loaded fires.
        /// </summary>
        public void SetScanner(bool ErrorMessage)
        {
            if (!ErrorMessage)
            {
                DialogTitle = ("Import Staging Files");
                return;
            }
            else
            {
                gdConfigDisplay.Visibility = Visibility.Collapsed;
                btnOpenStagingFile.IsEnabled = false;
                togglebtnOpenStagingFileToolTip();
                DialogTitle = ("No Staging Files in the folder");
            }
            
        }

        /// <summary>
        /// Must be called after every change to btnOpenStagingFile.IsEnabled, because the tooltip
        /// does not follow the enabled state by itself.
        /// </summary>
        private void togglebtnOpenStagingFileToolTip()
        {
            if (btnOpenStagingFile.IsEnabled == false)
                btnOpenStagingFile.ToolTip = "Select a file from above, then click this open button";
            else
            {
                btnOpenStagingFile.ToolTip = null;
            }
        }

        //Raises the routed finding scanner event
        private void RaiseNGFindScannerRoutedEvent(GlobalEnumerations.FindScannerAction ScannerAction, List<RSMScanner> ScannerList)
        {
            // Builds args holding the action and scanner list, then raises the routed event from
            // this control for an ancestor to handle.
            NGFindScannerRoutedEventArgs newEventArgs = new NGFindScannerRoutedEventArgs();
            newEventArgs.FindScannerAction = ScannerAction;
            newEventArgs.RoutedEvent = NGFindScannerRoutedEvents.NGFindScannerRoutedEvent;
            newEventArgs.RSMScanners = ScannerList;

            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// An error while resolving or opening the selected tree item is written to the console and
        /// shown as an application error, which clears the wait cursor set here.
        /// </summary>
        private void btnOpenStagingFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tvDeviceList.SelectedItem != null)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    // The casts expect the tree to hold StagingFlashDriveCascadedModel items whose
                    // SFDExpandedItem carries an RSMScanner. A failed cast, or
                    // OpenStagingFlashDrive with no subscriber, throws into the catch below.
                    StagingFlashDriveCascadedModel CascadedModel = (StagingFlashDriveCascadedModel)tvDeviceList.SelectedItem;
                    NGSolutionGlobals.RSMScanner selectedSFDScanner = ((NGSolutionGlobals.RSMScanner)(CascadedModel.SFDExpandedItem.DataContext));

                    // Activity is passed as the selected path, and the wait cursor stays set after
                    // a successful call.
                    OpenStagingFlashDrive(selectedSFDScanner.Activity);
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.ToString());
                // The message also puts the arrow back in place of the wait cursor set above.
                MessageDialog md = new MessageDialog();
                md.SetMessageDialogType(GlobalEnumerations.MessageDialogType.APPLICATIONERROR, null);
                md.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                md.ShowDialog();
            }
        }

        private void btnBackStagingFile_Click(object sender, RoutedEventArgs e)
        {
            // Close is raised before Back, so the host sees the close first; both events need
            // subscribers.
            CloseDialog();
            BackStagingFlashDrive();
        }

        private void btnCancelStagingFile_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }

        #region TreeView Header Support
        private void lvDeviceList_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Walks up the visual tree from the clicked element to its ListViewItem; a click
            // outside any item reaches null and is ignored.
            DependencyObject dependencyobject = (DependencyObject)e.OriginalSource;

            while (dependencyobject != null && !(dependencyobject is ListViewItem))
            {
                dependencyobject = System.Windows.Media.VisualTreeHelper.GetParent(dependencyobject);
            }

            if (dependencyobject == null)
                return;
            // ItemFromContainer maps the container back to the header control added in the
            // constructor.
            StagingFlashDriveHeader SelectedSFDItem = (StagingFlashDriveHeader)lvDeviceList.ItemContainerGenerator.ItemFromContainer(dependencyobject);
            setlvDevice(SelectedSFDItem);
        }

        /// <summary>
        /// Matches by Model and SerialNumber, not by reference, and takes the first matching key in
        /// enumeration order; that key's list becomes the tree. If the header has no scanner or no
        /// key matches, the tree keeps its previous contents, but the header is still marked
        /// checked.
        /// </summary>
        private void setlvDevice(StagingFlashDriveHeader SelectedSFDItem)
        {
            NGSolutionGlobals.RSMScanner scanneritem = (NGSolutionGlobals.RSMScanner)SelectedSFDItem.DataContext;
            if (scanneritem != null)
            {
                foreach (KeyValuePair<NGSolutionGlobals.RSMScanner, List<NGSolutionGlobals.RSMScanner>> kvp in ListOFBiopticFiles)
                {
                    if (kvp.Key.Model == scanneritem.Model && kvp.Key.SerialNumber == scanneritem.SerialNumber)
                    {
                        tbkStagingConfigPickFile.Visibility = Visibility.Visible;
                        tvDeviceList.ItemsSource = StagingFlashDriveCascadedModel.CreateCascadedModel(kvp.Value);
                        break;
                    }
                }
            }
            // Clearing every header first leaves only this one checked, with its arrow visible.
            UncheckAllListViewControls();
            SelectedSFDItem.btnHeader.IsChecked = true;
            SelectedSFDItem.StagingArrow.Visibility = Visibility.Visible;
        }

        private void UncheckAllListViewControls()
        {
            foreach (StagingFlashDriveHeader sfdHeader in lvDeviceList.Items)
            {
                sfdHeader.btnHeader.IsChecked = false;
                sfdHeader.StagingArrow.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Walks up from the clicked element until it reaches a TreeViewItem, which enables Open,
        /// or the TreeView itself, which leaves the button as it is. Only ancestors are tested, not
        /// the starting element. Any exception during the walk is swallowed.
        /// </summary>
        private void tvDeviceList_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DependencyObject dependencyobject = (DependencyObject)e.OriginalSource;

            try
            {
                while (!(dependencyobject is TreeView))
                {
                    dependencyobject = System.Windows.Media.VisualTreeHelper.GetParent(dependencyobject);

                    if (dependencyobject is TreeViewItem)
                    {
                        btnOpenStagingFile.IsEnabled = true;
                        togglebtnOpenStagingFileToolTip();
                        break;
                    }
                }

                if (!(dependencyobject is TreeViewItem))
                    return;
            }
            catch (Exception exp)
            {
            }
        }

        /// <summary>
        /// Follows the same open path as the Open button, using whatever tree item is selected when
        /// the double-click happens.
        /// </summary>
        private void tvDeviceList_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (tvDeviceList.SelectedItem != null)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    StagingFlashDriveCascadedModel CascadedModel = (StagingFlashDriveCascadedModel)tvDeviceList.SelectedItem;
                    NGSolutionGlobals.RSMScanner selectedSFDScanner = ((NGSolutionGlobals.RSMScanner)(CascadedModel.SFDExpandedItem.DataContext));

                    OpenStagingFlashDrive(selectedSFDScanner.Activity);
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.ToString());
                // The message also puts the arrow back in place of the wait cursor set above.
                MessageDialog md = new MessageDialog();
                md.SetMessageDialogType(GlobalEnumerations.MessageDialogType.APPLICATIONERROR, null);
                md.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                md.ShowDialog();
            }
        }

        private void lvDeviceList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// When the tree loads, this focuses and selects its first item and enables Open.
        /// ContainerFromItem returns null when that item's container has not been generated yet,
        /// and then nothing changes.
        /// </summary>
        private void tvDeviceList_Loaded(object sender, RoutedEventArgs e)
        {
            if (tvDeviceList.Items.Count > 0)
            {
                TreeViewItem item = tvDeviceList.ItemContainerGenerator.ContainerFromItem(tvDeviceList.Items[0]) as TreeViewItem;
                if (item != null)
                {
                    item.Focus();
                    item.IsSelected = true;
                    btnOpenStagingFile.IsEnabled = true;
                    togglebtnOpenStagingFileToolTip();
                } 
            }
        }


        #endregion
    }
}
