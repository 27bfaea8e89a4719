/*
 * Runs the plug-in store against the plug-ins shipped under Data/plugins next to the test
 * binaries. Each test builds its store from a generated app configuration whose configuration
 * folder lies inside a fresh temporary folder. The constructor creates that folder and writes the
 * configuration before the store exists, and Dispose deletes the folder, so files a test saves or
 * plants never reach another test. Scanners come from Usb. Version looks up the scanner's plug-in
 * and then indexes its version list by the same firmware, so it needs a model and firmware pair
 * that is actually shipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NGApplicationManager;
using NGSolutionGlobals;
using Xunit;

namespace NGDialogs.Tests
{
    /// <summary>
    /// The plug-in store on the shipped plug-ins (Data/plugins): lookup of a scanner's plug-in,
    /// the order of the versions, version comparison, compatibility, and configurations saved to
    /// and read from a temporary folder.
    /// </summary>
    public class PluginTests : IDisposable
    {
        /// <summary>
        /// Per-instance temporary root. xUnit makes a new class instance for each test and each
        /// theory case, so each gets its own folder.
        /// </summary>
        private readonly string _Folder;
        /// <summary>
        /// Reads plug-ins from Data/plugins and saves configurations under the configurations
        /// subfolder of _Folder.
        /// </summary>
        private readonly PlugInStore _Store;

        public PluginTests()
        {
            // The GUID in "N" form (32 hex digits, no hyphens) keeps repeated or parallel runs
            // from sharing a folder.
            this._Folder = Path.Combine(Path.GetTempPath(), "plugin-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this._Folder);
            // The configurations subfolder is not created here, so the first save must create it.
            // SaveScannerConfiguration_IsEmptyWhenTheFolderCannotBeMade depends on this by putting
            // a file in its way.
            this._Store = new PlugInStore(new Resources(this.WriteAppConfig(Path.Combine(this._Folder, "configurations"))));
        }

        public void Dispose()
        {
            // The recursive delete also removes the app configuration files, saved configurations
            // and bad files the test wrote.
            Directory.Delete(this._Folder, true);
        }

        /// <summary>
        /// Sets the folder and .xml extension for saved configurations and the plug-in folder
        /// beside the test assembly. Each call gets a new GUID file name, so one test can build a
        /// second store with a different folder.
        /// </summary>
        private string WriteAppConfig(string configurationFolder)
        {
            string path = Path.Combine(this._Folder, "appconfig-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path,
                "<appconfig><settings>" +
                "<file><configuration><location>" + configurationFolder + "</location><extension>.xml</extension></configuration></file>" +
                "<plugins><location>" + Path.Combine(AppContext.BaseDirectory, "Data", "plugins") + "</location></plugins>" +
                "</settings></appconfig>");
            return path;
        }

        private static RSMScanner Usb(string model, string firmware)
        {
            // Only the model and firmware matter to the lookups in these tests.
            RSMScanner scanner = new RSMScanner("S1", model, null);
            scanner.Firmware = firmware;
            return scanner;
        }

        private ScannerPlugInVersion Version(string model, string firmware)
        {
            // Fails instead of returning null when no plug-in serves the model or no version has
            // exactly this firmware.
            return this._Store.GetSupportedPlugin(Usb(model, firmware)).ScannerPlugInVersionList[firmware];
        }

        #region Plug-in lookup
        [Fact]
        public void GetSupportedPlugin_FindsThePlugInByModelAndMarksTheVersionTheScannerRuns()
        {
            // Firmware AST00-020-R05 is shipped for AST-110, so the plug-in is Installed and
            // exactly that one version is marked connected.
            ScannerPlugIn plugin = this._Store.GetSupportedPlugin(Usb("AST-110", "AST00-020-R05"));

            Assert.Equal("Aster Handheld Imager", plugin.FullName);
            Assert.Equal(GlobalEnumerations.ScannerPluginStatuses.Installed, plugin.Status);
            Assert.True(plugin.IsAvailable);
            Assert.Equal(new[] { "AST00-020-R05" }, plugin.ScannerPlugInVersionList.Values.Where(v => v.IsConnected).Select(v => v.Firmware));
            // The running firmware is older than the plug-in's newest version, and that state is
            // reported on LatestPlugIn.
            Assert.Equal(GlobalEnumerations.CompatiblePluginVersionStates.Older_Then_Newest_Install, plugin.LatestPlugIn.CompatiblePluginState);
        }

        [Fact]
        public void GetSupportedPlugin_IsNullForAModelNoPlugInServes()
        {
            // An unknown model gives null, not an empty plug-in, even though the firmware matches
            // a shipped version.
            Assert.Null(this._Store.GetSupportedPlugin(Usb("XYZ-1", "AST00-020-R05")));
        }

        [Fact]
        public void GetSupportedPlugin_IsNotInstalledAndNotAvailableWhenNoVersionHasTheScannersFirmware()
        {
            // AST00-022-R01 is newer than every shipped version (020, 021). So nothing is
            // connected and the latest version reports Newer_Then_Newest_Noinstall.
            ScannerPlugIn plugin = this._Store.GetSupportedPlugin(Usb("AST-110", "AST00-022-R01"));
            ScannerPlugIn next = this._Store.GetSupportedPlugin(Usb("AST-100", "AST00-021-R02"));

            Assert.Equal(GlobalEnumerations.ScannerPluginStatuses.NotInstalled, plugin.Status);
            Assert.False(plugin.IsAvailable);
            Assert.DoesNotContain(plugin.ScannerPlugInVersionList.Values, v => v.IsConnected);
            Assert.Equal(GlobalEnumerations.CompatiblePluginVersionStates.Newer_Then_Newest_Noinstall, plugin.LatestPlugIn.CompatiblePluginState);
            // Only a copy is marked: the next scanner of the plug-in finds it installed.
            Assert.Equal(GlobalEnumerations.ScannerPluginStatuses.Installed, next.Status);
            Assert.True(next.IsAvailable);
        }

        [Fact]
        public void GetSupportedPlugin_IsInstalledButNotAvailableWhenTheReleaseDoesNotOfferThePlugIn()
        {
            // LYR01-002-R01 is installed, yet the release does not offer this plug-in. IsAvailable
            // is therefore false while Status stays Installed.
            ScannerPlugIn plugin = this._Store.GetSupportedPlugin(Usb("LYR-30", "LYR01-002-R01"));

            Assert.Equal(GlobalEnumerations.ScannerPluginStatuses.Installed, plugin.Status);
            Assert.False(plugin.IsAvailable);
        }

        [Fact]
        public void GetSPCIPluginList_ListsThePlugInsOfTheSerialScannersModelOnly()
        {
            SPCIScanner scanner = new SPCIScanner(3);
            scanner.Model = "CRV-510";
            scanner.Firmware = "CRV10-007-C02";
            SPCIScanner unknown = new SPCIScanner(4);
            unknown.Model = "XYZ-1";

            // Unlike GetSupportedPlugin, the serial lookup returns a list, and it is empty rather
            // than null for an unknown model.
            List<ScannerPlugIn> list = this._Store.GetSPCIPluginList(scanner);

            Assert.Equal(new[] { "corvid" }, list.Select(p => p.PluginName));
            // The version matching the serial scanner's firmware is marked connected here too.
            Assert.True(list[0].ScannerPlugInVersionList["CRV10-007-C02"].IsConnected);
            Assert.Empty(this._Store.GetSPCIPluginList(unknown));
        }
        #endregion

        #region Versions
        [Fact]
        public void Versions_AreListedNewestFirstWithOnlyTheNewestLatest()
        {
            // Newest first, matching CompareFirmware: 008 is above 007, and within 007, R03 is
            // above C02.
            ScannerPlugIn plugin = this._Store.GetSupportedPlugin(Usb("CRV-500", "CRV10-008-R01"));

            Assert.Equal(new[] { "CRV10-008-R01", "CRV10-007-R03", "CRV10-007-C02" }, plugin.ScannerPlugInVersionList.Values.Select(v => v.Firmware));
            // IsLatest is set only on the first entry, the same version that LatestPlugIn returns.
            Assert.Equal(new[] { true, false, false }, plugin.ScannerPlugInVersionList.Values.Select(v => v.IsLatest));
            Assert.Equal("CRV10-008-R01", plugin.LatestPlugIn.Firmware);
        }

        [Fact]
        public void Versions_TheReleaseWithholdsAreNotAvailable()
        {
            ScannerPlugIn plugin = this._Store.GetSupportedPlugin(Usb("AST-100", "AST00-021-R02"));

            // Only the B01 build is withheld; the R builds of the same plug-in stay available.
            Assert.Equal(new[] { "AST00-021-B01" }, plugin.ScannerPlugInVersionList.Values.Where(v => !v.IsAvailable).Select(v => v.Firmware));
        }

        /// <summary>
        /// Numeric parts compare as numbers, so 9 &lt; 10 although "9" &gt; "10" as text. 01 sorts
        /// before 1, a missing trailing segment sorts first, and B01 sorts below R01.
        /// </summary>
        [Theory]
        [InlineData("X-9", "X-10", -1)]
        [InlineData("X-021-B01", "X-021-R01", -1)]
        [InlineData("X-1", "X-1-C1", -1)]
        [InlineData("X-01", "X-1", -1)]
        [InlineData("X-10", "X-10", 0)]
        public void CompareFirmware_ComparesNumbersAsNumbers(string older, string newer, int expected)
        {
            Assert.Equal(expected, ScannerPlugInVersion.CompareFirmware(older, newer));
            // The swapped call must give exactly the negated value, so these cases return -1, 0 or
            // 1 and not a raw difference.
            Assert.Equal(-expected, ScannerPlugInVersion.CompareFirmware(newer, older));
        }

        [Fact]
        public void LowerThan_HoldsOnlyForAnOlderVersionOfTheSamePlugIn()
        {
            ScannerPlugInVersion older = this.Version("AST-100", "AST00-020-R05");
            ScannerPlugInVersion newer = this.Version("AST-100", "AST00-021-R02");
            ScannerPlugInVersion other = this.Version("CRV-500", "CRV10-008-R01");

            // Two versions of one plug-in are ordered by firmware: 020-R05 is below 021-R02.
            Assert.True(older < newer);
            Assert.False(newer < older);
            // Versions of different plug-ins are unordered, so < is false in both directions.
            Assert.False(older < other);
            Assert.False(other < older);
            // A null left operand yields false instead of throwing.
            Assert.False(null < newer);
        }
        #endregion

        #region Compatibility
        [Fact]
        public void PluginScannerCompatibility_TellsSameDifferentAndNoCompatibility()
        {
            // The same plug-in serves both AST-100 and AST-110, so versions looked up through
            // either model are compared against this configuration.
            Scanner configuration = this._Store.GetScanner(this.Version("AST-100", "AST00-020-R05"));

            // Same plug-in and same firmware give SamePluginVersion even though the scanner models
            // differ.
            Assert.Equal(GlobalEnumerations.ConfigurationCompatibilities.SamePluginVersion, this._Store.PluginScannerCompatibility(this.Version("AST-110", "AST00-020-R05"), configuration));
            // Same plug-in with other firmware gives DifferentPluginVersion; another plug-in or a
            // null configuration gives NoCompatibility.
            Assert.Equal(GlobalEnumerations.ConfigurationCompatibilities.DifferentPluginVersion, this._Store.PluginScannerCompatibility(this.Version("AST-110", "AST00-021-B01"), configuration));
            Assert.Equal(GlobalEnumerations.ConfigurationCompatibilities.NoCompatibility, this._Store.PluginScannerCompatibility(this.Version("CRV-500", "CRV10-008-R01"), configuration));
            Assert.Equal(GlobalEnumerations.ConfigurationCompatibilities.NoCompatibility, this._Store.PluginScannerCompatibility(this.Version("AST-110", "AST00-020-R05"), null));
        }

        [Fact]
        public void RSMScannerCompatibility_UsesTheLatestPlugInWhenTheScannersFirmwareIsNotInstalled()
        {
            Scanner configuration = this._Store.GetScanner(this.Version("AST-100", "AST00-020-R05"));
            // This scanner runs firmware that no version has, so only LatestPlugIn is set; running
            // below has PlugIn set instead.
            RSMScanner aster = Usb("AST-110", "AST00-022-R01");
            aster.LatestPlugIn = this.Version("AST-110", "AST00-021-R02");
            RSMScanner corvid = Usb("CRV-500", "CRV10-009-R01");
            corvid.LatestPlugIn = this.Version("CRV-500", "CRV10-008-R01");
            RSMScanner running = Usb("AST-110", "AST00-020-R05");
            running.PlugIn = this.Version("AST-110", "AST00-020-R05");

            // With PlugIn unset, the check uses LatestPlugIn. It is the same plug-in with other
            // firmware, so the result is DifferentPluginVersion; corvid's latest belongs to
            // another plug-in.
            Assert.Equal(GlobalEnumerations.ConfigurationCompatibilities.DifferentPluginVersion, this._Store.RSMScannerCompatibility(aster, configuration));
            Assert.Equal(GlobalEnumerations.ConfigurationCompatibilities.NoCompatibility, this._Store.RSMScannerCompatibility(corvid, configuration));
            Assert.Equal(GlobalEnumerations.ConfigurationCompatibilities.SamePluginVersion, this._Store.RSMScannerCompatibility(running, configuration));
        }
        #endregion

        #region Configurations
        [Fact]
        public void SaveScannerConfiguration_WritesAConfigurationThatReadsBackEqual()
        {
            // C02 is not the latest version, so the read-back only matches if the file records
            // this exact firmware.
            Scanner saved = this._Store.GetScanner(this.Version("CRV-500", "CRV10-007-C02"));
            // The name and the prefix value contain a colon, <, &, and both quote marks, to check
            // that they survive writing and reading.
            saved.ConfigName = "Lane 4: front";
            saved.Parameters.Find(p => p.ParamID == "BAUD_RATE").Value = "38400";
            saved.Parameters.Find(p => p.ParamID == "PREFIX_STRING").Value = "<&\"'>";

            // The returned path is also stored in ConfigFileName, as checked below.
            string path = this._Store.SaveScannerConfiguration(saved);
            Scanner read = this._Store.GetScanner(path);

            Assert.StartsWith(Path.Combine(this._Folder, "configurations"), path);
            Assert.Equal(path, saved.ConfigFileName);
            Assert.Equal(GlobalEnumerations.ScannerObjectStates.Valid, read.State);
            Assert.True(read.Plugin == saved.Plugin);
            Assert.Equal("Lane 4: front", read.ConfigName);
            // Compares every parameter value, the two edited ones and all defaults alike.
            Assert.Equal(saved.GetParameterValues(), read.GetParameterValues());
        }

        [Fact]
        public void GetScanner_OfAVersionHoldsEveryParameterAtItsDefault()
        {
            Scanner defaults = this._Store.GetScanner(this.Version("CRV-500", "CRV10-008-R01"));

            // BAUD_RATE defaults to 9600 in this version's parameter set.
            Assert.Equal("9600", defaults.GetParameterValues()["BAUD_RATE"]);
            Assert.All(defaults.Parameters, p => Assert.Equal(p.DefaultValue, p.Value));
        }

        [Fact]
        public void GetScanner_OfAVersionNotInstalledIsInvalidPlugin()
        {
            // A clone is altered so the lookup sees a firmware that no shipped version has.
            ScannerPlugInVersion missing = this.Version("AST-100", "AST00-020-R05").Clone();
            missing.Firmware = "AST00-019-R01";

            // The unknown version is reported through State instead of an exception.
            Assert.Equal(GlobalEnumerations.ScannerObjectStates.InvalidPlugin, this._Store.GetScanner(missing).State);
        }

        [Fact]
        public void SaveScannerConfiguration_NeverReplacesAnExistingFile()
        {
            Scanner configuration = this._Store.GetScanner(this.Version("AST-100", "AST00-020-R05"));
            configuration.ConfigName = "Default";

            // Saving the same configuration twice gives two distinct files, so the earlier save
            // survives.
            string first = this._Store.SaveScannerConfiguration(configuration);
            string second = this._Store.SaveScannerConfiguration(configuration);

            Assert.NotEqual(first, second);
            Assert.True(File.Exists(first));
            Assert.True(File.Exists(second));
        }

        [Fact]
        public void SaveScannerConfiguration_IsEmptyWhenTheFolderCannotBeMade()
        {
            string blocker = Path.Combine(this._Folder, "blocker");
            // A plain file at the configuration folder's path makes creating that folder fail.
            File.WriteAllText(blocker, "a file where the folder should be");
            PlugInStore store = new PlugInStore(new Resources(this.WriteAppConfig(blocker)));
            Scanner configuration = store.GetScanner(this.Version("AST-100", "AST00-020-R05"));

            // The failure comes back as an empty path rather than an exception.
            Assert.Equal(string.Empty, store.SaveScannerConfiguration(configuration));
        }

        /// <summary>
        /// The cases are: not XML, a wrong root element, a value the plug-in rejects, and a
        /// firmware no version has. Only the last gives InvalidPlugin.
        /// </summary>
        [Theory]
        [InlineData("not xml", GlobalEnumerations.ScannerObjectStates.InvalidConfigurationFile)]
        [InlineData("<settings plugin=\"aster\" firmware=\"AST00-020-R05\"/>", GlobalEnumerations.ScannerObjectStates.InvalidConfigurationFile)]
        [InlineData("<configuration plugin=\"aster\" firmware=\"AST00-020-R05\"><parameter id=\"BEEPER_VOLUME\" value=\"Loud\"/></configuration>", GlobalEnumerations.ScannerObjectStates.InvalidConfigurationFile)]
        [InlineData("<configuration plugin=\"aster\" firmware=\"AST00-019-R01\"/>", GlobalEnumerations.ScannerObjectStates.InvalidPlugin)]
        public void GetScanner_OfABadFileTellsWhatIsWrong(string content, GlobalEnumerations.ScannerObjectStates expected)
        {
            // Every case uses the same name, which is fine because each case has its own folder.
            string path = Path.Combine(this._Folder, "bad.xml");
            File.WriteAllText(path, content);

            Assert.Equal(expected, this._Store.GetScanner(path).State);
        }

        [Fact]
        public void GetScanner_OfAMissingFileIsReadFailed()
        {
            // A missing file is ReadFailed, a state separate from the one for content that fails
            // to parse.
            Assert.Equal(GlobalEnumerations.ScannerObjectStates.ReadFailed, this._Store.GetScanner(Path.Combine(this._Folder, "none.xml")).State);
        }
        #endregion
    }
}
