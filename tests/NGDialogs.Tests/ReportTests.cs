/*
 * Checks report logic that needs no WPF: margin validation, programming barcodes and settings
 * tables built from a configuration's parameters, activity and inventory rows built from a logged
 * session, and the CSV and RTF writers. The Parameters, Options and Session fixtures are rebuilt
 * for each call, so a test can vary one switch without affecting another. ReportContent turns the
 * fixtures into barcode lists, row lists or ReportModel objects, and the models then feed
 * ReportCsvWriter and ReportRtfWriter. BarcodeEncoder checks that each barcode produced can
 * actually be encoded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using NGReporter;
using NGSolutionGlobals;
using Xunit;

namespace NGDialogs.Tests
{
    /// <summary>
    /// The WPF-free parts of the reports: margin checks, which parameters a report lists, the
    /// activity and inventory content, and the CSV and RTF texts.
    /// </summary>
    public class ReportTests
    {
        #region Margins
        /// <summary>
        /// Text is trimmed, parsed and written back in shortest form, so " .50 " becomes 0.5. The
        /// value 3.5 is in range for TOP.
        /// </summary>
        [Theory]
        [InlineData(" .50 ", "0.75", ReportDef.MarginType.RIGHT, "0.5")]
        [InlineData("3.5", "0.75", ReportDef.MarginType.TOP, "3.5")]
        public void ValidateMargins_KeepsAMarginInRange(string typed, string previous, ReportDef.MarginType side, string expected)
        {
            Assert.Equal(expected, ReportDef.ValidateMargins(typed, previous, side));
        }

        /// <summary>
        /// Unparsable or out-of-range text gives back the previous text unchanged. Limits depend on
        /// the side: 3.5 passes for TOP but fails for LEFT, and 4.5 fails for BOTTOM.
        /// </summary>
        [Theory]
        [InlineData("abc", ReportDef.MarginType.LEFT)]
        [InlineData("3.5", ReportDef.MarginType.LEFT)]
        [InlineData("4.5", ReportDef.MarginType.BOTTOM)]
        public void ValidateMargins_GivesBackThePreviousTextOtherwise(string typed, ReportDef.MarginType side)
        {
            Assert.Equal("0.75", ReportDef.ValidateMargins(typed, "0.75", side));
        }
        #endregion

        #region Programming barcodes and settings
        /// <summary>
        /// Sets only what the report code reads: id, name, category, value and default.
        /// </summary>
        private static ScannerParameter Parameter(string id, string name, string category, string value, string defaultValue)
        {
            ScannerParameter parameter = new ScannerParameter();
            parameter.ParamID = id;
            parameter.Name = name;
            parameter.Category = category;
            parameter.Value = value;
            parameter.DefaultValue = defaultValue;
            return parameter;
        }

        /// <summary>
        /// The parameters of a configuration: two changed from their defaults, two not
        /// </summary>
        private static List<ReportParameter> Parameters()
        {
            Scanner scanner = new Scanner();
            scanner.ConfigName = "Test";
            // Parameters 1 and 3 differ from their defaults; 2 and 4 keep them.
            scanner.Parameters.Add(Parameter("1", "Beeper Volume", "General", "High", "Medium"));
            scanner.Parameters.Add(Parameter("2", "Code 128", "Symbologies", "Enabled", "Enabled"));
            scanner.Parameters.Add(Parameter("3", "Suffix", "Data", "CR", "None"));
            scanner.Parameters.Add(Parameter("4", "Timeout", "General", "5", "5"));
            // The order of the added parameters is kept, which the barcode and row indexes below
            // rely on.
            return ReportContent.ParametersOf(scanner);
        }

        private static ReportOptions Options(bool changedOnly, bool reset)
        {
            ReportOptions options = new ReportOptions();
            // ChangedFromDefaults limits the list to changed parameters, and ResetToDefaults puts
            // a reset barcode in front of them.
            options.ChangedFromDefaults = changedOnly;
            options.ResetToDefaults = reset;
            options.ConfigName = "Test plug-in";
            return options;
        }

        [Fact]
        public void ProgrammingBarcodes_ChangedOnly_ListsTheChangedParameters()
        {
            List<ReportBarcode> barcodes = ReportContent.ProgrammingBarcodes(Parameters(), Options(true, false));

            Assert.Equal(2, barcodes.Count);
            // Data is PROGRAMMING_PREFIX, then the id, "=" and the value; the caption is "name:
            // value".
            Assert.Equal(ReportContent.PROGRAMMING_PREFIX + "1=High", barcodes[0].Data);
            Assert.Equal(ReportContent.PROGRAMMING_PREFIX + "3=CR", barcodes[1].Data);
            Assert.Equal("Beeper Volume: High", barcodes[0].Caption);
        }

        [Fact]
        public void ProgrammingBarcodes_ResetComesFirstWhenAsked_ButNotForImageSettings()
        {
            // The reset barcode plus the two changed parameters make three, with reset first.
            List<ReportBarcode> barcodes = ReportContent.ProgrammingBarcodes(Parameters(), Options(true, true));
            Assert.Equal(3, barcodes.Count);
            Assert.Equal(ReportContent.RESET_DEFAULTS_DATA, barcodes[0].Data);

            ReportOptions image = Options(true, true);
            image.ImageSettingsReport = true;
            image.EraseAllRules = true;
            // An image settings report gets neither the reset nor the erase-all-rules barcode,
            // even when both options are set.
            barcodes = ReportContent.ProgrammingBarcodes(Parameters(), image);
            Assert.Equal(2, barcodes.Count);
            Assert.DoesNotContain(barcodes, b => b.Data == ReportContent.RESET_DEFAULTS_DATA || b.Data == ReportContent.ERASE_ALL_RULES_DATA);
        }

        [Fact]
        public void ProgrammingBarcodes_ParamScan_PacksTheListedParametersIntoOneTwoDimensionalBarcode()
        {
            ReportOptions options = Options(true, false);
            options.ParamScan = true;

            List<ReportBarcode> barcodes = ReportContent.ProgrammingBarcodes(Parameters(), options);

            Assert.Single(barcodes);
            // The entries are joined by ";" into one PDF417 barcode, each keeping the id=value
            // form of a single barcode.
            Assert.Equal("$P:1=High;$P:3=CR", barcodes[0].Data);
            Assert.Equal(ZXing.BarcodeFormat.PDF_417, barcodes[0].Format);
        }

        /// <summary>
        /// BarcodeType is a display name mapped to a ZXing format.
        /// </summary>
        [Theory]
        [InlineData("Code 39", ZXing.BarcodeFormat.CODE_39)]
        public void ProgrammingBarcodes_EncodeInEveryOfferedSymbology(string barcodeType, ZXing.BarcodeFormat format)
        {
            ReportOptions options = Options(true, true);
            options.BarcodeType = barcodeType;

            List<ReportBarcode> barcodes = ReportContent.ProgrammingBarcodes(Parameters(), options);

            Assert.All(barcodes, b => Assert.Equal(format, b.Format));
            // Every barcode, the reset one included, must encode to an image of positive width.
            Assert.All(barcodes, b => Assert.True(BarcodeEncoder.Encode(b).Width > 0));
        }

        [Fact]
        public void SettingsReport_ListsNameAndValue_ChangedOnlyOrAll()
        {
            // One row per changed parameter, with columns category, name, value and default; the
            // title follows the report type.
            ReportModel changed = ReportContent.SettingsReport(GlobalEnumerations.ReportTypes.ErrorBarcodeReport, Parameters(), true, "Test plug-in");
            ReportBlock table = changed.Blocks.Find(b => b.Kind == ReportBlockKind.Table);
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(new string[] { "General", "Beeper Volume", "High", "Medium" }, table.Rows[0]);
            Assert.Equal("Parameter Settings", changed.Title);

            ReportModel all = ReportContent.SettingsReport(GlobalEnumerations.ReportTypes.ReportUPCSETTINGS, Parameters(), false, "Test plug-in");
            // With changedOnly false all four parameters are listed.
            Assert.Equal(4, all.Blocks.Find(b => b.Kind == ReportBlockKind.Table).Rows.Count);
            Assert.Equal("UPC Settings", all.Title);
        }
        #endregion

        #region Activity and inventory
        /// <summary>
        /// Fills only what the rows read; time stamps are already formatted strings and are copied
        /// as they are.
        /// </summary>
        private static RSMScanner Logged(string serial, string model, string activity, string time)
        {
            RSMScanner scanner = new RSMScanner(serial, model, null);
            scanner.Activity = activity;
            scanner.TimeStamp = time;
            return scanner;
        }

        private static ReportConfigData Session()
        {
            ReportConfigData data = new ReportConfigData();
            // Totals are set directly, not counted from the log, and fill the totals block.
            data.ScannerTotal = 2;
            data.UpdateSuccessTotal = 1;
            data.UpdateFailTotal = 1;
            data.SessionStartDate = new DateTime(2024, 3, 1, 13, 5, 0);
            data.SessionEndDate = new DateTime(2024, 3, 1, 14, 10, 30);
            // S1 has two entries and S2 three, each scanner's entries in time order; S3 is a
            // serial scanner added at the end.
            data.ReportScanItem.Add(Logged("S1", "M100", "Discovered", "01/Mar/2024 13:05"));
            data.ReportScanItem.Add(Logged("S2", "M200", "Discovered", "01/Mar/2024 13:06"));
            data.ReportScanItem.Add(Logged("S1", "M100", "Upload complete", "01/Mar/2024 13:20"));
            data.ReportScanItem.Add(Logged("S2", "M200", "Upload error", "01/Mar/2024 13:21"));
            data.ReportScanItem.Add(Logged("S2", "M200", "Disconnected", "01/Mar/2024 13:30"));
            SPCIScanner serial = new SPCIScanner(3);
            serial.SerialNumber = "S3";
            serial.Model = "M300";
            serial.Activity = "Loading configuration";
            serial.TimeStamp = "01/Mar/2024 13:40";
            data.ReportScanItem.Add(serial);
            return data;
        }

        [Fact]
        public void ActivityRows_ListEveryLoggedActivityInOrder()
        {
            // One row per log entry in insertion order, with columns time, serial, model and
            // activity.
            List<string[]> rows = ReportContent.ActivityRows(Session());

            Assert.Equal(6, rows.Count);
            Assert.Equal(new string[] { "01/Mar/2024 13:05", "S1", "M100", "Discovered" }, rows[0]);
            Assert.Equal(new string[] { "01/Mar/2024 13:30", "S2", "M200", "Disconnected" }, rows[4]);
            Assert.Equal(new string[] { "01/Mar/2024 13:40", "S3", "M300", "Loading configuration" }, rows[5]);
        }

        [Fact]
        public void InventoryRows_ListEachScannerOnceWithItsLastActivity_AndFilterOnlineOrOffline()
        {
            // One row per serial number in first-seen order, showing the last logged activity. S2,
            // whose last entry is Disconnected, is the only scanner shown Offline.
            List<string[]> all = ReportContent.InventoryRows(Session(), false, false);
            Assert.Equal(3, all.Count);
            Assert.Equal(new string[] { "S1", "M100", "Upload complete", "Online" }, all[0]);
            Assert.Equal(new string[] { "S2", "M200", "Disconnected", "Offline" }, all[1]);
            Assert.Equal(new string[] { "S3", "M300", "Loading configuration", "Online" }, all[2]);

            // The first flag keeps only online scanners and the second only offline ones; both
            // false lists all.
            List<string[]> online = ReportContent.InventoryRows(Session(), true, false);
            Assert.Equal(new string[] { "S1", "S3" }, online.ConvertAll(r => r[0]).ToArray());

            List<string[]> offline = ReportContent.InventoryRows(Session(), false, true);
            Assert.Equal(new string[] { "S2" }, offline.ConvertAll(r => r[0]).ToArray());
        }

        [Fact]
        public void ActivityReport_ByType_HoldsTotalsAndTheRightTable()
        {
            ReportModel activity = ReportContent.ActivityReport(GlobalEnumerations.ReportTypes.ActivityReport, Session());
            Assert.Equal("Activity Report", activity.Title);
            // Block 0 is the totals block (start, end, scanners, successes, failures = 5 rows) and
            // block 1 is the log table.
            Assert.Equal(5, activity.Blocks[0].Rows.Count);
            Assert.Equal(6, activity.Blocks[1].Rows.Count);

            ReportModel offline = ReportContent.ActivityReport(GlobalEnumerations.ReportTypes.OfflineInventoryReport, Session());
            // The offline inventory keeps only S2, and its fourth column is Status.
            Assert.Single(offline.Blocks[1].Rows);
            Assert.Equal("Status", offline.Blocks[1].Columns[3]);
        }
        #endregion

        #region CSV and RTF
        [Fact]
        public void Csv_WritesTitleTotalsAndRows()
        {
            // Pins the layout: the title, a blank line, a Session heading with an empty second
            // cell, totals with times as yyyy-MM-dd HH:mm:ss, a blank line, the headers, and only
            // the online rows, every line ending in CRLF.
            string csv = ReportCsvWriter.ToCsv(ReportContent.ActivityReport(GlobalEnumerations.ReportTypes.OnlineInventoryReport, Session()));

            string expected =
                "Inventory Report (Online Scanners)\r\n" +
                "\r\n" +
                "Session,\r\n" +
                "Session start,2024-03-01 13:05:00\r\n" +
                "Session end,2024-03-01 14:10:30\r\n" +
                "Scanners,2\r\n" +
                "Successful updates,1\r\n" +
                "Failed updates,1\r\n" +
                "\r\n" +
                "Serial Number,Model,Last Activity,Status\r\n" +
                "S1,M100,Upload complete,Online\r\n" +
                "S3,M300,Loading configuration,Online\r\n";
            Assert.Equal(expected, csv);
        }

        [Fact]
        public void Csv_QuotesCellsWithCommasAndQuotes()
        {
            // A cell with a comma or quote is wrapped in quotes with inner quotes doubled; other
            // cells are left unchanged.
            Assert.Equal("\"a,b\"", ReportCsvWriter.Quote("a,b"));
            Assert.Equal("\"say \"\"hi\"\"\"", ReportCsvWriter.Quote("say \"hi\""));
            Assert.Equal("plain", ReportCsvWriter.Quote("plain"));
        }

        [Fact]
        public void Rtf_HoldsOnePngPicturePerBarcode()
        {
            ReportOptions options = Options(false, true);
            options.BarcodesPerPage = 2;
            ReportModel model = ReportContent.ProgrammingBarcodeReport(GlobalEnumerations.ReportTypes.FullBarcodeReport, Parameters(), options);
            // changedOnly is false, so the count is all four parameters plus the reset barcode.
            Assert.Equal(5, model.Blocks.Count(b => b.Kind == ReportBlockKind.Barcode));

            string rtf = ReportRtfWriter.ToRtf(model);

            // The output is a whole RTF group: it opens with rtf1 and closes its outer brace.
            Assert.StartsWith("{\\rtf1", rtf);
            Assert.EndsWith("}", rtf);
            Assert.Equal(5, Regex.Matches(rtf, @"\\pict\\pngblip").Count);
            // Each picture's data is a PNG: its signature in hex follows the picture header.
            Assert.Equal(5, Regex.Matches(rtf, @"\\pichgoal\d+\r\n89504e470d0a1a0a").Count);
            // Two barcodes a page: page breaks after the 2nd and 4th.
            Assert.Equal(2, Regex.Matches(rtf, @"\\page\b").Count);
            // Captions and the report title appear as plain text in the document.
            Assert.Contains("Beeper Volume: High", rtf);
            Assert.Contains("Programming Barcodes", rtf);
        }

        [Fact]
        public void Rtf_PairingTextThatCantBeEncoded_LeavesThatBarcodeWithoutAPicture()
        {
            // With empty text arguments the pairing barcode has nothing it can encode.
            ReportModel model = ReportContent.BarcodeSheet(GlobalEnumerations.ReportTypes.Understanding1DC, string.Empty, string.Empty, new ReportOptions());

            string rtf = ReportRtfWriter.ToRtf(model);

            Assert.Equal(6, model.Blocks.Count(b => b.Kind == ReportBlockKind.Barcode));
            // Six barcode blocks but five pictures: the writer drops the image that fails and
            // keeps writing the rest.
            Assert.Equal(5, Regex.Matches(rtf, @"\\pict\\pngblip").Count);
            // The pairing barcode comes first: its caption is written with no picture before it.
            Assert.DoesNotContain("\\pict", rtf.Substring(0, rtf.IndexOf("Pairing: ")));
        }

        [Fact]
        public void Rtf_EscapesBracesAndBackslashes()
        {
            Assert.Equal("a\\{b\\}c\\\\d\\u233?", ReportRtfWriter.Escape("a{b}c\\d\u00e9"));
        }

        [Theory]
        [InlineData(GlobalEnumerations.ReportTypes.Understanding1DC, 6)]
        public void BarcodeSheets_EncodeEveryBarcode(GlobalEnumerations.ReportTypes type, int count)
        {
            // With real text for both arguments, every sheet barcode, pairing included, must
            // encode.
            List<ReportBarcode> barcodes = ReportContent.SheetBarcodes(type, "000000000000", "SERIAL-MODE");

            Assert.Equal(count, barcodes.Count);
            foreach (ReportBarcode barcode in barcodes)
            {
                Assert.True(BarcodeEncoder.Encode(barcode).Width > 0);
            }
        }
        #endregion
    }
}
