/*
 * Tests CheckForUpdatesData's check, download and install against an UpdateFolderServer. Each test
 * feeds the server by writing manifest.xml and package folders into the served folder. The
 * constructor copies the shipped plug-ins into a temporary folder, saves an appconfig copy whose
 * update address is the server's, and builds a Resources and a PlugInStore over that copy, so
 * installs land in the copy. Updater routes every error event into _Errors, which the tests
 * compare with the single error kind they expect, or expect to stay empty. The assertions right
 * after CheckUpdates show its results are in place when it returns, while StartDownload signals
 * its end through ExitCheckForUpdates, which DownloadAndWait waits on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using NGApplicationManager;
using NGCheckForUpdates;
using NGSolutionGlobals;
using UpdateServer;
using Xunit;

namespace NGDialogs.Tests
{
    /// <summary>
    /// The updater against the update service's stand-in, started for each test on a free loopback
    /// port and serving a folder the test fills. The settings are copies of the shipped appconfig.xml
    /// and plug-ins in a temporary folder, with the update address set to the stand-in's.
    /// </summary>
    public class UpdateTests : IDisposable
    {
        /// <summary>
        /// The limit for a whole download and install in DownloadAndWait. A run that does not
        /// finish in time fails with the message given there.
        /// </summary>
        private static readonly TimeSpan WorkTimeout = TimeSpan.FromSeconds(60);
        private static readonly Version InstalledApplication = new Version(1, 0);
        private readonly string _Folder;
        private readonly string _ServedFolder;
        private readonly UpdateFolderServer _Server;
        private readonly Resources _Resources;
        private readonly PlugInStore _Store;
        /// <summary>
        /// Names of the error events raised, in order. Each handler adds to the list while holding
        /// a lock on it.
        /// </summary>
        private readonly List<string> _Errors = new List<string>();

        public UpdateTests()
        {
            this._Folder = Path.Combine(Path.GetTempPath(), "update-tests-" + Guid.NewGuid().ToString("N"));
            this._ServedFolder = Path.Combine(this._Folder, "served");
            Directory.CreateDirectory(this._ServedFolder);
            string shipped = Path.GetDirectoryName(Resources.DefaultAppConfigPath);
            Copy(Path.Combine(shipped, "plugins"), Path.Combine(this._Folder, "plugins"));

            // The server is started before the settings are written, because the update address
            // put into the settings copy is read from the running server.
            this._Server = new UpdateFolderServer(this._ServedFolder, 0, TimeSpan.FromMinutes(2));
            this._Server.Start();

            string appConfig = Path.Combine(this._Folder, "appconfig.xml");
            XmlDocument settings = new XmlDocument();
            settings.Load(Resources.DefaultAppConfigPath);
            // Only the update address is changed; the rest of the copy keeps the shipped settings.
            settings.SelectSingleNode("/appconfig/settings/updates/address").InnerText = this._Server.Address;
            settings.Save(appConfig);
            // The plug-ins folder was copied beforehand, so the store built here finds the
            // installed plug-ins, and the updater installs into this copy.
            this._Resources = new Resources(appConfig);
            this._Store = new PlugInStore(this._Resources);
        }

        public void Dispose()
        {
            this._Server.Dispose();
            Directory.Delete(this._Folder, true);
        }

        /// <summary>
        /// Copies files and subfolders recursively. File.Copy throws if a target already exists,
        /// which cannot happen in the fresh temporary folder.
        /// </summary>
        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string folder in Directory.GetDirectories(from))
            {
                Copy(folder, Path.Combine(to, Path.GetFileName(folder)));
            }
        }

        private CheckForUpdatesData Updater()
        {
            CheckForUpdatesData updater = new CheckForUpdatesData(null, this._Resources, this._Store, InstalledApplication);
            // Each error event records its kind, so a test can assert both that the expected error
            // path ran and that no other did.
            updater.CheckForUpdatesError += delegate { lock (this._Errors) { this._Errors.Add("connection"); } };
            updater.CheckForUpdatesWebServiceError += delegate { lock (this._Errors) { this._Errors.Add("web service"); } };
            updater.CheckForUpdatesInstallError += delegate { lock (this._Errors) { this._Errors.Add("install"); } };
            return updater;
        }

        private void ServeManifest(string content)
        {
            // Every manifest gets the XML declaration prefixed, and the content is written as
            // given. A malformed manifest therefore reaches the updater unchanged.
            File.WriteAllText(Path.Combine(this._ServedFolder, "manifest.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + content);
        }

        /// <summary>
        /// Serves, as aster.zip, the installed aster plug-in with one version more and its image.
        /// </summary>
        private void ServeAsterWith(string firmware)
        {
            // The package folder is built from the installed aster.plugin.xml copy with one added
            // version. That version's Flash and EditorFruFile entries both point at
            // firmware/<firmware>.img inside the package.
            string package = Path.Combine(this._ServedFolder, "aster");
            Directory.CreateDirectory(Path.Combine(package, "firmware"));
            XmlDocument plugin = new XmlDocument();
            plugin.Load(Path.Combine(this._Folder, "plugins", "aster.plugin.xml"));
            XmlElement version = plugin.CreateElement("version");
            version.SetAttribute("firmware", firmware);
            version.SetAttribute("displayName", "2.2 (" + firmware + ")");
            version.SetAttribute("type", "Good");
            version.SetAttribute("downloadCapability", "Optional");
            foreach (string type in new[] { "Flash", "EditorFruFile" })
            {
                XmlElement file = plugin.CreateElement("file");
                file.SetAttribute("type", type);
                file.InnerText = "firmware/" + firmware + ".img";
                version.AppendChild(file);
            }
            XmlNode versions = plugin.SelectSingleNode("/plugin/versions");
            // The new version is inserted before the first existing child, so it becomes the first
            // entry of the versions list.
            versions.InsertBefore(version, versions.FirstChild);
            plugin.Save(Path.Combine(package, "aster.plugin.xml"));
            // The image holds the firmware name and a newline, which the install test reads back
            // through the installed version's Flash path.
            File.WriteAllText(Path.Combine(package, "firmware", firmware + ".img"), firmware + "\n");
        }

        private static void DownloadAndWait(CheckForUpdatesData updater)
        {
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                // The handler is attached before StartDownload, so an early exit cannot be missed.
                updater.ExitCheckForUpdates += delegate { done.Set(); };
                updater.StartDownload();
                Assert.True(done.Wait(WorkTimeout), "the download and install did not end in time");
            }
        }

        [Fact]
        public void CheckUpdates_FindsNoUpdateWhenTheServiceOffersNothingNewer()
        {
            // Offers application 0.9, below the installed 1.0, and only firmware the installed
            // plug-ins already have, so the check must find nothing.
            this.ServeManifest(
                "<manifest>" +
                "<application version=\"0.9\" package=\"application.zip\" program=\"Program.exe\"/>" +
                "<plugin name=\"aster\" package=\"aster.zip\"><model>AST-100</model><firmware>AST00-021-R02</firmware><firmware>AST00-020-R05</firmware></plugin>" +
                "<plugin name=\"corvid\" package=\"corvid.zip\"><firmware>CRV10-008-R01</firmware></plugin>" +
                "</manifest>");
            CheckForUpdatesData updater = this.Updater();

            updater.CheckUpdates();

            Assert.Empty(this._Errors);
            Assert.Empty(updater.Updates);
            Assert.Equal(GlobalEnumerations.CheckForUpdatesScreenState.NoUpdates, updater.GetScreenState());
            Assert.False(updater.restartRequired);
            Assert.False(updater.CheckForUpdatesInProgress);
        }

        [Fact]
        public void StartDownload_InstallsANewerPlugInIntoThePlugInStore()
        {
            // The served package and the manifest both offer AST00-022-R01, which is newer than
            // the installed AST00-021-R02.
            this.ServeAsterWith("AST00-022-R01");
            this.ServeManifest(
                "<manifest>" +
                "<plugin name=\"aster\" package=\"aster.zip\"><model>AST-100</model><firmware>AST00-022-R01</firmware><firmware>AST00-021-R02</firmware></plugin>" +
                "</manifest>");
            CheckForUpdatesData updater = this.Updater();

            updater.CheckUpdates();

            UpdateItem found = Assert.Single(updater.Updates);
            Assert.Equal(UpdateItem.UpdateKinds.UpdatedPlugIn, found.Kind);
            Assert.Equal("AST00-021-R02", found.InstalledVersion);
            Assert.Equal("AST00-022-R01", found.OfferedVersion);
            Assert.Equal(GlobalEnumerations.CheckForUpdatesScreenState.Download, updater.GetScreenState());

            DownloadAndWait(updater);

            Assert.Empty(this._Errors);
            Assert.Equal(GlobalEnumerations.CheckForUpdatesScreenState.Finish, updater.GetScreenState());
            Assert.Equal("Installed", updater.Updates.Single().Result);
            Assert.Equal(100, updater.PlugInPercentageComplete);
            Assert.Equal(100, updater.InstallPlugInPercentageComplete);
            Assert.False(updater.restartRequired);
            // Both the store the updater used and a new store read from disk must show the new
            // version, so the install is checked in memory and on disk.
            foreach (PlugInStore store in new[] { this._Store, new PlugInStore(this._Resources) })
            {
                ScannerPlugInVersion latest = store.PlugIns.Single(p => p.PluginName == "aster").LatestPlugIn;
                Assert.Equal("AST00-022-R01", latest.Firmware);
                Assert.True(latest.IsAvailable);
                Assert.Equal("AST00-022-R01\n", File.ReadAllText(latest.FilePaths[GlobalEnumerations.ScannerPluginFileTypes.Flash]));
            }
        }

        [Fact]
        public void StartDownload_StagesANewerApplicationAndRequiresARestart()
        {
            // The application package holds only Program.exe, whose text is what the staged
            // program must contain afterwards.
            string package = Path.Combine(this._ServedFolder, "application");
            Directory.CreateDirectory(package);
            File.WriteAllText(Path.Combine(package, "Program.exe"), "version 2.1");
            this.ServeManifest("<manifest><application version=\"2.1.0.0\" package=\"application.zip\" program=\"Program.exe\"/></manifest>");
            CheckForUpdatesData updater = this.Updater();

            updater.CheckUpdates();

            UpdateItem found = Assert.Single(updater.Updates);
            Assert.Equal(UpdateItem.UpdateKinds.Application, found.Kind);
            Assert.Equal("2.1.0.0", found.OfferedVersion);
            // Nothing is staged before the download, so a staged program found afterwards can only
            // come from this update.
            Assert.Null(ApplicationStaging.StagedProgram(this._Resources));

            DownloadAndWait(updater);

            Assert.Empty(this._Errors);
            Assert.Equal(GlobalEnumerations.CheckForUpdatesScreenState.Finish, updater.GetScreenState());
            Assert.True(updater.restartRequired);
            Assert.Equal("Staged", updater.Updates.Single().Result);
            Assert.Equal(100, updater.UtilityPercentageComplete);
            Assert.Equal(100, updater.InstallUtilityPercentageComplete);
            string program = ApplicationStaging.StagedProgram(this._Resources);
            // The staged program must lie under the staging folder and hold the content served as
            // Program.exe.
            Assert.StartsWith(ApplicationStaging.StagingFolder(this._Resources), program);
            Assert.Equal("version 2.1", File.ReadAllText(program));
        }

        [Fact]
        public void CheckUpdates_ForAFirmwareFindsOnlyThePlugInThatHasItInstalled()
        {
            this.ServeManifest(
                "<manifest>" +
                "<plugin name=\"aster\" package=\"aster.zip\"><firmware>AST00-022-R01</firmware></plugin>" +
                "<plugin name=\"corvid\" package=\"corvid.zip\"><firmware>CRV10-009-R01</firmware></plugin>" +
                "</manifest>");
            CheckForUpdatesInfo info = new CheckForUpdatesInfo();
            info.UpdateType = GlobalEnumerations.CheckForUpdatesType.Firmware;
            // Only plug-ins that have AST00-020-R05 installed qualify. Aster has it and corvid
            // does not, so only aster's offer is listed.
            info.Firmware = "AST00-020-R05";
            CheckForUpdatesData updater = new CheckForUpdatesData(info, this._Resources, this._Store, InstalledApplication);

            updater.CheckUpdates();

            UpdateItem found = Assert.Single(updater.Updates);
            Assert.Equal("aster", found.Name);
            Assert.Equal("AST00-022-R01", found.OfferedVersion);
        }

        [Fact]
        public void CheckUpdates_ReachesTheWebServiceErrorForABadManifest()
        {
            // The manifest's elements are never closed, so it cannot be parsed. This raises only
            // the web service error, with no update listed and the screen back at Introduction.
            this.ServeManifest("<manifest><plugin name=\"aster\" package=\"aster.zip\"><firmware>AST00-022-R01</firmware>");
            CheckForUpdatesData updater = this.Updater();

            updater.CheckUpdates();

            Assert.Equal(new[] { "web service" }, this._Errors);
            Assert.Empty(updater.Updates);
            Assert.Equal(GlobalEnumerations.CheckForUpdatesScreenState.Introduction, updater.GetScreenState());
            Assert.False(updater.CheckForUpdatesInProgress);
        }

        [Fact]
        public void CheckUpdates_ReachesTheConnectionErrorWhenTheServiceIsDown()
        {
            this.ServeManifest("<manifest/>");
            // The server is stopped before the check, so no connection can be made, and only the
            // connection error is raised.
            this._Server.Stop();
            CheckForUpdatesData updater = this.Updater();

            updater.CheckUpdates();

            Assert.Equal(new[] { "connection" }, this._Errors);
            Assert.Equal(GlobalEnumerations.CheckForUpdatesScreenState.Introduction, updater.GetScreenState());
        }

        [Fact]
        public void StartDownload_ReachesTheInstallErrorForAPackageThatLacksTheOfferedFirmware()
        {
            this.ServeAsterWith("AST00-022-R01");
            // The package holds AST00-022-R01 while the manifest offers AST00-023-R01, so the
            // install fails. Its result must start with "Failed", and the store keeps
            // AST00-021-R02 as its latest version.
            this.ServeManifest("<manifest><plugin name=\"aster\" package=\"aster.zip\"><firmware>AST00-023-R01</firmware></plugin></manifest>");
            CheckForUpdatesData updater = this.Updater();
            updater.CheckUpdates();

            DownloadAndWait(updater);

            Assert.Equal(new[] { "install" }, this._Errors);
            Assert.StartsWith("Failed", updater.Updates.Single().Result);
            Assert.False(updater.CheckForUpdatesInProgress);
            Assert.Equal("AST00-021-R02", this._Store.PlugIns.Single(p => p.PluginName == "aster").LatestPlugIn.Firmware);
        }
    }
}
