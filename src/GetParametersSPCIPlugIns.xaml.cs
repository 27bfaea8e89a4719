/*
 * Shows the family, firmware and COM port of a found SPCI scanner and builds one PluginItem per
 * installed plug-in. Initialize must be called with the list first; it stores the scanner that
 * later selections update. Picking a plug-in version writes it into the scanner and raises
 * GetSPCIScannerConfiguration, while the change-scanner button raises ChangesScanner.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Converters;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using NGApplicationManager;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for GetParametersSPCIPlugIns.xaml
    /// </summary>
    public partial class GetParametersSPCIPlugIns : UserControl
    {
        public delegate void ChangesScannerDelegate();
        public event ChangesScannerDelegate ChangesScanner;
        public delegate void GetSPCIScannerConfigurationDelegate(SPCIScanner scanner);
        public event GetSPCIScannerConfigurationDelegate GetSPCIScannerConfiguration;
        /// <summary>
        /// Set by Initialize; TempItem_PluginSelected writes the chosen version into it.
        /// </summary>
        SPCIScanner _Scanner;
        
        public GetParametersSPCIPlugIns()
        {
            InitializeComponent();
        }

        public void Initialize(List<ScannerPlugIn> ScannerPlugInList, SPCIScanner scanner)
        {
            _Scanner = scanner;
            // Family is taken from the first plug-in only, so the list must not be empty.
            tbkFamilyModel.Text = ScannerPlugInList[0].Family;
            tbkExistingFirmware.Text = scanner.Firmware;
            tbkCOMPort.Text = "COM" + scanner.PortNumber;
            // Cleared first so calling Initialize again replaces the items instead of adding to
            // them.
            spPlugins.Children.Clear();

            for (int i = 0; i < ScannerPlugInList.Count; i++)
            {
                BuildPluginItem(ScannerPlugInList[i]);
            }
        }

        public void BuildPluginItem(ScannerPlugIn NewPlugin)
        {
            PluginItem TempItem = new PluginItem(NewPlugin);
            TempItem.Margin = new Thickness(2.0, 2.0, 6.0, 2.0);
            TempItem.PluginSelected += new PluginItem.PluginSelectedDelegate(TempItem_PluginSelected);
            spPlugins.Children.Add(TempItem);
        }

        /// <summary>
        /// Modifies the shared scanner object, so the raiser of ShowSPCIPlugIns sees the chosen
        /// version too; a handler must be attached, as the event is raised without a null check.
        /// </summary>
        void TempItem_PluginSelected(ScannerPlugInVersion SelectedItem)
        {
            _Scanner.PlugIn = SelectedItem;
            GetSPCIScannerConfiguration(_Scanner);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGDialogRoutedEvent(new NGDialogsRoutedEventSource
                (GlobalEnumerations.LoadDialogType.ctlUpdateList, GlobalEnumerations.ConfigDialogAction.Cancel, null));
        }

        private void btnGChangeScanner_Click(object sender, RoutedEventArgs e)
        {
            // Raised without a null check, so a handler must be attached.
            ChangesScanner();
        }

        private void RaiseNGDialogRoutedEvent(NGDialogsRoutedEventSource EventSource)
        {
            NGDialogsRoutedEventArgs NGDialogArgs = new NGDialogsRoutedEventArgs();
            NGDialogArgs.NGDialogReturnObject = EventSource;
            NGDialogArgs.RoutedEvent = NGDialogsRoutedEvents.NGDialogsRoutedEvent;

            // Raise the Event.
            this.RaiseEvent(NGDialogArgs);
        }
    }
}
