using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Xml;
using NGReporter;
using NGSolutionGlobals;

namespace NGApplicationManager
{
    /// <summary>
    /// The statistics files and the staging flash drive.
    /// A statistics file is XML with the extension /appconfig/settings/file/statistics/extension:
    /// a "statistics" root holding "model", "serialnumber", an optional "timestamp"
    /// (yyyy-MM-ddTHH:mm:ss) and one "statistic" element per counted value, its name in the "name"
    /// attribute and the count as its text.
    /// A staging flash drive holds a folder per model, in it a folder per serial number, and in that
    /// the device's files.
    /// </summary>
    public partial class ApplicationManager
    {
        #region Statistics
        /// <summary>
        /// Lists the statistics files in the folder by name, each with the time stamp it holds, or
        /// DateTime.MinValue when it holds none (or none that reads as a date). A file with the
        /// extension that is not a statistics file is left out.
        /// </summary>
        public List<ScannerFileItem> GetStatFilesFromFolder(string folder)
        {
            string extension = this.Resources.GetSettingNode("/appconfig/settings/file/statistics/extension");
            EnumerationOptions options = new EnumerationOptions();
            options.MatchCasing = MatchCasing.CaseInsensitive;
            string[] files = Directory.GetFiles(folder, "*" + extension, options);
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);

            List<ScannerFileItem> statFiles = new List<ScannerFileItem>();
            foreach (string file in files)
            {
                XmlDocument document = new XmlDocument();
                try
                {
                    document.Load(file);
                }
                catch (XmlException)
                {
                    continue;
                }
                if (document.DocumentElement.Name != "statistics")
                {
                    continue;
                }

                // a failed parse leaves timeStamp at DateTime.MinValue
                DateTime timeStamp = DateTime.MinValue;
                XmlNode timeStampNode = document.DocumentElement.SelectSingleNode("timestamp");
                if (timeStampNode != null)
                {
                    DateTime.TryParseExact(timeStampNode.InnerText.Trim(), "s", CultureInfo.InvariantCulture, DateTimeStyles.None, out timeStamp);
                }
                statFiles.Add(new ScannerFileItem(Path.GetFullPath(file), timeStamp));
            }
            return statFiles;
        }

        /// <summary>
        /// Writes the scanner's statistics to the file as CSV, as the statistics report holds them:
        /// the scanner (model, serial number, time stamp), then each statistic and its value.
        /// </summary>
        public void ExportStatisticsToCSV(StatScanner statScanner, string path)
        {
            ReportCsvWriter.Save(ReportContent.StatisticsReport(new StatisticsReportData(statScanner)), path);
        }
        #endregion

        #region Staging Flash Drive
        /// <summary>
        /// Reads the devices of the staging flash drive at the folder, each (its Model and
        /// SerialNumber) with its files: one RSMScanner per file, the device's Model and SerialNumber
        /// with the file's full path in Activity. Hidden and system folders and files are skipped.
        /// </summary>
        public Dictionary<RSMScanner, List<RSMScanner>> GetSFDScannerTreeFromPath(string folder)
        {
            EnumerationOptions options = new EnumerationOptions();
            Dictionary<RSMScanner, List<RSMScanner>> devices = new Dictionary<RSMScanner, List<RSMScanner>>();

            string[] modelFolders = Directory.GetDirectories(folder, "*", options);
            Array.Sort(modelFolders, StringComparer.OrdinalIgnoreCase);
            foreach (string modelFolder in modelFolders)
            {
                string model = Path.GetFileName(modelFolder);
                string[] serialFolders = Directory.GetDirectories(modelFolder, "*", options);
                Array.Sort(serialFolders, StringComparer.OrdinalIgnoreCase);
                foreach (string serialFolder in serialFolders)
                {
                    string serialNumber = Path.GetFileName(serialFolder);
                    string[] files = Directory.GetFiles(serialFolder, "*", options);
                    Array.Sort(files, StringComparer.OrdinalIgnoreCase);

                    List<RSMScanner> deviceFiles = new List<RSMScanner>();
                    foreach (string file in files)
                    {
                        RSMScanner deviceFile = new RSMScanner(serialNumber, model, IPAddress.None);
                        deviceFile.Activity = Path.GetFullPath(file);
                        deviceFiles.Add(deviceFile);
                    }
                    devices.Add(new RSMScanner(serialNumber, model, IPAddress.None), deviceFiles);
                }
            }
            return devices;
        }
        #endregion
    }
}
