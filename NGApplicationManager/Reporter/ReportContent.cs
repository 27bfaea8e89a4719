/*
 * Builds the content of each report as a ReportModel, with no WPF type, from scanner
 * configurations, session records and statistics. Each public builder names the model through
 * TitleOf and appends to its Blocks list in order, so the order of the Add calls is the order of
 * text, tables and barcodes in the report. Programming reports run ParametersOf, then
 * SelectParameters, then ProgrammingBarcodes, then ProgrammingBarcodeReport. Session reports run
 * ScanItems, then ActivityEntry, then ActivityRows, then InventoryRows, and ActivityReport picks
 * which rows to show. Barcode sheets go through SheetBarcodes and BarcodeSheet, which print the
 * given text when the type has no barcodes; the class keeps no state beyond its constants.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using NGSolutionGlobals;
using ZXing;

namespace NGReporter
{
    /// <summary>
    /// What each report holds, made from its input and its options. Holds no WPF type: the
    /// document builder, the RTF and CSV writers and the tests all start from the ReportModel made
    /// here.
    /// </summary>
    public static class ReportContent
    {
        #region Barcode texts
        /// <summary>
        /// Prefix of every command and parameter a programming barcode carries
        /// </summary>
        public const string PROGRAMMING_PREFIX = "$P:";

        /// <summary>
        /// Resets every parameter to its default
        /// </summary>
        public const string RESET_DEFAULTS_DATA = PROGRAMMING_PREFIX + "RESET-DEFAULTS";

        /// <summary>
        /// Erases every ADF rule
        /// </summary>
        public const string ERASE_ALL_RULES_DATA = PROGRAMMING_PREFIX + "ERASE-RULES";

        /// <summary>
        /// Reboots the scanner
        /// </summary>
        public const string REBOOT_DATA = PROGRAMMING_PREFIX + "REBOOT";

        /// <summary>
        /// Sets the host interface to USB OPOS
        /// </summary>
        public const string USB_OPOS_HOST_DATA = PROGRAMMING_PREFIX + "HOST=USB-OPOS";

        /// <summary>
        /// Activity recorded when a scanner goes away
        /// </summary>
        public const string DISCONNECTED_ACTIVITY = "Disconnected";

        /// <summary>
        /// Times are written with the invariant culture and a 24-hour clock, so a report reads the
        /// same on any machine; for example 2:05:09 PM is written as 14:05:09.
        /// </summary>
        private const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";
        #endregion

        #region Titles
        /// <summary>
        /// The title a report of this type carries
        /// </summary>
        public static string TitleOf(GlobalEnumerations.ReportTypes type)
        {
            // ErrorBarcodeReport and RULE_REPORT share the title "Parameter Settings". Any type
            // not listed here, including one with no matching case, falls to "Report".
            switch (type)
            {
                case GlobalEnumerations.ReportTypes.FullBarcodeReport: return "Programming Barcodes";
                case GlobalEnumerations.ReportTypes.CustomBarCodes: return "Custom Programming Barcodes";
                case GlobalEnumerations.ReportTypes.ReportMissedbarCodePrintOut: return "Missed Programming Barcodes";
                case GlobalEnumerations.ReportTypes.ErrorBarcodeReport: return "Parameter Settings";
                case GlobalEnumerations.ReportTypes.RULE_REPORT: return "Parameter Settings";
                case GlobalEnumerations.ReportTypes.ConfigurationInfo: return "Configuration Information";
                case GlobalEnumerations.ReportTypes.HoldConfigurationResults: return "Hold Configuration Results";
                case GlobalEnumerations.ReportTypes.PerformNowConfigurationResults: return "Perform Now Configuration Results";
                case GlobalEnumerations.ReportTypes.RulesLibrary: return "Rules Library";
                case GlobalEnumerations.ReportTypes.ActionsLibrary: return "Actions Library";
                case GlobalEnumerations.ReportTypes.HostTransmitRules: return "Host Transmit Rules";
                case GlobalEnumerations.ReportTypes.HostTransmitActions: return "Host Transmit Actions";
                case GlobalEnumerations.ReportTypes.DataEditFormat: return "Data Editing - Formatting";
                case GlobalEnumerations.ReportTypes.DataEditAdvanced: return "Data Editing - Advanced";
                case GlobalEnumerations.ReportTypes.DataEditTruncation: return "Data Editing - Truncation";
                case GlobalEnumerations.ReportTypes.DataEditTransmitControl: return "Data Editing - Code Transmission";
                case GlobalEnumerations.ReportTypes.DataEditValidation: return "Data Editing - Validation";
                case GlobalEnumerations.ReportTypes.DataEditKeyTransmit: return "Data Editing - Key Transmission";
                case GlobalEnumerations.ReportTypes.DataEditSubstitution: return "Data Editing - Substitution";
                case GlobalEnumerations.ReportTypes.DataEditMacroPDF: return "Data Editing - Macro PDF";
                case GlobalEnumerations.ReportTypes.ManufSettings: return "Manufacturing Settings";
                case GlobalEnumerations.ReportTypes.ReportSELFDESCRIBE: return "Self-Describe Settings";
                case GlobalEnumerations.ReportTypes.ReportUPCSETTINGS: return "UPC Settings";
                case GlobalEnumerations.ReportTypes.ReportCOMPORTSETTINGS: return "Port Settings";
                case GlobalEnumerations.ReportTypes.SMSReport: return "SMS Report";
                case GlobalEnumerations.ReportTypes.DLParsingReport: return "DL Parsing Report";
                case GlobalEnumerations.ReportTypes.BiOpticReport: return "Flash Drive Report";
                case GlobalEnumerations.ReportTypes.ActivityReport: return "Activity Report";
                case GlobalEnumerations.ReportTypes.InventoryReport: return "Inventory Report";
                case GlobalEnumerations.ReportTypes.OnlineInventoryReport: return "Inventory Report (Online Scanners)";
                case GlobalEnumerations.ReportTypes.OfflineInventoryReport: return "Inventory Report (Offline Scanners)";
                case GlobalEnumerations.ReportTypes.DataViewReport: return "Validation Report";
                case GlobalEnumerations.ReportTypes.Statistics: return "Statistics";
                case GlobalEnumerations.ReportTypes.SingleBarcodeReport: return "Barcode";
                case GlobalEnumerations.ReportTypes.ReleaseNotePairingBarcode: return "Pairing Barcode";
                case GlobalEnumerations.ReportTypes.Understanding1DC: return "Understanding 1D Codes";
                case GlobalEnumerations.ReportTypes.Understanding2DC: return "Understanding 2D Codes";
                case GlobalEnumerations.ReportTypes.DefaultParamsSettings: return "Default Parameter Settings";
                case GlobalEnumerations.ReportTypes.MenuCodesList: return "Menu Codes";
                case GlobalEnumerations.ReportTypes.MenuCodesSerialScan: return "Menu Codes (Serial)";
                case GlobalEnumerations.ReportTypes.MenuCodesListRSM: return "Menu Codes (RSM)";
                case GlobalEnumerations.ReportTypes.USBOPOSBarCodes: return "USB OPOS Barcode";
                case GlobalEnumerations.ReportTypes.RebootBarcode: return "Reboot Barcode";
                case GlobalEnumerations.ReportTypes.SerialModeBarcode: return "RS232 Barcode";
                case GlobalEnumerations.ReportTypes.HistoryReport: return "History Report";
                case GlobalEnumerations.ReportTypes.BatteryReport: return "Battery Report";
                case GlobalEnumerations.ReportTypes.WirelessReport: return "Wireless Report";
                case GlobalEnumerations.ReportTypes.DataViewRSMScannerSelectionPrint: return "Scanner Data";
                case GlobalEnumerations.ReportTypes.DefectMapView: return "Defect Map";
                case GlobalEnumerations.ReportTypes.NotificationReport: return "Notification Report";
                default: return "Report";
            }
        }
        #endregion

        #region Programming barcodes and settings
        /// <summary>
        /// The parameters of a configuration as the reports show them, in the configuration's order
        /// </summary>
        public static List<ReportParameter> ParametersOf(Scanner scanner)
        {
            // Each scanner parameter becomes a ReportParameter carrying its id, name, category,
            // value and default, in the order scanner.Parameters enumerates them. The result is a
            // new list, so filtering it leaves the scanner's own collection unchanged.
            List<ReportParameter> parameters = new List<ReportParameter>();
            foreach (ScannerParameter parameter in scanner.Parameters)
            {
                parameters.Add(new ReportParameter(parameter.ParamID, parameter.Name, parameter.Category, parameter.Value, parameter.DefaultValue));
            }
            return parameters;
        }

        /// <summary>
        /// The parameters a report lists: those changed from their defaults, or all
        /// </summary>
        public static List<ReportParameter> SelectParameters(IEnumerable<ReportParameter> parameters, bool changedOnly)
        {
            // The result is always a new list in the input order, even when changedOnly is false
            // and every parameter is kept. IsChanged on ReportParameter decides what counts as
            // changed.
            List<ReportParameter> selected = new List<ReportParameter>();
            foreach (ReportParameter parameter in parameters)
            {
                if (!changedOnly || parameter.IsChanged)
                {
                    selected.Add(parameter);
                }
            }
            return selected;
        }

        /// <summary>
        /// The symbology named in NGPrint.BarcodeTypes
        /// </summary>
        public static BarcodeFormat FormatOf(string barcodeType)
        {
            // The match is exact and case-sensitive. Any other text, including null, an unknown
            // name and "Code 128" itself, falls to Code 128.
            switch (barcodeType)
            {
                case "Code 39": return BarcodeFormat.CODE_39;
                case "PDF417": return BarcodeFormat.PDF_417;
                case "QR Code": return BarcodeFormat.QR_CODE;
                case "Data Matrix": return BarcodeFormat.DATA_MATRIX;
                case "Aztec": return BarcodeFormat.AZTEC;
                default: return BarcodeFormat.CODE_128;
            }
        }

        /// <summary>
        /// The text of the programming barcode that sets one parameter
        /// </summary>
        public static string ParameterBarcodeData(ReportParameter parameter)
        {
            // For example, a parameter with Id 140 and Value "1" gives "$P:140=1". A null Value
            // adds nothing after the '='.
            return PROGRAMMING_PREFIX + parameter.Id + "=" + parameter.Value;
        }

        /// <summary>
        /// The programming barcodes for a configuration, in scan order: the host barcode of the
        /// cable form, the reset barcode when asked (never for image settings), the erase-all-rules
        /// barcode when asked (never for image settings), then one barcode per listed parameter, or
        /// one barcode holding them all for a param scan
        /// </summary>
        public static List<ReportBarcode> ProgrammingBarcodes(IEnumerable<ReportParameter> parameters, ReportOptions options)
        {
            List<ReportBarcode> barcodes = new List<ReportBarcode>();
            // One symbology is chosen for the whole list; only the all-in-one param scan barcode
            // below may replace it.
            BarcodeFormat format = FormatOf(options.BarcodeType);

            // The host barcode comes first and, unlike the next two, is added even for image
            // settings.
            if (options.CableBasicReport)
            {
                barcodes.Add(new ReportBarcode("Host: USB OPOS", USB_OPOS_HOST_DATA, format));
            }
            if (options.ResetToDefaults && !options.ImageSettingsReport)
            {
                barcodes.Add(new ReportBarcode("Set all defaults", RESET_DEFAULTS_DATA, format));
            }
            if (options.EraseAllRules && !options.ImageSettingsReport)
            {
                barcodes.Add(new ReportBarcode("Erase all rules", ERASE_ALL_RULES_DATA, format));
            }

            // The command barcodes above are added whatever is selected. The list is therefore
            // empty only when none of the three commands applies and no parameter is selected.
            List<ReportParameter> selected = SelectParameters(parameters, options.ChangedFromDefaults);

            if (options.ParamScan)
            {
                // With param scan on and nothing selected, no barcode is added here at all, not
                // even an empty one.
                if (selected.Count > 0)
                {
                    StringBuilder data = new StringBuilder();
                    foreach (ReportParameter parameter in selected)
                    {
                        // The separator goes before every parameter but the first. For example,
                        // two parameters give "$P:140=1;$P:141=0".
                        if (data.Length > 0)
                        {
                            data.Append(';');
                        }
                        data.Append(ParameterBarcodeData(parameter));
                    }
                    // Joined settings never go into a linear symbology. Code 39 or Code 128
                    // becomes PDF417, while QR Code, Data Matrix, Aztec and PDF417 are kept. If
                    // the joined text is more than the symbology holds, BarcodeEncoder.Encode
                    // later returns null for this barcode.
                    BarcodeFormat twoD = BarcodeEncoder.IsLinear(format) ? BarcodeFormat.PDF_417 : format;
                    // For example, the caption reads "All settings (2 parameters)" for two
                    // selected parameters.
                    barcodes.Add(new ReportBarcode("All settings (" + selected.Count + " parameters)", data.ToString(), twoD));
                }
            }
            else
            {
                foreach (ReportParameter parameter in selected)
                {
                    // Each parameter gets its own barcode, with a caption such as "Baud: 9600"
                    // built from its name and value.
                    barcodes.Add(new ReportBarcode(parameter.Name + ": " + parameter.Value, ParameterBarcodeData(parameter), format));
                }
            }

            return barcodes;
        }

        /// <summary>
        /// A programming barcode report: a barcode for each listed parameter of the configuration
        /// </summary>
        public static ReportModel ProgrammingBarcodeReport(GlobalEnumerations.ReportTypes type, IEnumerable<ReportParameter> parameters, ReportOptions options)
        {
            ReportModel model = new ReportModel(TitleOf(type), options.ConfigName);
            model.BarcodesPerPage = options.BarcodesPerPage;

            List<ReportBarcode> barcodes = ProgrammingBarcodes(parameters, options);
            // The message is added only for an empty list. The loop below then adds nothing, so
            // the report holds just this line.
            if (barcodes.Count == 0)
            {
                model.Blocks.Add(ReportBlock.Line("No parameter is changed from its default."));
            }
            foreach (ReportBarcode barcode in barcodes)
            {
                // These ReportBarcode objects were just made by ProgrammingBarcodes, so clearing
                // their Caption affects only this model and every output drawn from it.
                if (!options.Captions)
                {
                    barcode.Caption = string.Empty;
                }
                model.Blocks.Add(ReportBlock.ForBarcode(barcode));
            }
            return model;
        }

        /// <summary>
        /// A settings report: each listed parameter's name and value
        /// </summary>
        public static ReportModel SettingsReport(GlobalEnumerations.ReportTypes type, IEnumerable<ReportParameter> parameters, bool changedOnly, string configName)
        {
            ReportModel model = new ReportModel(TitleOf(type), configName);

            // The heading line tells whether the table lists only changed parameters or all of
            // them.
            List<ReportParameter> selected = SelectParameters(parameters, changedOnly);
            model.Blocks.Add(ReportBlock.Line(changedOnly ? "Parameters changed from defaults" : "All parameters"));

            List<string[]> rows = new List<string[]>();
            foreach (ReportParameter parameter in selected)
            {
                rows.Add(new string[] { parameter.Category, parameter.Name, parameter.Value, parameter.DefaultValue });
            }
            // The table is always added. With an empty selection it has headers and no rows.
            model.Blocks.Add(ReportBlock.Table(new string[] { "Category", "Parameter", "Value", "Default" }, rows));
            return model;
        }
        #endregion

        #region Activity and inventory
        /// <summary>
        /// The totals of a session: start, end, scanners, successful and failed updates
        /// </summary>
        public static List<string[]> SessionTotals(ReportConfigData data)
        {
            List<string[]> rows = new List<string[]>();
            // Dates use DATE_FORMAT and counts use the invariant culture, so the totals do not
            // depend on the machine's culture settings.
            rows.Add(new string[] { "Session start", data.SessionStartDate.ToString(DATE_FORMAT, CultureInfo.InvariantCulture) });
            rows.Add(new string[] { "Session end", data.SessionEndDate.ToString(DATE_FORMAT, CultureInfo.InvariantCulture) });
            rows.Add(new string[] { "Scanners", data.ScannerTotal.ToString(CultureInfo.InvariantCulture) });
            rows.Add(new string[] { "Successful updates", data.UpdateSuccessTotal.ToString(CultureInfo.InvariantCulture) });
            rows.Add(new string[] { "Failed updates", data.UpdateFailTotal.ToString(CultureInfo.InvariantCulture) });
            return rows;
        }

        /// <summary>
        /// Every activity recorded in the session, in order: time, serial number, model, activity
        /// </summary>
        public static List<string[]> ActivityRows(ReportConfigData data)
        {
            List<string[]> rows = new List<string[]>();
            // Items that are neither RSM nor SPCI scanners give null from ActivityEntry and are
            // skipped. The rest keep their order in ReportScanItem.
            foreach (object item in ScanItems(data))
            {
                string[] entry = ActivityEntry(item);
                if (entry != null)
                {
                    rows.Add(entry);
                }
            }
            return rows;
        }

        /// <summary>
        /// Each scanner of the session once, with its last activity and whether it is online (its
        /// last activity is not a disconnection): serial number, model, last activity, status.
        /// onlineOnly / offlineOnly keep only the scanners with that status.
        /// </summary>
        public static List<string[]> InventoryRows(ReportConfigData data, bool onlineOnly, bool offlineOnly)
        {
            List<string> order = new List<string>();
            Dictionary<string, string[]> last = new Dictionary<string, string[]>();

            foreach (string[] entry in ActivityRows(data))
            {
                // The key joins the trimmed serial number and model with a newline. Padding
                // therefore does not split one scanner into two, and the separator keeps "AB"+"C"
                // apart from "A"+"BC".
                string key = entry[1].Trim() + "\n" + entry[2].Trim();
                // The order list records each scanner where it first appears. The dictionary is
                // overwritten on every entry, so it ends with the entry that comes last in the
                // list, not the one with the latest time text, which is never parsed.
                if (!last.ContainsKey(key))
                {
                    order.Add(key);
                }
                last[key] = entry;
            }

            List<string[]> rows = new List<string[]>();
            foreach (string key in order)
            {
                string[] entry = last[key];
                // For example, the entries S1 Connected, S2 Connected, S1 Disconnected give rows
                // S1 then S2, with S1 Offline and S2 Online. The comparison is exact and
                // case-sensitive, so any other activity, including an empty one, counts as online.
                bool online = entry[3] != DISCONNECTED_ACTIVITY;
                // Passing both flags true skips every scanner; passing both false keeps all of
                // them.
                if ((onlineOnly && !online) || (offlineOnly && online))
                {
                    continue;
                }
                // The row shows the last entry's serial number and model as recorded, without
                // trimming, and drops its time.
                rows.Add(new string[] { entry[1], entry[2], entry[3], online ? "Online" : "Offline" });
            }
            return rows;
        }

        /// <summary>
        /// An activity or inventory report of a session: its totals, then its activities (activity
        /// report) or its scanners (inventory reports, online or offline only for those two)
        /// </summary>
        public static ReportModel ActivityReport(GlobalEnumerations.ReportTypes type, ReportConfigData data)
        {
            ReportModel model = new ReportModel(TitleOf(type), string.Empty);

            // The session totals table always comes first, with "Session" and an empty second
            // column header.
            model.Blocks.Add(ReportBlock.Table(new string[] { "Session", "" }, SessionTotals(data)));

            // Only the three inventory types list scanners. ActivityReport, and any other type
            // passed here, lists every recorded activity.
            switch (type)
            {
                case GlobalEnumerations.ReportTypes.InventoryReport:
                    model.Blocks.Add(ReportBlock.Table(new string[] { "Serial Number", "Model", "Last Activity", "Status" }, InventoryRows(data, false, false)));
                    break;
                case GlobalEnumerations.ReportTypes.OnlineInventoryReport:
                    model.Blocks.Add(ReportBlock.Table(new string[] { "Serial Number", "Model", "Last Activity", "Status" }, InventoryRows(data, true, false)));
                    break;
                case GlobalEnumerations.ReportTypes.OfflineInventoryReport:
                    model.Blocks.Add(ReportBlock.Table(new string[] { "Serial Number", "Model", "Last Activity", "Status" }, InventoryRows(data, false, true)));
                    break;
                default:
                    model.Blocks.Add(ReportBlock.Table(new string[] { "Time", "Serial Number", "Model", "Activity" }, ActivityRows(data)));
                    break;
            }
            return model;
        }

        private static IEnumerable<object> ScanItems(ReportConfigData data)
        {
            // A null ReportScanItem counts as a session with no items.
            return data.ReportScanItem ?? new List<object>();
        }

        /// <summary>
        /// time, serial number, model and activity of one recorded scanner, or null for an item
        /// that is not a scanner
        /// </summary>
        private static string[] ActivityEntry(object item)
        {
            // An item is tested as an RSM scanner first, then as an SPCI scanner. Null fields
            // become empty strings, so the Trim and comparison in InventoryRows never meet a null.
            RSMScanner rsm = item as RSMScanner;
            if (rsm != null)
            {
                return new string[] { rsm.TimeStamp ?? string.Empty, rsm.SerialNumber ?? string.Empty, rsm.Model ?? string.Empty, rsm.Activity ?? string.Empty };
            }
            SPCIScanner spci = item as SPCIScanner;
            if (spci != null)
            {
                return new string[] { spci.TimeStamp ?? string.Empty, spci.SerialNumber ?? string.Empty, spci.Model ?? string.Empty, spci.Activity ?? string.Empty };
            }
            return null;
        }
        #endregion

        #region Statistics
        /// <summary>
        /// A statistics report: the scanner, when its statistics were taken, and each statistic
        /// </summary>
        public static ReportModel StatisticsReport(StatisticsReportData data)
        {
            StatScanner scanner = data.StatScanner;
            ReportModel model = new ReportModel(TitleOf(GlobalEnumerations.ReportTypes.Statistics), string.Empty);

            List<string[]> about = new List<string[]>();
            about.Add(new string[] { "Model", scanner.Model });
            about.Add(new string[] { "Serial Number", scanner.SerialNumber });
            // Unlike the session scanners, whose TimeStamp is already text, this time stamp is
            // formatted here with DATE_FORMAT.
            about.Add(new string[] { "Time Stamp", scanner.TimeStamp.ToString(DATE_FORMAT, CultureInfo.InvariantCulture) });
            model.Blocks.Add(ReportBlock.Table(new string[] { "Scanner", "" }, about));

            List<string[]> rows = new List<string[]>();
            // Statistics are listed in the order scanner.Statistics enumerates them, each as a
            // name and value row.
            foreach (KeyValuePair<string, string> statistic in scanner.Statistics)
            {
                rows.Add(new string[] { statistic.Key, statistic.Value });
            }
            model.Blocks.Add(ReportBlock.Table(new string[] { "Statistic", "Value" }, rows));
            return model;
        }
        #endregion

        #region Barcode sheets
        /// <summary>
        /// True for the sheets that hold the barcode switching a scanner to serial (RS232) mode
        /// </summary>
        public static bool UsesSerialModeBarcode(GlobalEnumerations.ReportTypes type)
        {
            // These three types are exactly the ones whose SheetBarcodes list uses
            // serialModeBarcode. MenuCodesListRSM does not use it, so it is not included.
            return type == GlobalEnumerations.ReportTypes.SerialModeBarcode ||
                   type == GlobalEnumerations.ReportTypes.MenuCodesList ||
                   type == GlobalEnumerations.ReportTypes.MenuCodesSerialScan;
        }

        /// <summary>
        /// The barcodes of a single-barcode sheet: the pairing value for the pairing sheets, the
        /// fixed command barcodes for the others (serialModeBarcode is the text of the barcode
        /// switching a scanner to serial mode)
        /// </summary>
        public static List<ReportBarcode> SheetBarcodes(GlobalEnumerations.ReportTypes type, string value, string serialModeBarcode)
        {
            List<ReportBarcode> barcodes = new List<ReportBarcode>();
            // Any type with no case here gives an empty list. BarcodeSheet then prints the value
            // as text instead.
            switch (type)
            {
                case GlobalEnumerations.ReportTypes.SingleBarcodeReport:
                    // The value is both the caption and the encoded text of the barcode.
                    barcodes.Add(new ReportBarcode(value, value, BarcodeFormat.CODE_128));
                    break;
                case GlobalEnumerations.ReportTypes.ReleaseNotePairingBarcode:
                    barcodes.Add(new ReportBarcode("Pairing: " + value, value, BarcodeFormat.CODE_128));
                    break;
                case GlobalEnumerations.ReportTypes.Understanding1DC:
                    // The 1D sheet opens with the same pairing barcode as
                    // ReleaseNotePairingBarcode, then fixed samples of five linear symbologies.
                    barcodes.Add(new ReportBarcode("Pairing: " + value, value, BarcodeFormat.CODE_128));
                    barcodes.Add(new ReportBarcode("Code 128", "CODE 128", BarcodeFormat.CODE_128));
                    barcodes.Add(new ReportBarcode("Code 39", "CODE 39", BarcodeFormat.CODE_39));
                    barcodes.Add(new ReportBarcode("EAN-13", "590123412345", BarcodeFormat.EAN_13));
                    barcodes.Add(new ReportBarcode("UPC-A", "01234567890", BarcodeFormat.UPC_A));
                    barcodes.Add(new ReportBarcode("Interleaved 2 of 5", "12345678", BarcodeFormat.ITF));
                    break;
                case GlobalEnumerations.ReportTypes.Understanding2DC:
                    // The 2D sheet ignores value and shows one fixed sample for each of the four
                    // symbologies IsLinear treats as two-dimensional.
                    barcodes.Add(new ReportBarcode("PDF417", "PDF417 SAMPLE", BarcodeFormat.PDF_417));
                    barcodes.Add(new ReportBarcode("QR Code", "QR CODE SAMPLE", BarcodeFormat.QR_CODE));
                    barcodes.Add(new ReportBarcode("Data Matrix", "DATA MATRIX SAMPLE", BarcodeFormat.DATA_MATRIX));
                    barcodes.Add(new ReportBarcode("Aztec", "AZTEC SAMPLE", BarcodeFormat.AZTEC));
                    break;
                case GlobalEnumerations.ReportTypes.DefaultParamsSettings:
                    barcodes.Add(new ReportBarcode("Set all defaults", RESET_DEFAULTS_DATA, BarcodeFormat.CODE_128));
                    break;
                // The menu list holds both command barcodes, the USB and RS232 host barcodes and
                // reboot. Its RS232 barcode is serialModeBarcode as given, not a "$P:" command.
                case GlobalEnumerations.ReportTypes.MenuCodesList:
                    barcodes.Add(new ReportBarcode("Set all defaults", RESET_DEFAULTS_DATA, BarcodeFormat.CODE_128));
                    barcodes.Add(new ReportBarcode("Erase all rules", ERASE_ALL_RULES_DATA, BarcodeFormat.CODE_128));
                    barcodes.Add(new ReportBarcode("Host: USB OPOS", USB_OPOS_HOST_DATA, BarcodeFormat.CODE_128));
                    barcodes.Add(new ReportBarcode("Host: RS232", serialModeBarcode, BarcodeFormat.CODE_128));
                    barcodes.Add(new ReportBarcode("Reboot", REBOOT_DATA, BarcodeFormat.CODE_128));
                    break;
                case GlobalEnumerations.ReportTypes.MenuCodesSerialScan:
                    barcodes.Add(new ReportBarcode("Host: RS232", serialModeBarcode, BarcodeFormat.CODE_128));
                    barcodes.Add(new ReportBarcode("Set all defaults", RESET_DEFAULTS_DATA, BarcodeFormat.CODE_128));
                    break;
                case GlobalEnumerations.ReportTypes.MenuCodesListRSM:
                    barcodes.Add(new ReportBarcode("Host: USB OPOS", USB_OPOS_HOST_DATA, BarcodeFormat.CODE_128));
                    barcodes.Add(new ReportBarcode("Set all defaults", RESET_DEFAULTS_DATA, BarcodeFormat.CODE_128));
                    barcodes.Add(new ReportBarcode("Reboot", REBOOT_DATA, BarcodeFormat.CODE_128));
                    break;
                case GlobalEnumerations.ReportTypes.USBOPOSBarCodes:
                    barcodes.Add(new ReportBarcode("Host: USB OPOS", USB_OPOS_HOST_DATA, BarcodeFormat.CODE_128));
                    break;
                case GlobalEnumerations.ReportTypes.RebootBarcode:
                    barcodes.Add(new ReportBarcode("Reboot", REBOOT_DATA, BarcodeFormat.CODE_128));
                    break;
                case GlobalEnumerations.ReportTypes.SerialModeBarcode:
                    barcodes.Add(new ReportBarcode("Host: RS232", serialModeBarcode, BarcodeFormat.CODE_128));
                    break;
            }
            return barcodes;
        }

        /// <summary>
        /// A single-barcode sheet, or for the print-only views (history, battery, wireless, data
        /// view, defect map, notification) the text they were given
        /// </summary>
        public static ReportModel BarcodeSheet(GlobalEnumerations.ReportTypes type, string value, string serialModeBarcode, ReportOptions options)
        {
            ReportModel model = new ReportModel(TitleOf(type), options.ConfigName);
            // BarcodesPerPage and ConfigName come from the options, as in
            // ProgrammingBarcodeReport.
            model.BarcodesPerPage = options.BarcodesPerPage;

            List<ReportBarcode> barcodes = SheetBarcodes(type, value, serialModeBarcode);
            foreach (ReportBarcode barcode in barcodes)
            {
                // The captions are cleared on barcodes just made by SheetBarcodes, so the change
                // stays within this model.
                if (!options.Captions)
                {
                    barcode.Caption = string.Empty;
                }
                model.Blocks.Add(ReportBlock.ForBarcode(barcode));
            }

            // Text is printed only when the type gave no barcodes, as it does for the print-only
            // views.
            if (barcodes.Count == 0)
            {
                // Windows line ends are turned into '\n' first, so no line keeps a trailing '\r'.
                // For example, "A\r\nB\nC" gives three lines A, B and C. A null value gives one
                // empty line, and a lone '\r' is not treated as a break.
                foreach (string line in (value ?? string.Empty).Replace("\r\n", "\n").Split('\n'))
                {
                    model.Blocks.Add(ReportBlock.Line(line));
                }
            }
            return model;
        }
        #endregion
    }
}
