using System;
using System.Collections.Generic;
using System.Xml;
using NGSolutionGlobals;

namespace NGCheckForUpdates
{
    /// <summary>
    /// What the update service offers, read from its manifest:
    /// <code>
    /// &lt;manifest&gt;
    ///   &lt;application version="2.1.0.0" package="application-2.1.0.0.zip" program="Program.exe" /&gt;
    ///   &lt;plugin name="aster" package="aster.zip"&gt;
    ///     &lt;model&gt;AST-100&lt;/model&gt;
    ///     &lt;firmware&gt;AST00-022-R01&lt;/firmware&gt;
    ///   &lt;/plugin&gt;
    /// &lt;/manifest&gt;
    /// </code>
    /// The application element is optional. A plug-in package holds the plug-in file name.plugin.xml
    /// with every version of the plug-in and the files they name; the firmware elements are the
    /// versions the release offers. Package addresses are relative to the manifest's.
    /// </summary>
    public class UpdateManifest
    {
        #region Members
        private UpdateApplicationEntry _Application;
        private List<UpdatePlugInEntry> _PlugIns = new List<UpdatePlugInEntry>();
        #endregion

        #region Properties
        /// <summary>
        /// The application the service offers, or null
        /// </summary>
        public UpdateApplicationEntry Application
        {
            get { return this._Application; }
        }

        public List<UpdatePlugInEntry> PlugIns
        {
            get { return this._PlugIns; }
        }
        #endregion

        /// <summary>
        /// Reads a manifest; a text that is not a manifest as described above throws
        /// UpdateWebServiceException.
        /// </summary>
        internal static UpdateManifest Parse(string text, Uri address)
        {
            XmlDocument document = new XmlDocument();
            try
            {
                document.LoadXml(text);
            }
            catch (XmlException e)
            {
                throw new UpdateWebServiceException("The manifest is not XML: " + e.Message, e);
            }
            XmlElement root = document.DocumentElement;
            if (root.Name != "manifest")
            {
                throw new UpdateWebServiceException("The answer is not a manifest.", null);
            }

            UpdateManifest manifest = new UpdateManifest();
            foreach (XmlElement element in root.SelectNodes("application"))
            {
                if (manifest._Application != null)
                {
                    throw new UpdateWebServiceException("The manifest offers two applications.", null);
                }
                UpdateApplicationEntry application = new UpdateApplicationEntry();
                Version version;
                if (!Version.TryParse(element.GetAttribute("version"), out version))
                {
                    throw new UpdateWebServiceException("The application has no valid version.", null);
                }
                application.Version = version;
                application.Package = PackageAddress(address, element);
                application.Program = Required(element, "program");
                manifest._Application = application;
            }
            foreach (XmlElement element in root.SelectNodes("plugin"))
            {
                UpdatePlugInEntry plugin = new UpdatePlugInEntry();
                plugin.Name = Required(element, "name");
                plugin.Package = PackageAddress(address, element);
                foreach (XmlElement model in element.SelectNodes("model"))
                {
                    plugin.Models.Add(model.InnerText.Trim());
                }
                foreach (XmlElement firmware in element.SelectNodes("firmware"))
                {
                    plugin.Firmwares.Add(firmware.InnerText.Trim());
                }
                if (plugin.Firmwares.Count == 0 || plugin.Firmwares.Contains(string.Empty))
                {
                    throw new UpdateWebServiceException("The plug-in " + plugin.Name + " offers no firmware.", null);
                }
                manifest._PlugIns.Add(plugin);
            }
            return manifest;
        }

        private static string Required(XmlElement element, string attribute)
        {
            string value = element.GetAttribute(attribute).Trim();
            if (value.Length == 0)
            {
                throw new UpdateWebServiceException("A " + element.Name + " of the manifest has no " + attribute + ".", null);
            }
            return value;
        }

        private static Uri PackageAddress(Uri address, XmlElement element)
        {
            try
            {
                return new Uri(address, Required(element, "package"));
            }
            catch (UriFormatException e)
            {
                throw new UpdateWebServiceException("A package address of the manifest is not valid.", e);
            }
        }
    }

    /// <summary>
    /// The application the update service offers
    /// </summary>
    public class UpdateApplicationEntry
    {
        #region Members
        private Version _Version;
        private Uri _Package;
        private string _Program = string.Empty;
        #endregion

        #region Properties
        public Version Version
        {
            get { return this._Version; }
            set { this._Version = value; }
        }

        /// <summary>
        /// The address of the package: a zip of the application's files
        /// </summary>
        public Uri Package
        {
            get { return this._Package; }
            set { this._Package = value; }
        }

        /// <summary>
        /// The program file that starts the application, relative to the package's root
        /// </summary>
        public string Program
        {
            get { return this._Program; }
            set { this._Program = value; }
        }
        #endregion
    }

    /// <summary>
    /// A plug-in the update service offers
    /// </summary>
    public class UpdatePlugInEntry
    {
        #region Members
        private string _Name = string.Empty;
        private Uri _Package;
        private List<string> _Models = new List<string>();
        private List<string> _Firmwares = new List<string>();
        #endregion

        #region Properties
        /// <summary>
        /// The plug-in's name, as the plug-in store names it
        /// </summary>
        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }

        /// <summary>
        /// The address of the package: a zip with the plug-in file and the files it names
        /// </summary>
        public Uri Package
        {
            get { return this._Package; }
            set { this._Package = value; }
        }

        /// <summary>
        /// The scanner models the plug-in serves
        /// </summary>
        public List<string> Models
        {
            get { return this._Models; }
        }

        /// <summary>
        /// The firmware versions of the plug-in the release offers
        /// </summary>
        public List<string> Firmwares
        {
            get { return this._Firmwares; }
        }

        /// <summary>
        /// The newest of Firmwares
        /// </summary>
        public string LatestFirmware
        {
            get
            {
                string latest = null;
                foreach (string firmware in this._Firmwares)
                {
                    if (latest == null || ScannerPlugInVersion.CompareFirmware(firmware, latest) > 0)
                    {
                        latest = firmware;
                    }
                }
                return latest;
            }
        }
        #endregion
    }
}
