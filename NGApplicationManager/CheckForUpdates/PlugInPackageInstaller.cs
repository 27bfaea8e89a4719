using System;
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace NGCheckForUpdates.UpdateFIrmware
{
    /// <summary>
    /// Installs a downloaded plug-in package, the plug-in file with its firmware images, into the
    /// plug-in folder, and has the product release settings (release.xml there) offer the firmware
    /// versions the update service offers, so that the plug-in store lists them as available.
    /// </summary>
    internal static class PlugInPackageInstaller
    {
        #region Members
        private const string PlugInFileExtension = ".plugin.xml";
        private const string ReleaseSettingsFile = "release.xml";
        #endregion

        /// <summary>
        /// Checks that the package holds the plug-in file of the entry with every firmware the entry
        /// offers, then writes the package's files into the folder, over the files of the same name.
        /// Throws UpdateInstallException when the package is not such a package or cannot be written.
        /// </summary>
        public static void Install(string package, UpdatePlugInEntry entry, string pluginFolder)
        {
            if (string.IsNullOrEmpty(pluginFolder))
            {
                throw new UpdateInstallException("No plug-in folder is set.", null);
            }
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(package))
                {
                    CheckPlugInFile(archive, entry);
                    Directory.CreateDirectory(pluginFolder);
                    archive.ExtractToDirectory(pluginFolder, true);
                }
                Offer(Path.Combine(pluginFolder, ReleaseSettingsFile), entry);
            }
            catch (InvalidDataException e)
            {
                throw new UpdateInstallException("The package of " + entry.Name + " is not a zip file.", e);
            }
            catch (XmlException e)
            {
                throw new UpdateInstallException("A plug-in file of " + entry.Name + " cannot be read: " + e.Message, e);
            }
            catch (IOException e)
            {
                throw new UpdateInstallException("The plug-in " + entry.Name + " cannot be installed: " + e.Message, e);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new UpdateInstallException("The plug-in " + entry.Name + " cannot be installed: " + e.Message, e);
            }
        }

        private static void CheckPlugInFile(ZipArchive archive, UpdatePlugInEntry entry)
        {
            ZipArchiveEntry file = archive.GetEntry(entry.Name + PlugInFileExtension);
            if (file == null)
            {
                throw new UpdateInstallException("The package of " + entry.Name + " holds no " + entry.Name + PlugInFileExtension + ".", null);
            }
            XmlDocument document = new XmlDocument();
            using (Stream stream = file.Open())
            {
                document.Load(stream);
            }
            XmlElement root = document.DocumentElement;
            if (root.Name != "plugin" || root.GetAttribute("name") != entry.Name)
            {
                throw new UpdateInstallException("The package of " + entry.Name + " holds another plug-in.", null);
            }
            foreach (string firmware in entry.Firmwares)
            {
                bool found = false;
                foreach (XmlElement version in root.SelectNodes("versions/version"))
                {
                    found = found || version.GetAttribute("firmware") == firmware;
                }
                if (!found)
                {
                    throw new UpdateInstallException("The package of " + entry.Name + " lacks the firmware " + firmware + ".", null);
                }
            }
        }

        /// <summary>
        /// Adds the entry's firmware versions to the plug-in's element of the release settings,
        /// creating the file or the element when there is none.
        /// </summary>
        private static void Offer(string releaseFile, UpdatePlugInEntry entry)
        {
            XmlDocument document = new XmlDocument();
            if (File.Exists(releaseFile))
            {
                document.Load(releaseFile);
            }
            else
            {
                document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", null));
                document.AppendChild(document.CreateElement("release"));
            }
            XmlElement plugin = null;
            foreach (XmlElement element in document.DocumentElement.SelectNodes("plugin"))
            {
                if (element.GetAttribute("name") == entry.Name)
                {
                    plugin = element;
                }
            }
            if (plugin == null)
            {
                plugin = document.CreateElement("plugin");
                plugin.SetAttribute("name", entry.Name);
                document.DocumentElement.AppendChild(plugin);
            }
            foreach (string firmware in entry.Firmwares)
            {
                bool offered = false;
                foreach (XmlElement element in plugin.SelectNodes("firmware"))
                {
                    offered = offered || element.InnerText.Trim() == firmware;
                }
                if (!offered)
                {
                    XmlElement element = document.CreateElement("firmware");
                    element.InnerText = firmware;
                    plugin.AppendChild(element);
                }
            }
            document.Save(releaseFile);
        }
    }
}
