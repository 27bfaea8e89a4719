/*
 * Lets the user pick a COM port, searches it for an SPCI scanner and, when the scanner has
 * installed plug-ins, hands them on through the ShowSPCIPlugIns event; otherwise it shows one of
 * three warning panels. A click on Get Parameters shows a modal wait dialog on the UI thread while
 * a BackgroundWorker starts a separate thread that runs FindRS232Scanners. That thread reads
 * _COMPort and fills _Scanner and ScannerPlugInList, then marshals back to the UI thread to stop
 * the busy animation, close the wait dialog and restore the cursor. IsWaitDialogActive is shared
 * between the two threads so the dialog is closed at most once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Converters;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Windows.Threading;
using NGApplicationManager;
using NGSolutionGlobals;
using NGScannerCommunication;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for GetParametersSPCI.xaml
    /// </summary>
    public partial class GetParametersSPCI : UserControl
    {
        /// <summary>
        /// Handlers receive the found plug-ins and the scanner they were found for;
        /// FindRS232Scanners calls it with no null check, so a handler must be attached before a
        /// search succeeds.
        /// </summary>
        public delegate void ShowSPCIPlugInsDelegate(List<ScannerPlugIn> ScannerPlugInList, SPCIScanner scanner);
        public event ShowSPCIPlugInsDelegate ShowSPCIPlugIns;
        BackgroundWorker WaitDialogWorker = new BackgroundWorker();
        WaitAnimationDialog waitDialog;
        /// <summary>
        /// Port number parsed from the combo box selection; keeps its default of 0 until a
        /// selection is made.
        /// </summary>
        int _COMPort;
        /// <summary>
        /// Filled by reference from GetScanner during a search and read later by CheckForUpdates
        /// for its firmware value.
        /// </summary>
        SPCIScanner _Scanner;
        public List<ScannerPlugIn> ScannerPlugInList;
        private bool IsWaitDialogActive;

        public GetParametersSPCI()
        {
            InitializeComponent();
            Init();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGDialogRoutedEvent(new NGDialogsRoutedEventSource
                (GlobalEnumerations.LoadDialogType.ctlUpdateList, GlobalEnumerations.ConfigDialogAction.Cancel, null));
        }

        private void btnGetParameters_Click(object sender, RoutedEventArgs e)
        {
            // Hides all three result panels so only the outcome of this search is shown.
            gdNoScannerWarningMessage.Visibility = Visibility.Collapsed;
            gdNoPluginWarningMessage.Visibility = Visibility.Collapsed;
            gdScannerNotAvailableErrorMessage.Visibility = Visibility.Collapsed;

            // Set busy and wait cursor
            Mouse.OverrideCursor = Cursors.Wait;
            ucBusyIndicator.StartAnimation();

            // Handlers are attached on each click and detached again in RunWorkerCompleted, so
            // repeated clicks don't stack them on the shared worker.
            WaitDialogWorker.DoWork += new DoWorkEventHandler(WaitDialogWorker_DoWork);
            WaitDialogWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WaitDialogWorker_RunWorkerCompleted);

            // Set the flag to true we show the dialog
            IsWaitDialogActive = true;

            // A new dialog is created per search because a closed window can't be shown again.
            waitDialog = new WaitAnimationDialog();
            // Set the main window reference so when this dialog shows it doesnt snap to the controls
            // window as it does.
            waitDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;

            // Show the dialog asynchronously
            WaitDialogWorker.RunWorkerAsync();

            // We are in the Main thread load the wait visual
            waitDialog.ShowDialog();
        }

        /// <summary>
        /// Only starts the search thread and returns at once, so RunWorkerCompleted follows soon
        /// after while the search is still running; closing the wait dialog is left to
        /// FindRS232Scanners.
        /// </summary>
        void WaitDialogWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Use the backgroup worker to search for scanners. The queries busy the main thread.
            ThreadStart WaitScnnrQueryAnimationThreadStart = new ThreadStart(FindRS232Scanners);
            Thread MyWaitScnnrQueryAnimationThread = new Thread(WaitScnnrQueryAnimationThreadStart);
            MyWaitScnnrQueryAnimationThread.Start();
        }

        void WaitDialogWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Detaching here pairs with the attach in btnGetParameters_Click, so the next click
            // starts with exactly one handler of each.
            WaitDialogWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(WaitDialogWorker_RunWorkerCompleted);
            WaitDialogWorker.DoWork -= new DoWorkEventHandler(WaitDialogWorker_DoWork);

        }

        private void RaiseNGDialogRoutedEvent(NGDialogsRoutedEventSource EventSource)
        {
            NGDialogsRoutedEventArgs NGDialogArgs = new NGDialogsRoutedEventArgs();
            NGDialogArgs.NGDialogReturnObject = EventSource;
            NGDialogArgs.RoutedEvent = NGDialogsRoutedEvents.NGDialogsRoutedEvent;

            // Raise the Event.
            this.RaiseEvent(NGDialogArgs);
        }

        /// <summary>
        /// Parses the number out of the selected port text, for example COM3 gives 3, which
        /// FindRS232Scanners then queries.
        /// </summary>
        private void cmbCOMPorts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _COMPort = FindScannerFlowRS232.GetNumberFromStr((sender as ComboBox).SelectedItem.ToString());
        }

        private void tbkPrintRS232Barcode_Click(object sender, MouseButtonEventArgs e)
        {
            ConfigPopupDialog ScannerAddFormDialog = new ConfigPopupDialog();
            ScannerAddFormDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            ScannerAddFormDialog.SetReportDialogDisplayType(GlobalEnumerations.LoadDialogType.ctlPrintReport, null);
            ScannerAddFormDialog.ShowDialog();
            ScannerAddFormDialog = null;
        }

        /// <summary>
        /// Takes the first run of digits, optionally with a decimal part, for example "COM12" gives
        /// "12" and so 12. A string with no digits gives an empty match, and a decimal match such
        /// as "1.5" isn't an integer string; Convert.ToInt32 throws a FormatException for both.
        /// </summary>
        public static int GetNumberFromStr(string str)
        {
            str = str.Trim();
            Match m = Regex.Match(str, @"(\d+\.?\d*|\.\d+)");
            return Convert.ToInt32(m.Value);
        }

        private void Init()
        {
            // Load COM port list
            List<string> PortList = null;
            // With no ports the combo box stays empty and no port is selected.
            PortList = ApplicationManager.GetManager().GetCOMPortList();
            if (PortList != null && PortList.Count > 0)
            {
                foreach (string portName in PortList)
                {
                    cmbCOMPorts.Items.Add(portName);
                }
                cmbCOMPorts.SelectedIndex = 0;
            }
            // Load RS232 barcode
            imgRS232Barcode.Source = ApplicationManager.GetManager().GetSPCIBarcode();
        }

        /// <summary>
        /// Runs on its own thread, not the UI thread, so every change to controls, the wait dialog
        /// or the cursor is wrapped in Dispatcher.Invoke. The control's Dispatcher is the UI
        /// thread's, and Invoke blocks this thread until the delegate has run there.
        /// </summary>
        private void FindRS232Scanners()
        {
            ApplicationManager Manager = ApplicationManager.GetManager();

            // Query the scanner on the selected COM port
            SPCIStatus Status = Manager.SPCIControl.GetScanner(_COMPort, ref _Scanner);

            // Both checks are needed: success with a null scanner falls through to the
            // not-available panel in the final else.
            if (Status == SPCIStatus.Success && _Scanner != null)
            {
                // First collect the plugins that are installed in the system
                // The installer drops any plugins that are user has purchased on the machine
                // We diplay all plugins that are on the user's machine
                ScannerPlugInList = Manager.GetSPCIPluginList(_Scanner);

                // See if any plugins are available for this scanner
                if (ScannerPlugInList != null && ScannerPlugInList.Count > 0)
                {
                    // Dispatcher.CurrentDispatcher here is the dispatcher of this search thread,
                    // not of the control, so the empty delegate runs on this thread.
                    Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background,
                        new ThreadStart(delegate { }));

                    Dispatcher.Invoke(
                        DispatcherPriority.Normal,
                        new Action(delegate()
                        {
                            ucBusyIndicator.StopAnimation();
                            // The wait dialog is still blocking in ShowDialog on the UI thread;
                            // Close ends that call, and the flag keeps it from being closed twice.
                            if (IsWaitDialogActive)
                            {
                                waitDialog.Close();
                                IsWaitDialogActive = false;
                            }
                            Mouse.OverrideCursor = Cursors.Arrow;

                            // Raised only when the list has at least one entry, which
                            // GetParametersSPCIPlugIns.Initialize relies on when it reads the
                            // first item.
                            ShowSPCIPlugIns(ScannerPlugInList, _Scanner);
                        }
                        ));
                }
                else
                {
                    Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background,
                    new ThreadStart(delegate { }));

                    Dispatcher.Invoke(
                        DispatcherPriority.Normal,
                        new Action(delegate()
                        {
                            gdNoPluginWarningMessage.Visibility = Visibility.Visible;
                            ucBusyIndicator.StopAnimation();
                            if (IsWaitDialogActive)
                            {
                                waitDialog.Close();
                                IsWaitDialogActive = false;
                            }
                            Mouse.OverrideCursor = Cursors.Arrow;
                        }
                        ));
                }
            }
            else if (Status == SPCIStatus.NoScannerFound)
            {
                Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background,
                new ThreadStart(delegate { }));

                Dispatcher.Invoke(
                    DispatcherPriority.Normal,
                    new Action(delegate()
                    {
                        gdNoScannerWarningMessage.Visibility = Visibility.Visible;
                        ucBusyIndicator.StopAnimation();
                        if (IsWaitDialogActive)
                        {
                            waitDialog.Close();
                            IsWaitDialogActive = false;
                        }
                        Mouse.OverrideCursor = Cursors.Arrow;
                    }
                    ));
            }
            else
            {
                Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background,
                new ThreadStart(delegate { }));

                Dispatcher.Invoke(
                    DispatcherPriority.Normal,
                    new Action(delegate()
                    {
                        gdScannerNotAvailableErrorMessage.Visibility = Visibility.Visible;
                        ucBusyIndicator.StopAnimation();
                        if (IsWaitDialogActive)
                        {
                            waitDialog.Close();
                            IsWaitDialogActive = false;
                        }
                        Mouse.OverrideCursor = Cursors.Arrow;
                    }
                    ));
            }
        }

        private void CheckForUpdates(object sender, MouseButtonEventArgs e)
        {
            CheckForUpdates();
        }

        /// <summary>
        /// Reads _Scanner.Firmware, so it needs a scanner from an earlier search; before one,
        /// _Scanner is null.
        /// </summary>
        private void CheckForUpdates()
        {
            ConfigPopupDialog CheckForUpdatesDialog = new ConfigPopupDialog();
            CheckForUpdatesInfo cfui = new CheckForUpdatesInfo();
            cfui.UpdateType = GlobalEnumerations.CheckForUpdatesType.Firmware;
            cfui.Firmware = _Scanner.Firmware;
            CheckForUpdatesDialog.SetDialogDisplayType(GlobalEnumerations.LoadDialogType.ctlCheckForUpdates, cfui);
            CheckForUpdatesDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            CheckForUpdatesDialog.ShowDialog();
            CheckForUpdatesDialog = null;
        }
    }
}
