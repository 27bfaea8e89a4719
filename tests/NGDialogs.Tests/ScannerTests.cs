/*
 * Drives the application manager's scanner operations against scanners described in an XML data
 * file that each test writes into its own temporary folder and passes to ScannerLink.Load.
 * PlayScanner writes and loads that file, and FindScanner then looks the scanner up by serial
 * among the manager's local scanners. The tests read the scanner's configuration through
 * GetScanner, change it through the asynchronous configure or firmware calls, and check what the
 * manager reads afterwards. Those asynchronous calls report through events, so each test
 * subscribes a handler that matches its own user-state object, waits with a fifteen-second limit
 * and unsubscribes in a finally block. The xUnit collection attribute keeps these tests from
 * running in parallel with other tests of the same collection, and Dispose removes the folder and
 * any configuration files the manager saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using NGApplicationManager;
using NGScannerCommunication;
using NGSolutionGlobals;
using Xunit;

namespace NGDialogs.Tests
{
    /// <summary>
    /// The manager's scanner code - reading a scanner's configuration and its name, and the plug-in
    /// version of the firmware it runs - on stand-in scanners. Each test plays a data file of its own,
    /// with one scanner of the shipped "aster" plug-in and short delays.
    /// </summary>
    [Collection("ApplicationManager")]
    public class ScannerTests : IDisposable
    {
        /// <summary>
        /// Upper bound for each wait on a completion or discovery event. A wait that runs out
        /// returns false, and the Assert.True around it fails the test instead of leaving it
        /// hanging.
        /// </summary>
        private const int WaitMilliseconds = 15000;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder, and the
        /// data file PlayScanner writes never collides with another test's file.
        /// </summary>
        private string _Folder;
        /// <summary>
        /// Paths returned by SaveScannerConfiguration, where the manager chooses the location. They
        /// are kept so that Dispose can delete them, because they need not lie under _Folder.
        /// </summary>
        private List<string> _WrittenFiles = new List<string>();

        public ScannerTests()
        {
            // The "N" format gives the Guid as 32 hex digits without hyphens, which keeps the
            // folder name unique and free of separators.
            this._Folder = Path.Combine(Path.GetTempPath(), "scanner-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this._Folder);
        }

        public void Dispose()
        {
            foreach (string file in this._WrittenFiles)
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
            // The recursive delete removes scanners.xml and anything else written under the
            // folder, after the saved configurations have been handled.
            Directory.Delete(this._Folder, true);
        }

        /// <summary>
        /// Plays one USB scanner of the aster plug-in holding the given values over the plug-in's defaults.
        /// </summary>
        private void PlayScanner(string serial, string firmware, string configName, Dictionary<string, string> values)
        {
            // Built by appending one element per entry. An empty dictionary leaves the scanner
            // element with no parameters, so the scanner holds only the plug-in defaults.
            string parameters = string.Empty;
            foreach (KeyValuePair<string, string> value in values)
            {
                // For example, the entry BEEPER_VOLUME = Low gives a parameter element with id
                // "BEEPER_VOLUME" and value "Low". Keys and values are pasted in without escaping,
                // so they must not contain quotes or angle brackets.
                parameters += "    <parameter id=\"" + value.Key + "\" value=\"" + value.Value + "\"/>\n";
            }
            // Every call writes the same file name, so a second call within one test replaces the
            // first scanner set. The test for a scanner that is no longer connected relies on
            // this.
            string dataFile = Path.Combine(this._Folder, "scanners.xml");
            // The rsm2 attribute is set to true, and the configuration test later expects IsRSM2
            // on both the read configuration and the refreshed scanner.
            File.WriteAllText(dataFile,
                "<scanners rebootDelay=\"100\" stepDelay=\"5\">\n" +
                "  <scanner id=\"1\" model=\"AST-110\" serial=\"" + serial + "\" firmware=\"" + firmware + "\" configName=\"" + configName + "\" rsm2=\"true\">\n" +
                parameters +
                "  </scanner>\n" +
                "</scanners>\n");
            // Loading has to follow the write. In these tests, the scanners the manager lists are
            // those of the file loaded last.
            ScannerLink.Load(dataFile);
        }

        /// <summary>
        /// Gets the local scanners from the manager's RSM control and returns the first one whose
        /// serial matches exactly. A status other than Success, or no match, fails the test at this
        /// point instead of returning null to the caller.
        /// </summary>
        private static RSMScanner FindScanner(string serial)
        {
            List<RSMScanner> scanners;
            Assert.Equal(RSMStatus.Success, ApplicationManager.GetManager().RSMControl.GetLocalScanners(out scanners));
            RSMScanner found = scanners.Find(delegate(RSMScanner scanner) { return scanner.SerialNumber == serial; });
            Assert.NotNull(found);
            return found;
        }

        /// <summary>
        /// Reads one parameter's value by its id from the map that GetParameterValues builds for a
        /// configuration.
        /// </summary>
        private static string ValueOf(Scanner configuration, string paramID)
        {
            return configuration.GetParameterValues()[paramID];
        }

        [Fact]
        public void GetScannerAndRefreshConfigName_ReadWhatAConfigurationLoadGaveTheScanner()
        {
            ApplicationManager manager = ApplicationManager.GetManager();
            Dictionary<string, string> values = new Dictionary<string, string>();
            values["BEEPER_VOLUME"] = "Low";
            values["TRIGGER_MODE"] = "Level";
            // Only BEEPER_VOLUME and TRIGGER_MODE are played. SUFFIX_KEY is left at its plug-in
            // default, which the checks expect to be Enter both before and after the load.
            this.PlayScanner("TST-LOAD-01", "AST00-021-R02", "Before", values);
            RSMScanner scanner = FindScanner("TST-LOAD-01");

            // Reads the configuration back from the connected scanner. It must therefore show the
            // name and values written into the data file.
            Scanner before = manager.GetScanner(scanner);
            Assert.Equal(GlobalEnumerations.ScannerObjectStates.Valid, before.State);
            Assert.Equal("Before", before.ConfigName);
            Assert.Equal("Low", ValueOf(before, "BEEPER_VOLUME"));
            Assert.Equal("Enter", ValueOf(before, "SUFFIX_KEY"));

            // A configuration of the scanner's plug-in version with other values, saved by the manager.
            Scanner configuration = manager.GetScanner(scanner.PlugIn);
            // The name is unique, so the later ConfigName checks can only pass if this saved
            // configuration actually reached the scanner.
            string name = "Loaded " + Guid.NewGuid().ToString("N");
            configuration.ConfigName = name;
            // Both new values differ from the played ones (Low and Level), so the read after the
            // load shows whether they were applied.
            configuration.Parameters.Find(delegate(ScannerParameter p) { return p.ParamID == "BEEPER_VOLUME"; }).Value = "Medium";
            configuration.Parameters.Find(delegate(ScannerParameter p) { return p.ParamID == "TRIGGER_MODE"; }).Value = "Continuous";
            string path = manager.SaveScannerConfiguration(configuration);
            // The path is recorded before the emptiness check, so Dispose can still clean the file
            // up if that assertion fails.
            this._WrittenFiles.Add(path);
            Assert.False(string.IsNullOrEmpty(path));

            // A fresh object identifies this one call. The handler compares by reference, so
            // completions raised for other callers on the same control are ignored.
            object userState = Guid.NewGuid();
            RSMAsyncCompletedEventArgs completion = null;
            // The handler sets this event from the completion callback and the test thread waits
            // on it. The handler stores completion before calling Set, so completion holds the
            // event's arguments once the wait succeeds.
            ManualResetEventSlim completed = new ManualResetEventSlim(false);
            RSMAsyncCompletedEventHandler handler = delegate(object sender, RSMAsyncCompletedEventArgs e)
            {
                if (object.ReferenceEquals(e.UserState, userState))
                {
                    completion = e;
                    completed.Set();
                }
            };
            // The handler is subscribed before the call starts, so a quick completion cannot be
            // missed. It is removed in finally, so it does not stay attached to the control after
            // the test.
            manager.RSMControl.ConfigureScannersCompleted += handler;
            try
            {
                manager.RSMControl.ConfigureScannersAsync(userState, scanner, path);
                // completion is only non-null after this wait passes, which is why the null Error
                // and UserState checks come after it.
                Assert.True(completed.Wait(WaitMilliseconds));
            }
            finally
            {
                manager.RSMControl.ConfigureScannersCompleted -= handler;
            }
            Assert.Null(completion.Error);
            Assert.Same(userState, completion.UserState);

            // A second read must show the unique name, both changed values and the untouched
            // SUFFIX_KEY default. Together these show the whole saved configuration was applied
            // over the scanner's former one.
            Scanner after = manager.GetScanner(scanner);
            Assert.Equal(GlobalEnumerations.ScannerObjectStates.Valid, after.State);
            Assert.Equal(name, after.ConfigName);
            Assert.True(after.IsRSM2);
            Assert.Equal("Medium", ValueOf(after, "BEEPER_VOLUME"));
            Assert.Equal("Continuous", ValueOf(after, "TRIGGER_MODE"));
            Assert.Equal("Enter", ValueOf(after, "SUFFIX_KEY"));

            // The clone gives RefreshConfigName a separate object to update by ref. The "stale"
            // name ensures that the expected name can only come from reading the scanner.
            RSMScanner refreshed = scanner.Clone();
            refreshed.ConfigName = "stale";
            Assert.Equal(RSMStatus.RSM_OK, manager.RefreshConfigName(ref refreshed));
            Assert.Equal(name, refreshed.ConfigName);
            Assert.True(refreshed.IsRSM2);
            // The original object still carries the name it was found with, so the refresh changed
            // only the clone.
            Assert.Equal("Before", scanner.ConfigName);
        }

        [Fact]
        public void FirmwareUpdate_IsSeenByTheManagerAsTheScannersNewFirmware()
        {
            ApplicationManager manager = ApplicationManager.GetManager();
            // Played on the older firmware, so the plug-in's latest version, AST00-021-R02, is
            // newer than the firmware the scanner runs.
            this.PlayScanner("TST-FW-01", "AST00-020-R05", "Default", new Dictionary<string, string>());
            RSMScanner scanner = FindScanner("TST-FW-01");
            Assert.Equal("AST00-020-R05", scanner.PlugIn.Firmware);
            // The latest version is taken from the scanner found before the update. Its firmware
            // is also what the compatibility check at the end compares against.
            ScannerPlugInVersion latest = scanner.LatestPlugIn;
            Assert.Equal("AST00-021-R02", latest.Firmware);

            // Transfer the newest firmware's image.
            object userState = Guid.NewGuid();
            ManualResetEventSlim completed = new ManualResetEventSlim(false);
            // Signals only for this test's own user state. The completion arguments are not
            // inspected here; reaching the event within the time limit is what this test requires.
            RSMAsyncCompletedEventHandler completedHandler = delegate(object sender, RSMAsyncCompletedEventArgs e)
            {
                if (object.ReferenceEquals(e.UserState, userState))
                {
                    completed.Set();
                }
            };
            // Reboot into it, and wait for the scanner to be found again.
            ManualResetEventSlim found = new ManualResetEventSlim(false);
            // A discovery event can list several scanners, and only the one with this serial
            // signals found.
            RSMScannerDiscoveryEventHandler foundHandler = delegate(object sender, RSMScannerDiscoveryArgs e)
            {
                foreach (RSMScanner candidate in e.Scanners)
                {
                    if (candidate.SerialNumber == "TST-FW-01")
                    {
                        found.Set();
                    }
                }
            };
            // Both handlers are attached before the transfer starts, so neither the completion nor
            // the rediscovery after the reboot can be missed.
            manager.RSMControl.UpdateFirmwareCompleted += completedHandler;
            manager.RSMControl.ScannersFound += foundHandler;
            try
            {
                // The image sent is the file listed under the Flash type in the latest version's
                // file paths.
                manager.RSMControl.UpdateScannerFirmwareAsync(userState, scanner, latest.FilePaths[GlobalEnumerations.ScannerPluginFileTypes.Flash]);
                Assert.True(completed.Wait(WaitMilliseconds));

                // Activation happens only after the transfer has completed. The scanner must then
                // be found again before it is read, or the read would not see the new firmware.
                Assert.Equal(RSMStatus.Success, manager.RSMControl.ActivateNewFirmware(scanner));
                Assert.True(found.Wait(WaitMilliseconds));
            }
            finally
            {
                manager.RSMControl.UpdateFirmwareCompleted -= completedHandler;
                manager.RSMControl.ScannersFound -= foundHandler;
            }

            // The scanner object found before the update still names the old firmware; the manager reads
            // the scanner itself.
            Scanner configuration = manager.GetScanner(scanner);
            // The state must be Valid, because the firmware checks that follow only mean something
            // for a configuration that was read successfully.
            Assert.Equal(GlobalEnumerations.ScannerObjectStates.Valid, configuration.State);
            Assert.Equal("AST00-021-R02", configuration.Plugin.Firmware);
            // The result is SamePluginVersion because the configuration now read reports the same
            // firmware as latest.
            Assert.Equal(GlobalEnumerations.ConfigurationCompatibilities.SamePluginVersion,
                manager.PluginScannerCompatibility(latest, configuration));
        }

        [Fact]
        public void GetScanner_OfAScannerHoldingAValueItsPlugInDoesNotAllow_ReportsAnInvalidConfiguration()
        {
            // The firmware page stops a "keep current settings" update on this state, before it sends firmware.
            Dictionary<string, string> values = new Dictionary<string, string>();
            // BEEPER_VOLUME is given a value the plug-in does not allow. GetScanner still returns
            // an object, but its state is InvalidConfigurationFile.
            values["BEEPER_VOLUME"] = "Deafening";
            this.PlayScanner("TST-BAD-01", "AST00-021-R02", "Odd", values);

            Scanner configuration = ApplicationManager.GetManager().GetScanner(FindScanner("TST-BAD-01"));
            Assert.Equal(GlobalEnumerations.ScannerObjectStates.InvalidConfigurationFile, configuration.State);
        }

        [Fact]
        public void GetScannerAndRefreshConfigName_OfAScannerNoLongerConnected_ReportAFailedRead()
        {
            ApplicationManager manager = ApplicationManager.GetManager();
            this.PlayScanner("TST-GONE-01", "AST00-021-R02", "Default", new Dictionary<string, string>());
            RSMScanner scanner = FindScanner("TST-GONE-01");
            // Replacing the data file with another serial drops TST-GONE-01 from the loaded set,
            // while the test still holds the RSMScanner found earlier.
            this.PlayScanner("TST-OTHER-01", "AST00-021-R02", "Default", new Dictionary<string, string>());

            // The failed read is reported through the state rather than by an exception.
            Assert.Equal(GlobalEnumerations.ScannerObjectStates.ReadFailed, manager.GetScanner(scanner).State);
            RSMScanner refreshed = scanner.Clone();
            // A failed refresh leaves ConfigName at the "Default" the scanner was found with.
            Assert.NotEqual(RSMStatus.RSM_OK, manager.RefreshConfigName(ref refreshed));
            Assert.Equal("Default", refreshed.ConfigName);
        }

        [Fact]
        public void SerialLoad_FindsOnlyASerialScannerAndRefusesItAConfigurationOfAnotherPlugIn()
        {
            // What the RS232 page does before it loads: ask the port, then test the configuration.
            ApplicationManager manager = ApplicationManager.GetManager();
            // This test writes its own data file. It holds one USB scanner of another plug-in and
            // one aster scanner whose connection attribute names COM3.
            string dataFile = Path.Combine(this._Folder, "scanners.xml");
            File.WriteAllText(dataFile,
                "<scanners rebootDelay=\"100\" stepDelay=\"5\">\n" +
                "  <scanner id=\"1\" model=\"CRV-500\" serial=\"TST-USB-01\" firmware=\"CRV10-008-R01\"/>\n" +
                "  <scanner id=\"2\" model=\"AST-110\" serial=\"TST-COM-01\" firmware=\"AST00-021-R02\" connection=\"COM3\"/>\n" +
                "</scanners>\n");
            ScannerLink.Load(dataFile);

            SPCIScanner scanner = null;
            // Passing -1 finds no scanner and leaves the ref argument null. Passing 3 returns the
            // scanner played on COM3, and not the USB one.
            Assert.Equal(SPCIStatus.NoScannerFound, manager.SPCIControl.GetScanner(-1, ref scanner));
            Assert.Null(scanner);
            Assert.Equal(SPCIStatus.Success, manager.SPCIControl.GetScanner(3, ref scanner));
            Assert.Equal("TST-COM-01", scanner.SerialNumber);

            // A configuration of the USB scanner's plug-in, which is not the serial scanner's
            // plug-in, and so it yields NoCompatibility.
            Scanner corvid = manager.GetScanner(FindScanner("TST-USB-01").PlugIn);
            // This separate RSMScanner, with the aster model and older firmware, is used only to
            // look up the aster plug-in and its AST00-020-R05 version.
            RSMScanner aster = new RSMScanner("S1", "AST-110", null);
            aster.Firmware = "AST00-020-R05";
            Scanner olderAster = manager.GetScanner(manager.GetSupportedPlugin(aster).ScannerPlugInVersionList["AST00-020-R05"]);
            // The serial scanner runs AST00-021-R02, so an aster configuration of AST00-020-R05
            // shares its plug-in but not its version, giving DifferentPluginVersion.
            Assert.Equal(GlobalEnumerations.ConfigurationCompatibilities.NoCompatibility, manager.SPCIScannerCompatibility(scanner, corvid));
            Assert.Equal(GlobalEnumerations.ConfigurationCompatibilities.DifferentPluginVersion, manager.SPCIScannerCompatibility(scanner, olderAster));
        }
    }
}
