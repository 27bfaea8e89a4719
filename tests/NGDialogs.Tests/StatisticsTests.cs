/*
 * Tests the manager's listing of statistics files in a folder, its CSV export of one scanner's
 * statistics, and its reading of a staging flash drive's folder tree. Each test instance works in
 * a fresh temporary folder that Dispose removes. Statistics files are named with the extension
 * read from the manager's settings through StatisticsExtension, so the tests follow whatever
 * appconfig sets. WriteStatisticsFile builds a small statistics document whose time-stamp element
 * the caller supplies, and passing an empty string leaves that element out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NGApplicationManager;
using NGSolutionGlobals;
using Xunit;

namespace NGDialogs.Tests
{
    /// <summary>
    /// The statistics files a folder holds, the CSV written for a scanner's statistics and the
    /// devices and files read from a staging flash drive, each in a temporary folder.
    /// </summary>
    public class StatisticsTests : IDisposable
    {
        private string _Folder;

        public StatisticsTests()
        {
            this._Folder = Path.Combine(Path.GetTempPath(), "statistics-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this._Folder);
        }

        public void Dispose()
        {
            Directory.Delete(this._Folder, true);
        }

        private static string StatisticsExtension
        {
            // The extension is read from the manager's settings on each access, so the files these
            // tests write carry the same extension GetStatFilesFromFolder is asked to list.
            get { return ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/statistics/extension"); }
        }

        private string WriteStatisticsFile(string name, string timeStampElement)
        {
            // The file is named from the given name plus the statistics extension, and the listing
            // later reports that name back without the extension.
            string path = Path.Combine(this._Folder, name + StatisticsExtension);
            File.WriteAllText(path,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                "<statistics>\n" +
                "  <model>AST-110</model>\n" +
                "  <serialnumber>S0001</serialnumber>\n" +
                timeStampElement +
                "  <statistic name=\"Decodes\">1520</statistic>\n" +
                "</statistics>\n");
            return path;
        }

        #region Statistics files
        [Fact]
        public void GetStatFilesFromFolder_ListsEachFileWithTheTimeStampItHolds()
        {
            // The timestamp element holds a local date and time in ISO 8601 form. The unstamped
            // file is given no timestamp element at all.
            string stamped = this.WriteStatisticsFile("Lane 1", "  <timestamp>2021-03-07T21:05:00</timestamp>\n");
            string unstamped = this.WriteStatisticsFile("Lane 2", string.Empty);
            // Neither a file with another extension nor a file with the right extension but no
            // valid XML inside is listed, which leaves exactly the two statistics files.
            File.WriteAllText(Path.Combine(this._Folder, "notes.txt"), "not statistics");
            File.WriteAllText(Path.Combine(this._Folder, "broken" + StatisticsExtension), "not XML");

            List<ScannerFileItem> files = ApplicationManager.GetManager().GetStatFilesFromFolder(this._Folder);

            Assert.Equal(2, files.Count);
            // Paths are compared in full form, and the test expects Lane 1 to be listed before
            // Lane 2.
            Assert.Equal(Path.GetFullPath(stamped), files[0].FilenameWithPath);
            Assert.Equal("Lane 1", files[0].FilenameWithoutExtension);
            Assert.Equal(new DateTime(2021, 3, 7, 21, 5, 0), files[0].TimeStamp);
            Assert.Equal(Path.GetFullPath(unstamped), files[1].FilenameWithPath);
            Assert.Equal("Lane 2", files[1].FilenameWithoutExtension);
            // year 1 is what makes the import dialog ask for a time stamp
            Assert.Equal(DateTime.MinValue, files[1].TimeStamp);
        }

        [Fact]
        public void GetStatFilesFromFolder_TakesATimeStampThatIsNotADateAsNone()
        {
            // Timestamp text that does not parse as a date gives the same DateTime.MinValue as a
            // missing element, and the file is still listed.
            this.WriteStatisticsFile("Lane 3", "  <timestamp>yesterday</timestamp>\n");

            List<ScannerFileItem> files = ApplicationManager.GetManager().GetStatFilesFromFolder(this._Folder);

            Assert.Single(files);
            Assert.Equal(DateTime.MinValue, files[0].TimeStamp);
        }
        #endregion

        #region CSV
        [Fact]
        public void ExportStatisticsToCSV_WritesTheScannerAndEachStatistic()
        {
            StatScanner scanner = new StatScanner();
            scanner.Model = "AST-110";
            scanner.SerialNumber = "S0001";
            scanner.TimeStamp = new DateTime(2021, 3, 7, 21, 5, 0);
            scanner.Statistics.Add(new KeyValuePair<string, string>("Decodes", "1520"));
            // This name contains a comma, so the expected CSV line quotes it, while names without
            // commas are written bare.
            scanner.Statistics.Add(new KeyValuePair<string, string>("Power-ups, total", "12"));
            // The file name follows the pattern "Statistics CSV_" plus model and serial, with the
            // CSV extension read from the settings.
            string path = Path.Combine(this._Folder, "Statistics CSV_AST-110_S0001" + ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/file/statistics-CSV/extension"));

            ApplicationManager.GetManager().ExportStatisticsToCSV(scanner, path);

            List<string> lines = new List<string>(File.ReadAllLines(path));
            Assert.Contains("Model,AST-110", lines);
            Assert.Contains("Serial Number,S0001", lines);
            // The time stamp is expected in yyyy-MM-dd HH:mm:ss form, for example 2021-03-07
            // 21:05:00.
            Assert.Contains("Time Stamp,2021-03-07 21:05:00", lines);
            Assert.Contains("Decodes,1520", lines);
            Assert.Contains("\"Power-ups, total\",12", lines);
            // The statistics must be written in the order they were added to the scanner.
            Assert.True(lines.IndexOf("Decodes,1520") < lines.IndexOf("\"Power-ups, total\",12"));
        }
        #endregion

        #region Staging flash drive
        [Fact]
        public void GetSFDScannerTreeFromPath_ReadsEachDeviceWithItsFiles()
        {
            // The layout is a model folder holding a serial folder holding the files. Those folder
            // names become each device's Model and SerialNumber.
            string first = Path.Combine(this._Folder, "AST-110", "S0001");
            string second = Path.Combine(this._Folder, "CRV-500", "M0002");
            Directory.CreateDirectory(first);
            Directory.CreateDirectory(second);
            // The files are created out of name order, while the expected list is a.xml then
            // b.xml.
            File.WriteAllText(Path.Combine(first, "b.xml"), "b");
            File.WriteAllText(Path.Combine(first, "a.xml"), "a");
            File.WriteAllText(Path.Combine(second, "lane.xml"), "lane");
            // A loose file at the top level is not a model folder and must not produce a device.
            File.WriteAllText(Path.Combine(this._Folder, "readme.txt"), "not a device");

            Dictionary<RSMScanner, List<RSMScanner>> tree = ApplicationManager.GetManager().GetSFDScannerTreeFromPath(this._Folder);

            // The test expects the devices in this order, AST-110 before CRV-500.
            List<RSMScanner> devices = new List<RSMScanner>(tree.Keys);
            Assert.Equal(2, devices.Count);
            Assert.Equal("AST-110", devices[0].Model);
            Assert.Equal("S0001", devices[0].SerialNumber);
            Assert.Equal("CRV-500", devices[1].Model);
            Assert.Equal("M0002", devices[1].SerialNumber);

            // Each file entry is an RSMScanner that carries its device's model and serial, with
            // the file's full path in Activity.
            List<RSMScanner> files = tree[devices[0]];
            Assert.Equal(2, files.Count);
            Assert.Equal(Path.Combine(first, "a.xml"), files[0].Activity);
            Assert.Equal(Path.Combine(first, "b.xml"), files[1].Activity);
            Assert.All(files, file => Assert.Equal("AST-110", file.Model));
            Assert.All(files, file => Assert.Equal("S0001", file.SerialNumber));
            Assert.Equal(Path.Combine(second, "lane.xml"), Assert.Single(tree[devices[1]]).Activity);
        }
        #endregion
    }
}
