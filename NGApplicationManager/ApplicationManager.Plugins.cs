using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using NGSolutionGlobals;

namespace NGApplicationManager
{
    /// <summary>
    /// The plug-ins and the scanner configurations, kept by the manager's PlugInStore.
    /// </summary>
    public partial class ApplicationManager
    {
        #region Plug-in Fields
        private static readonly object _PlugInStoreLock = new object();
        private PlugInStore _PlugInStore;
        #endregion

        /// <summary>
        /// The plug-in store over the manager's settings
        /// </summary>
        public PlugInStore PlugInStore
        {
            get
            {
                lock (_PlugInStoreLock)
                {
                    if (this._PlugInStore == null)
                    {
                        this._PlugInStore = new PlugInStore(this.Resources);
                    }
                    return this._PlugInStore;
                }
            }
        }

        /// <summary>
        /// See PlugInStore.GetSupportedPlugin.
        /// </summary>
        public ScannerPlugIn GetSupportedPlugin(RSMScanner scanner)
        {
            return this.PlugInStore.GetSupportedPlugin(scanner);
        }

        /// <summary>
        /// See PlugInStore.GetSPCIPluginList.
        /// </summary>
        public List<ScannerPlugIn> GetSPCIPluginList(SPCIScanner scanner)
        {
            return this.PlugInStore.GetSPCIPluginList(scanner);
        }

        /// <summary>
        /// See PlugInStore.GetScanner(string).
        /// </summary>
        public Scanner GetScanner(string path)
        {
            return this.PlugInStore.GetScanner(path);
        }

        /// <summary>
        /// See PlugInStore.GetScanner(ScannerPlugInVersion).
        /// </summary>
        public Scanner GetScanner(ScannerPlugInVersion pluginVersion)
        {
            return this.PlugInStore.GetScanner(pluginVersion);
        }

        /// <summary>
        /// See PlugInStore.SaveScannerConfiguration.
        /// </summary>
        public string SaveScannerConfiguration(Scanner scanner)
        {
            return this.PlugInStore.SaveScannerConfiguration(scanner);
        }

        /// <summary>
        /// See PlugInStore.PluginScannerCompatibility.
        /// </summary>
        public GlobalEnumerations.ConfigurationCompatibilities PluginScannerCompatibility(ScannerPlugInVersion pluginVersion, Scanner scanner)
        {
            return this.PlugInStore.PluginScannerCompatibility(pluginVersion, scanner);
        }

        /// <summary>
        /// See PlugInStore.RSMScannerCompatibility.
        /// </summary>
        public GlobalEnumerations.ConfigurationCompatibilities RSMScannerCompatibility(RSMScanner rsmScanner, Scanner scanner)
        {
            return this.PlugInStore.RSMScannerCompatibility(rsmScanner, scanner);
        }

        /// <summary>
        /// The compatibility of the configuration with a serial scanner, by the rule of RSMScannerCompatibility
        /// for the scanner's model and firmware.
        /// </summary>
        public GlobalEnumerations.ConfigurationCompatibilities SPCIScannerCompatibility(SPCIScanner spciScanner, Scanner scanner)
        {
            RSMScanner rsmScanner = new RSMScanner(spciScanner.SerialNumber, spciScanner.Model, null);
            rsmScanner.Firmware = spciScanner.Firmware;
            this.IdentifyScanner(rsmScanner);
            return this.RSMScannerCompatibility(rsmScanner, scanner);
        }
    }

    /// <summary>
    /// The plug-in store and the scanner configurations. The installed plug-ins are the files
    /// *.plugin.xml of the plug-in folder that the settings name; release.xml in that folder holds
    /// the product release settings, the plug-ins and firmware versions the release offers. A
    /// configuration file names its plug-in and firmware and holds one value per parameter; it is
    /// written to the configuration folder of the settings.
    /// </summary>
    public partial class PlugInStore
    {
        #region Members
        private readonly object _PluginLock = new object();
        private Resources _Resources;
        private const string PluginFolderSetting = "/appconfig/settings/plugins/location";
        private const string PluginFilePattern = "*.plugin.xml";
        private const string ReleaseSettingsFile = "release.xml";
        private string _PluginFolder;
        private List<ScannerPlugIn> _PlugIns;
        #endregion

        public PlugInStore(Resources resources)
        {
            this._Resources = resources;
        }

        #region Plug-in store
        /// <summary>
        /// The installed plug-ins, read from the plug-in folder on first use and again whenever the
        /// setting names another folder.
        /// </summary>
        public List<ScannerPlugIn> PlugIns
        {
            get
            {
                string folder = this._Resources.GetSettingNode(PluginFolderSetting);
                lock (this._PluginLock)
                {
                    if (this._PlugIns == null || folder != this._PluginFolder)
                    {
                        this._PlugIns = ReadPlugIns(folder);
                        this._PluginFolder = folder;
                    }
                    return this._PlugIns;
                }
            }
        }

        /// <summary>
        /// Reads the plug-in folder again, for plug-ins installed or removed since it was read.
        /// </summary>
        public void ReloadPlugIns()
        {
            lock (this._PluginLock)
            {
                this._PlugIns = null;
            }
        }

        /// <summary>
        /// The plug-in of a scanner, found by its model and firmware, marked for that scanner:
        /// IsConnected on the version it runs and CompatiblePluginState on every version. Null when no
        /// plug-in serves the model. When the plug-ins serving the model have no version of the
        /// scanner's firmware, the first of them comes back with Status NotInstalled and IsAvailable
        /// false. IsAvailable is also false when the release settings do not offer the plug-in.
        /// </summary>
        public ScannerPlugIn GetSupportedPlugin(RSMScanner scanner)
        {
            ScannerPlugIn modelPlugIn = null;
            foreach (ScannerPlugIn plugin in this.PlugIns)
            {
                if (plugin.Models.Contains(scanner.Model))
                {
                    if (plugin.ScannerPlugInVersionList.ContainsKey(scanner.Firmware ?? string.Empty))
                    {
                        return ForScanner(plugin, scanner.Firmware);
                    }
                    if (modelPlugIn == null)
                    {
                        modelPlugIn = plugin;
                    }
                }
            }
            if (modelPlugIn == null)
            {
                return null;
            }
            return ForScanner(modelPlugIn, scanner.Firmware);
        }

        /// <summary>
        /// The installed plug-ins that serve the model of a serial scanner, each marked for that
        /// scanner as GetSupportedPlugin marks it.
        /// </summary>
        public List<ScannerPlugIn> GetSPCIPluginList(SPCIScanner scanner)
        {
            List<ScannerPlugIn> list = new List<ScannerPlugIn>();
            foreach (ScannerPlugIn plugin in this.PlugIns)
            {
                if (plugin.Models.Contains(scanner.Model))
                {
                    list.Add(ForScanner(plugin, scanner.Firmware));
                }
            }
            return list;
        }

        /// <summary>
        /// A copy of the plug-in marked for a scanner that runs the firmware.
        /// </summary>
        private static ScannerPlugIn ForScanner(ScannerPlugIn plugin, string firmware)
        {
            ScannerPlugIn copy = plugin.Clone();
            bool installed = false;
            foreach (ScannerPlugInVersion version in copy.ScannerPlugInVersionList.Values)
            {
                version.IsConnected = version.Firmware == firmware;
                installed = installed || version.IsConnected;
            }
            ScannerPlugInVersion latest = copy.LatestPlugIn;
            bool newer = latest != null && ScannerPlugInVersion.CompareFirmware(firmware, latest.Firmware) > 0;
            GlobalEnumerations.CompatiblePluginVersionStates state;
            if (newer)
            {
                state = installed ? GlobalEnumerations.CompatiblePluginVersionStates.Newer_Then_Newest_Install : GlobalEnumerations.CompatiblePluginVersionStates.Newer_Then_Newest_Noinstall;
            }
            else
            {
                state = installed ? GlobalEnumerations.CompatiblePluginVersionStates.Older_Then_Newest_Install : GlobalEnumerations.CompatiblePluginVersionStates.Older_Then_Newest_Noinstall;
            }
            foreach (ScannerPlugInVersion version in copy.ScannerPlugInVersionList.Values)
            {
                version.CompatiblePluginState = state;
            }
            if (!installed)
            {
                copy.Status = GlobalEnumerations.ScannerPluginStatuses.NotInstalled;
                copy.IsAvailable = false;
            }
            return copy;
        }

        /// <summary>
        /// The installed version of the plug-in with the firmware, or null.
        /// </summary>
        private ScannerPlugInVersion FindInstalledVersion(string pluginName, string firmware)
        {
            foreach (ScannerPlugIn plugin in this.PlugIns)
            {
                ScannerPlugInVersion version;
                if (plugin.PluginName == pluginName && plugin.ScannerPlugInVersionList.TryGetValue(firmware, out version))
                {
                    return version;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads every plug-in file of the folder. A file that cannot be read as a plug-in is left
        /// out; a missing folder gives no plug-ins.
        /// </summary>
        private static List<ScannerPlugIn> ReadPlugIns(string folder)
        {
            List<ScannerPlugIn> plugins = new List<ScannerPlugIn>();
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return plugins;
            }
            Dictionary<string, List<string>> release = ReadReleaseSettings(Path.Combine(folder, ReleaseSettingsFile));
            string[] files = Directory.GetFiles(folder, PluginFilePattern);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                try
                {
                    plugins.Add(ReadPlugIn(file, release));
                }
                catch (XmlException)
                {
                }
                catch (IOException)
                {
                }
                catch (ArgumentException)
                {
                }
            }
            return plugins;
        }

        /// <summary>
        /// The firmware versions the release offers, by plug-in name. A missing or unreadable file
        /// offers nothing.
        /// </summary>
        private static Dictionary<string, List<string>> ReadReleaseSettings(string path)
        {
            Dictionary<string, List<string>> release = new Dictionary<string, List<string>>();
            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(path);
            }
            catch (XmlException)
            {
                return release;
            }
            catch (IOException)
            {
                return release;
            }
            foreach (XmlElement plugin in document.SelectNodes("/release/plugin"))
            {
                List<string> firmwares = new List<string>();
                foreach (XmlElement firmware in plugin.SelectNodes("firmware"))
                {
                    firmwares.Add(firmware.InnerText.Trim());
                }
                release[plugin.GetAttribute("name")] = firmwares;
            }
            return release;
        }

        private static ScannerPlugIn ReadPlugIn(string path, Dictionary<string, List<string>> release)
        {
            string folder = Path.GetDirectoryName(path);
            XmlDocument document = new XmlDocument();
            document.Load(path);
            XmlElement root = document.DocumentElement;
            if (root.Name != "plugin" || root.GetAttribute("name").Length == 0)
            {
                throw new XmlException("Not a plug-in file: " + path);
            }

            ScannerPlugIn plugin = new ScannerPlugIn();
            plugin.PluginName = root.GetAttribute("name");
            plugin.FullName = root.GetAttribute("fullName");
            plugin.Family = root.GetAttribute("family");
            plugin.Description = ChildText(root, "description");
            plugin.ReleaseNotes = ChildText(root, "releaseNotes");
            plugin.Models = ReadModels(root);
            if (root.GetAttribute("picture").Length > 0)
            {
                plugin.PicturePath = Path.GetFullPath(Path.Combine(folder, root.GetAttribute("picture")));
            }
            List<string> offered;
            plugin.IsAvailable = release.TryGetValue(plugin.PluginName, out offered);
            plugin.Status = GlobalEnumerations.ScannerPluginStatuses.Installed;

            List<ScannerParameter> definitions = new List<ScannerParameter>();
            foreach (XmlElement element in root.SelectNodes("parameters/parameter"))
            {
                ScannerParameter definition = new ScannerParameter();
                definition.ParamID = element.GetAttribute("id");
                definition.Name = element.GetAttribute("name");
                definition.Category = element.GetAttribute("category");
                definition.DefaultValue = element.GetAttribute("default");
                foreach (XmlElement value in element.SelectNodes("value"))
                {
                    definition.AllowedValues.Add(value.InnerText);
                }
                definition.Value = definition.DefaultValue;
                definitions.Add(definition);
            }

            foreach (XmlElement element in root.SelectNodes("versions/version"))
            {
                ScannerPlugInVersion version = new ScannerPlugInVersion();
                version.Firmware = element.GetAttribute("firmware");
                version.FirmwareDisplayName = element.GetAttribute("displayName");
                version.FullName = element.HasAttribute("fullName") ? element.GetAttribute("fullName") : plugin.FullName;
                version.PluginName = plugin.PluginName;
                version.Family = plugin.Family;
                version.PicturePath = plugin.PicturePath;
                version.ReleaseNotes = ChildText(element, "releaseNotes");
                version.Models = element.SelectSingleNode("models") != null ? ReadModels(element) : plugin.Models;
                version.Type = (GlobalEnumerations.NGPluginTypes)Enum.Parse(typeof(GlobalEnumerations.NGPluginTypes), element.GetAttribute("type"));
                version.FirmwareDownloadCapability = (GlobalEnumerations.FirmwareDownloadCapabilities)Enum.Parse(typeof(GlobalEnumerations.FirmwareDownloadCapabilities), element.GetAttribute("downloadCapability"));
                foreach (XmlElement file in element.SelectNodes("file"))
                {
                    GlobalEnumerations.ScannerPluginFileTypes fileType = (GlobalEnumerations.ScannerPluginFileTypes)Enum.Parse(typeof(GlobalEnumerations.ScannerPluginFileTypes), file.GetAttribute("type"));
                    version.FilePaths[fileType] = Path.GetFullPath(Path.Combine(folder, file.InnerText.Trim()));
                }
                version.IsAvailable = offered != null && offered.Contains(version.Firmware);
                version.ParameterDefinitions = definitions;
                plugin.ScannerPlugInVersionList.Add(version.Firmware, version);
            }

            // The list is newest first: its first version is the latest.
            foreach (ScannerPlugInVersion version in plugin.ScannerPlugInVersionList.Values)
            {
                version.IsLatest = true;
                break;
            }
            return plugin;
        }

        private static List<string> ReadModels(XmlElement element)
        {
            List<string> models = new List<string>();
            foreach (XmlElement model in element.SelectNodes("models/model"))
            {
                models.Add(model.InnerText.Trim());
            }
            return models;
        }

        private static string ChildText(XmlElement element, string name)
        {
            XmlNode child = element.SelectSingleNode(name);
            return child == null ? string.Empty : child.InnerText.Trim();
        }
        #endregion

        #region Configurations
        /// <summary>
        /// Reads a configuration file. State is ReadFailed when the file cannot be read,
        /// InvalidConfigurationFile when it is not a configuration or holds a parameter or value its
        /// plug-in does not define, and InvalidPlugin when its plug-in version is not installed.
        /// Parameters the file leaves out keep their defaults. Null for an empty path.
        /// </summary>
        public Scanner GetScanner(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            Scanner scanner = new Scanner();
            scanner.ConfigFileName = path;
            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(path);
            }
            catch (XmlException)
            {
                scanner.State = GlobalEnumerations.ScannerObjectStates.InvalidConfigurationFile;
                return scanner;
            }
            catch (IOException)
            {
                scanner.State = GlobalEnumerations.ScannerObjectStates.ReadFailed;
                return scanner;
            }
            catch (UnauthorizedAccessException)
            {
                scanner.State = GlobalEnumerations.ScannerObjectStates.ReadFailed;
                return scanner;
            }

            XmlElement root = document.DocumentElement;
            if (root.Name != "configuration" || !root.HasAttribute("plugin") || !root.HasAttribute("firmware"))
            {
                scanner.State = GlobalEnumerations.ScannerObjectStates.InvalidConfigurationFile;
                return scanner;
            }
            ScannerPlugInVersion version = this.FindInstalledVersion(root.GetAttribute("plugin"), root.GetAttribute("firmware"));
            if (version == null)
            {
                scanner.State = GlobalEnumerations.ScannerObjectStates.InvalidPlugin;
                return scanner;
            }
            FillDefaults(scanner, version);
            scanner.ConfigName = root.GetAttribute("name");

            foreach (XmlElement element in root.SelectNodes("parameter"))
            {
                ScannerParameter parameter = scanner.Parameters.Find(delegate(ScannerParameter p) { return p.ParamID == element.GetAttribute("id"); });
                if (parameter == null || !element.HasAttribute("value") || !parameter.Allows(element.GetAttribute("value")))
                {
                    scanner.State = GlobalEnumerations.ScannerObjectStates.InvalidConfigurationFile;
                    return scanner;
                }
                parameter.Value = element.GetAttribute("value");
            }
            return scanner;
        }

        /// <summary>
        /// The default configuration of a plug-in version: every parameter at its default value.
        /// State is InvalidPlugin when the version is not installed.
        /// </summary>
        public Scanner GetScanner(ScannerPlugInVersion pluginVersion)
        {
            Scanner scanner = new Scanner();
            ScannerPlugInVersion version = pluginVersion == null ? null : this.FindInstalledVersion(pluginVersion.PluginName, pluginVersion.Firmware);
            if (version == null)
            {
                scanner.Plugin = pluginVersion;
                scanner.State = GlobalEnumerations.ScannerObjectStates.InvalidPlugin;
                return scanner;
            }
            FillDefaults(scanner, version);
            return scanner;
        }

        private void FillDefaults(Scanner scanner, ScannerPlugInVersion version)
        {
            scanner.Plugin = version;
            scanner.Parameters = new List<ScannerParameter>();
            foreach (ScannerParameter definition in version.ParameterDefinitions)
            {
                ScannerParameter parameter = definition.Clone();
                parameter.Value = definition.DefaultValue;
                scanner.Parameters.Add(parameter);
            }
            // The DL date format and separator are kept in these parameters.
            scanner.DLParsingParameterCat = new DLParsingParameterCategory(this.GetDLParsingGlobalData(version), scanner.Parameters);
        }

        /// <summary>
        /// Writes the configuration into the configuration folder, named after ConfigName, and
        /// returns the path written, which also becomes its ConfigFileName. An existing file is not
        /// replaced: the name gets a number instead. Empty when the configuration has no plug-in or
        /// the file cannot be written.
        /// </summary>
        public string SaveScannerConfiguration(Scanner scanner)
        {
            if (scanner == null || scanner.Plugin == null)
            {
                return string.Empty;
            }
            string folder = this._Resources.GetSettingNode("/appconfig/settings/file/configuration/location");
            string extension = this._Resources.GetSettingNode("/appconfig/settings/file/configuration/extension");
            string name = (scanner.ConfigName ?? string.Empty).Trim();
            foreach (char invalid in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(invalid, '_');
            }
            if (name.Length == 0)
            {
                name = "Configuration";
            }

            try
            {
                Directory.CreateDirectory(folder);
                string path = Path.Combine(folder, name + extension);
                for (int number = 2; File.Exists(path); number++)
                {
                    path = Path.Combine(folder, name + " (" + number.ToString() + ")" + extension);
                }

                XmlDocument document = new XmlDocument();
                document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", null));
                XmlElement root = document.CreateElement("configuration");
                root.SetAttribute("plugin", scanner.Plugin.PluginName);
                root.SetAttribute("firmware", scanner.Plugin.Firmware);
                root.SetAttribute("name", scanner.ConfigName ?? string.Empty);
                document.AppendChild(root);
                foreach (ScannerParameter parameter in scanner.Parameters)
                {
                    XmlElement element = document.CreateElement("parameter");
                    element.SetAttribute("id", parameter.ParamID);
                    element.SetAttribute("value", parameter.Value ?? string.Empty);
                    root.AppendChild(element);
                }
                using (FileStream stream = new FileStream(path, FileMode.CreateNew, FileAccess.Write))
                {
                    document.Save(stream);
                }
                scanner.ConfigFileName = path;
                return path;
            }
            catch (IOException)
            {
                return string.Empty;
            }
            catch (UnauthorizedAccessException)
            {
                return string.Empty;
            }
            catch (ArgumentException)
            {
                return string.Empty;
            }
        }
        #endregion

        #region Compatibility
        /// <summary>
        /// SamePluginVersion when the configuration is for the version, DifferentPluginVersion when it
        /// is for another version of the same plug-in, NoCompatibility otherwise or when either is
        /// missing.
        /// </summary>
        public GlobalEnumerations.ConfigurationCompatibilities PluginScannerCompatibility(ScannerPlugInVersion pluginVersion, Scanner scanner)
        {
            return Compatibility(pluginVersion, scanner == null ? null : scanner.Plugin);
        }

        /// <summary>
        /// The compatibility of the configuration with the version the scanner runs. A scanner
        /// whose firmware has no installed version is DifferentPluginVersion when its plug-in is the
        /// configuration's.
        /// </summary>
        public GlobalEnumerations.ConfigurationCompatibilities RSMScannerCompatibility(RSMScanner rsmScanner, Scanner scanner)
        {
            ScannerPlugInVersion configuration = scanner == null ? null : scanner.Plugin;
            if (rsmScanner == null || rsmScanner.PlugIn != null)
            {
                return Compatibility(rsmScanner == null ? null : rsmScanner.PlugIn, configuration);
            }
            if (rsmScanner.LatestPlugIn != null && configuration != null && rsmScanner.LatestPlugIn.PluginName == configuration.PluginName)
            {
                return GlobalEnumerations.ConfigurationCompatibilities.DifferentPluginVersion;
            }
            return GlobalEnumerations.ConfigurationCompatibilities.NoCompatibility;
        }

        private static GlobalEnumerations.ConfigurationCompatibilities Compatibility(ScannerPlugInVersion a, ScannerPlugInVersion b)
        {
            if (a == null || b == null)
            {
                return GlobalEnumerations.ConfigurationCompatibilities.NoCompatibility;
            }
            if (a == b)
            {
                return GlobalEnumerations.ConfigurationCompatibilities.SamePluginVersion;
            }
            if (a.PluginName == b.PluginName)
            {
                return GlobalEnumerations.ConfigurationCompatibilities.DifferentPluginVersion;
            }
            return GlobalEnumerations.ConfigurationCompatibilities.NoCompatibility;
        }
        #endregion
    }
}
