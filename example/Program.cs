/*
 * Command-line host that opens one NGDialogs dialog and prints its result. Main makes a WPF window
 * the manager's main window and, once that window has loaded, calls Open and then closes the
 * window, which ends the application. Open first tries the name as a MessageDialogType; if that
 * fails, it parses it as a LoadDialogType and configures a ConfigPopupDialog according to the
 * type. It uses the first local scanner and its plug-in as the sample data, and it prints the
 * dialog's results and any events the dialog raises.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using NGApplicationManager;
using NGDialogs;
using NGSolutionGlobals;

namespace NGDialogsExample
{
    /// <summary>
    /// The host's part: makes its window the manager's main window, opens the dialog that the
    /// command line names and writes the answer to the console.
    /// Usage: NGDialogsExample MessageDialogType | LoadDialogType [report | folder]
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WPF windows need a single-threaded apartment on the calling thread.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // With no arguments, only the usage line is printed and the exit code is 1.
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: NGDialogsExample <MessageDialogType | LoadDialogType> [report | folder]");
                return 1;
            }
            Application app = new Application();
            Window mainWindow = new Window { Title = "NGDialogs example", Width = 900, Height = 700 };
            ApplicationManager manager = ApplicationManager.GetManager();
            // Set before any dialog opens, so the dialogs can find the main window through the
            // manager.
            manager.MainWindowObject = mainWindow;
            // The dialog is opened only after the window has loaded, so it has a shown owner.
            mainWindow.Loaded += (sender, e) =>
            {
                // A second argument of "report" selects the report path; any other second argument
                // is passed on as the folder.
                Console.WriteLine(Open(args[0], args.Length > 1 && args[1] == "report", args.Length > 1 ? args[1] : null, mainWindow));
                // Closing the only window ends app.Run, after which Main returns 0.
                mainWindow.Close();
            };
            app.Run(mainWindow);
            return 0;
        }

        private static string Open(string name, bool report, string folder, Window owner)
        {
            ApplicationManager manager = ApplicationManager.GetManager();
            List<RSMScanner> scanners;
            // The returned status is not checked; when the list is empty the scanner and plug-in
            // stay null.
            manager.RSMControl.GetLocalScanners(out scanners);
            RSMScanner scanner = scanners.Count > 0 ? scanners[0] : null;
            ScannerPlugIn plugIn = scanner != null ? manager.GetSupportedPlugin(scanner) : null;

            GlobalEnumerations.MessageDialogType messageType;
            // Tried first, so a name valid in both enums, or a numeric string such as "0", always
            // opens a MessageDialog.
            if (Enum.TryParse(name, out messageType))
            {
                MessageDialog md = new MessageDialog();
                switch (messageType)
                {
                    case GlobalEnumerations.MessageDialogType.DLEDATEFORMAT:
                        // Only these two message types get extra data: the scanner object, or that
                        // object's plug-in.
                        md.SetMessageDialogType(messageType, manager.GetScanner(scanner));
                        break;
                    case GlobalEnumerations.MessageDialogType.CONFIGURATIONSUPPORTEDMODELLIST:
                        md.SetMessageDialogType(messageType, manager.GetScanner(scanner).Plugin);
                        break;
                    default:
                        md.SetMessageDialogType(messageType);
                        break;
                }
                md.Owner = owner;
                md.ShowDialog();
                return "ActionType: " + md.ActionType;
            }

            // Throws ArgumentException when the name matches neither enum, which ends the program
            // before a dialog is shown.
            GlobalEnumerations.LoadDialogType dialogType = (GlobalEnumerations.LoadDialogType)Enum.Parse(typeof(GlobalEnumerations.LoadDialogType), name);
            ConfigPopupDialog dialog = new ConfigPopupDialog();
            dialog.Owner = owner;
            // Each dialog event is only echoed to the console, so the effect of a button can be
            // seen without a real handler.
            dialog.AddActionFromLibary += action => Console.WriteLine("AddActionFromLibary: " + action.Name);
            dialog.EditActionFromLibary += action => Console.WriteLine("EditActionFromLibary: " + action.Name);
            dialog.OpenSelectedStatistics += file => Console.WriteLine("OpenSelectedStatistics: " + string.Join(", ", file));
            dialog.OpenFolderBrowser += () => Console.WriteLine("OpenFolderBrowser");
            dialog.EditDateTime += stamp => Console.WriteLine("EditDateTime: " + stamp);
            dialog.OpenSelectedFlashDr += path => Console.WriteLine("OpenSelectedFlashDr: " + path);
            dialog.BackSelectedFlashDr += () => Console.WriteLine("BackSelectedFlashDr");
            // Built for every load type; its global data is null when no plug-in was found.
            ADFRule rule = new ADFRule(plugIn != null ? manager.GetADFGlobalData(plugIn.LatestPlugIn) : null);
            if (report)
            {
                dialog.SetReportDialogDisplayType(dialogType, manager.GetScanner(scanner));
            }
            else
            {
                switch (dialogType)
                {
                    // These types take the first scanner and its plug-in directly.
                    case GlobalEnumerations.LoadDialogType.FindScannerNewFirmware:
                    case GlobalEnumerations.LoadDialogType.FindScannerUpdateFirmware:
                    case GlobalEnumerations.LoadDialogType.FindScannerInstructAlert:
                    case GlobalEnumerations.LoadDialogType.SelectCompatibleFW:
                        dialog.SetDialogDisplayType(dialogType, scanner, plugIn);
                        break;
                    case GlobalEnumerations.LoadDialogType.CheckForUpdates:
                        CheckForUpdatesInfo updateInfo = new CheckForUpdatesInfo();
                        updateInfo.UpdateType = GlobalEnumerations.CheckForUpdatesType.ScannerManual;
                        updateInfo.PluginVersion = plugIn != null ? plugIn.LatestPlugIn : null;
                        updateInfo.Model = scanner.Model;
                        dialog.SetDialogDisplayType(dialogType, updateInfo);
                        break;
                    case GlobalEnumerations.LoadDialogType.SelectScannerOfTypeCategory:
                    case GlobalEnumerations.LoadDialogType.SelectScannerOfTypeDSL:
                        dialog.SetDialogDisplayType(dialogType, scanners);
                        break;
                    case GlobalEnumerations.LoadDialogType.FindScannerLoad:
                    case GlobalEnumerations.LoadDialogType.FindScannerSPCIFromLoad:
                        // The flow carries the scanner object and a configuration file saved from
                        // it, which the find-scanner pages read back as the load source.
                        FindScannerFlow flow = new FindScannerFlow();
                        flow.ScannerObject = manager.GetScanner(scanner);
                        flow.ConfigurationFile = manager.SaveScannerConfiguration(flow.ScannerObject);
                        dialog.SetDialogDisplayType(dialogType, flow);
                        break;
                    case GlobalEnumerations.LoadDialogType.ModifyDataActionType:
                        dialog.SetDialogDisplayType(dialogType, null, rule);
                        break;
                    case GlobalEnumerations.LoadDialogType.ModifyDataCodeSelect:
                        dialog.SetDialogDisplayType(dialogType, rule);
                        break;
                    case GlobalEnumerations.LoadDialogType.ModifyDataPrefixSuffixCodes:
                        // Opens the prefix list of the rule's global data with an empty starting
                        // code.
                        dialog.LoadPrefixSuffixDialog(dialogType, rule.GlobalData, GlobalEnumerations.CodeListType.Prefix, string.Empty);
                        break;
                    case GlobalEnumerations.LoadDialogType.StatisticsImportFiles:
                    case GlobalEnumerations.LoadDialogType.FindStagingSPCI:
                        // The folder is null when no second argument was given.
                        dialog.SetDialogDisplayType(dialogType, folder);
                        break;
                    case GlobalEnumerations.LoadDialogType.HexAnalyazer:
                        // A fixed sample of five values for the analyzer to display.
                        dialog.SetDialogDisplayType(dialogType, new ScanData(new int[] { 0x02, 0x41, 0x42, 0x43, 0x0D }));
                        break;
                    default:
                        dialog.SetDialogDisplayType(dialogType, null);
                        break;
                }
            }
            dialog.ShowDialog();
            // Both objects are printed through string concatenation, so a null prints as empty
            // text.
            return "ReturnDataObject: " + dialog.ReturnDataObject + ", DataObject: " + dialog.DataObject;
        }
    }
}
